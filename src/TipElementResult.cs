/*
 * A panel that shows one element's picture, caption and flavor text, then fires the Show animation
 * trigger. Awake creates a separate close button under the Canvas object. Pressing that button or
 * hardware back destroys the button and raises OnClose, and destroying the panel is left to the
 * subscriber. MakeHidden and MakeVisible move direct children between the Hidden and Default
 * layers.
 */
using UnityEngine;

using ru.cyvomex.tanks;
using UnityEngine.UI;
using UnityEngine.Events;

public class TipElementResult : MonoBehaviour, IHardBtnBack {

    public GameObject elementImage;
    public Text elementName;
    public Text elementDescription;


	private GameObject closeBtn;

	public event OnCloseHandler OnClose;


	public void MakeHidden()
	{
		foreach (Transform child in transform)
		{
			child.gameObject.layer = LayerMask.NameToLayer("Hidden");
		}
	}

	public void MakeVisible()
	{
		foreach (Transform child in transform)
		{
			child.gameObject.layer = LayerMask.NameToLayer("Default");
		}
	}

    public void Show(Element element)
    {
        SpriteRenderer image = elementImage.GetComponent<SpriteRenderer>();
        image.sprite = ImagesController.Instance.GetSpriteByName(element.PictureName);
        elementName.text = element.Caption;
        elementDescription.text = element.Flavor;

        Animator anim = GetComponent<Animator>();
        anim.SetTrigger("Show");
    }


	void Awake()
	{
		GameObject blockerPref = (GameObject)Resources.Load ("Prefabs/Bottom Button");
		closeBtn = Instantiate (blockerPref, Vector3.zero, Quaternion.identity) as GameObject;

		// Passing false keeps the prefab's local layout relative to the canvas instead of its
		// world position.
		closeBtn.transform.SetParent (GameObject.Find ("Canvas").transform, false);

		var btn = closeBtn.transform.FindChild ("Button").GetComponent<Button> ();
		btn.onClick.AddListener (() => {
			HideThenDestroy ();
		});
	}

	/// <summary>
	/// Each call raises OnClose again, so a subscriber that destroys objects could run twice if
	/// both the button and hardware back fire.
	/// </summary>
	public void HideThenDestroy()
	{
		Destroy(closeBtn);
		if (OnClose != null)
            OnClose();
	}

	public void onHardBtnBack ()
	{
		HideThenDestroy ();
	}
}
