/*
 * Popup that shows a text message; SetText returns the popup for chaining.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class Popup : MonoBehaviour
{
    public Text Text;

    public Popup SetText(string message)
    {
        Text.SetText(message);
        return this;
    }
}
