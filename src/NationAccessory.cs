/*
 * Switches a nation cell's badge between its Open, Loading, Purchase and Download objects and
 * drives the Loading image's fill, either at once or as a tween that a coroutine can wait on.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class NationAccessory: MonoBehaviour 
{
    public GameObject Open;
    public GameObject Loading;
    public GameObject Purchase;
    public GameObject Download;


    /// <summary>
    /// Exactly one object is active for those four states; any other state, such as Closed, hides
    /// all four.
    /// </summary>
    public void UpdateState(NationAccessoryState state)
    {
        Open.SetActive (state == NationAccessoryState.Open);
        Loading.SetActive (state == NationAccessoryState.Loading);
        Purchase.SetActive (state == NationAccessoryState.Purchase);
        Download.SetActive (state == NationAccessoryState.Download);
    }

    public IEnumerator FillAmountWithAnimate (float progress, float duration = 0.3f)
    {
        var image = Loading.GetComponent<Image> ();
        yield return image.DOFillAmount(progress, duration).WaitForCompletion();
    }

    public void FillAmount(float progress)
    {
        var image = Loading.GetComponent<Image> ();
        image.fillAmount = progress;
    }
}
