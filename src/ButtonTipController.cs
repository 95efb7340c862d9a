/*
 * Drives one hint button. It shows an icon by ItemType and a count badge, plus a free button that
 * appears only when the player owns none of the item and an advert for it is available. Tapping
 * the free button hides the parent panel and plays an advert. Only the advert's completion
 * callback grants the hint, by ItemId. Awake caches the count child, so UpdateCounter needs Awake
 * to have run first.
 */
using UnityEngine;
using UnityEngine.UI;


public class ButtonTipController : MonoBehaviour {

	public GameObject btnFree;
	public GameObject btnBuy;
    public TipsController ParentViewController;

	public string ItemId ;
	public ItemType Type {
		get { return type; }
		set { type = value; UpdateType (); }
	}


	/// <summary>
	/// Reads the badge text back, giving 0 when the text is not an integer.
	/// </summary>
	public int Count {
		get {
			int val;
			if (int.TryParse (count.text, out val))
				return val;
			return 0;
		}
	}

	public void SetCaption (string val) {
		var tf = transform.FindChild ("Button Main/Caption").gameObject.GetComponent<Text> ();
        tf.text = val;
	}


	public void SetDescription (string val) {
		var tf = transform.FindChild ("Button Main/Description").gameObject.GetComponent<Text> ();
        tf.text = val;
	}




	GameObject countGameObject;

	ItemType type;
	Text count;

	void Awake () {
		countGameObject = transform.FindChild ("Button Main/Count").gameObject;
		count = countGameObject.transform.FindChild ("Text").GetComponent<Text> ();
	}

	/// <summary>
	/// Zero or negative values hide the badge but still write the text. The free button is then
	/// refreshed against the current balance.
	/// </summary>
	public void UpdateCounter (int val) {
		countGameObject.SetActive (val > 0);
		var countImage = transform.FindChild ("Button Main/Count").GetComponent<Image> ();
		countImage.enabled = val > 0;
		count.text = val.ToString ();

		UpdateFreeBtn ();
	}

	public Sprite IconElement;
	public Sprite IconGroups;
	public Sprite IconCombination;


	void UpdateType () {
		var icon = transform.FindChild ("Button Main/Icon").gameObject.GetComponent<Image> ();
		if (type == ItemType.Element)
			icon.sprite = IconElement;
		else if (type == ItemType.Groups)
			icon.sprite = IconGroups;
		else if (type == ItemType.Combination)
			icon.sprite = IconCombination;
	}

	/// <summary>
	/// The local count hides the Text field of the same name. With a positive balance the free
	/// button hides. Otherwise its visibility follows advert availability, and a type outside the
	/// three cases leaves it unchanged.
	/// </summary>
	public void UpdateFreeBtn() {
		int count = ShopInventoryWrapper.GetItemBalance (ItemId);
		Debug.LogFormat ("Product: {0}, count: {1}", ItemId, count);

		if (count > 0)
			btnFree.SetActive (false);
		else {
			switch (Type) {
			case ItemType.Element:
			case ItemType.Combination:
			case ItemType.Groups:
				btnFree.SetActive (GameData.Instance.IsBrokerAdsAvailable (ItemId));
				break;
			}
		}
	}

	public void didTapTipForAds ()
    {
        if (ParentViewController != null)
        {
            ParentViewController.Hide();
        }

        // The parent hides before the advert starts whatever its outcome. The reward is requested
        // only inside the callback.
        AdvertiseService.Instance.ShowAdvert(() =>
        {
            BrokerTipsController.Instance.TipAsReward(ItemId);
        });
    }

}
