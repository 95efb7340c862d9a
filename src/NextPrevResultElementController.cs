/*
 * Raises OnPageChange whenever the element receives a touch release.
 */
using UnityEngine;

public class NextPrevResultElementController : MonoBehaviour {
    private void OnTouchRelease() {
        if (OnPageChange != null)
            OnPageChange();
    }

    public event PageChangedHandler OnPageChange;
}
