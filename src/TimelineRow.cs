/*
 * Data stores one row and sets the three images; Awake wires each button to pass its element from
 * the stored row to OnPointClickHandler. Data must therefore be set before the first tap.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One find of the timeline, A + B = C: each element's picture, and a tap on one reports it.
/// </summary>
public class TimelineRow : MonoBehaviour
{
    public class TimelineDataRow
    {
        public ComponentElement ElementA;
        public ComponentElement ElementB;
        public ComponentElement ElementC;
    }

    public Button ElementA;
    public Button ElementB;
    public Button ElementC;
    public Image ImageA;
    public Image ImageB;
    public Image ImageC;

    /// <summary>
    /// Starts as a no-op, so a tap with no subscriber does nothing. Assigning a new handler
    /// replaces it.
    /// </summary>
    public Action<ComponentElement> OnPointClickHandler = e => { };

    private TimelineDataRow _data;

    public TimelineDataRow Data
    {
        set
        {
            _data = value;
            ImageA.SetSprite(value.ElementA.PictureKey, true);
            ImageB.SetSprite(value.ElementB.PictureKey, true);
            ImageC.SetSprite(value.ElementC.PictureKey, true);
        }
    }

    private void Awake()
    {
        // The lambdas read _data when the tap happens, so setting Data again points the buttons at
        // the new row without rewiring them.
        ElementA.onClick.AddListener(() => OnPointClickHandler(_data.ElementA));
        ElementB.onClick.AddListener(() => OnPointClickHandler(_data.ElementB));
        ElementC.onClick.AddListener(() => OnPointClickHandler(_data.ElementC));
    }
}
