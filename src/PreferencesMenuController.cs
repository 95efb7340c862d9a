/*
 * Shows a preferences panel by setting the animator's "show" flag and making its canvas group
 * opaque, and closes it by clearing that flag; OnHide then makes it transparent. ResetData erases
 * every PlayerPrefs entry.
 */
using UnityEngine;

public class PreferencesMenuController : MonoBehaviour {

    Animator animator;
    CanvasGroup canvasGroup;

	void Start () {

        animator = GetComponent<Animator>();
        canvasGroup = GetComponent<CanvasGroup>();

        animator.SetBool("show", false);
	}
	public void Show()
    {
        animator.SetBool("show", true);
        canvasGroup.alpha = 1;
    }

    public void OnShow()
    {
    }
    public void OnHide()
    {
        canvasGroup.alpha = 0;
    }

    public void OnClose()
    {
        animator.SetBool("show", false);
    }

    public void ResetData()
    {
        PlayerPrefs.DeleteAll();
    }
}
