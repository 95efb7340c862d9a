/*
 * Sets a tutorial popup's text and plays its Animator Show and Hide triggers; hiding also destroys
 * the popup one second later.
 */
using UnityEngine;
using UnityEngine.UI;

using ru.cyvomex.tanks.audio;


public class TutorialDialogController: MonoBehaviour
{

	public void SetText(string text)
	{
		Text label = transform.FindChild("Panel/Text").GetComponent<Text>();
		label.text = text;
	}

	void Start ()
	{
	}

	void Update ()
	{
	}

	public void Show()
	{
		Animator anim = GetComponent<Animator>();
		anim.SetTrigger("Show");
	}

	public void Show(float delay)
	{
		base.Invoke("Show", delay);
	}

	public void HideThenDestroy()
	{
		// Cancelling a pending delayed Show stops a popup from appearing while it is being hidden.
		base.CancelInvoke("Show");
		Animator anim = GetComponent<Animator>();
		anim.SetTrigger("Hide");
		GameObject.Destroy(this.gameObject, 1.0f);
	}

	public void PlayArrowSfx()
	{
		AudioFxSound.Instance.Play("Tank_Masters_13");
	}
}
