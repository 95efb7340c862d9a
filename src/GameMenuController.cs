/*
 * Handles the game screen's menu. Back and shop play a click sound and change screens through
 * SceneController, and history and help change screens without a sound. The tips button opens or
 * closes a tips panel built from a Resources prefab. Show and Hide set the Animator bool "show",
 * and Hide also closes any open tips panel.
 */
using UnityEngine;
using UnityEngine.UI;


using ru.cyvomex.tanks;
using ru.cyvomex.tanks.audio;
using ru.cyvomex.tanks.datahelpers;

public class GameMenuController : MonoBehaviour
{
	// Событие показа подсказок
	public event ShowTipsMenuHandler OnShowTips;

	public TipsController TipsController;

	private Image tipButtonHighlight;

	public void BtnBack()
	{
		AudioFxSound.Instance.Play("menu_click");

		SceneController.Instance.ShowNationSelection ();
	}

	public void BtnShop()
	{
		AudioFxSound.Instance.Play("menu_click");

		SceneController.Instance.ShowShopScreen ();
	}

	/// <summary>
	/// Works as a toggle. If a panel is open, it is hidden and forgotten. Otherwise a new one is
	/// created on the canvas, its OnShowTipsMenu is passed on as OnShowTips, and it is shown. The
	/// prefab is loaded on every press, including presses that close the panel.
	/// </summary>
	public void BtnTips()
	{
		AudioFxSound.Instance.Play("menu_click");

		GameObject prefab = (GameObject)Resources.Load("Prefabs/Tips");

		if (this.TipsController != null)
		{
			this.TipsController.Hide();

			this.TipsController = null;
		}
		else
		{
			GameObject prefInstance = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity);

			// Passing false keeps the prefab's local layout relative to the canvas rather than its
			// world position.
			prefInstance.transform.SetParent(SceneController.Instance.Canvas.transform, false);

			TipsController result = prefInstance.GetComponent<TipsController>();
			this.TipsController = result;
			
			result.OnShowTipsMenu +=delegate()
			{
				// call event tips
				if (OnShowTips != null)
					OnShowTips();
			};

			result.Show();

			// In Unity UI the first sibling draws first, so the panel sits behind the canvas's
			// other children.
			prefInstance.transform.SetAsFirstSibling();
		}
	}
	
	public void BtnHistory()
	{
		SceneController.Instance.ShowGlossaryScreen ();
	}
	
	public void BtnHelp()
	{
		SceneController.Instance.ShowHelpScreen ();
	}

	public void SwitchTipHightlight(bool enabled) {
		// The Unity Object bool check is false when the image was never found or has been
		// destroyed.
		if (tipButtonHighlight) {
			tipButtonHighlight.enabled = enabled;
		}
	}

	public void Show()
	{
		Animator animator = GetComponent<Animator>();

		if (animator != null)
		{
			animator.SetBool("show", true);
		}
	}
	
	public void Hide()
	{
		Animator animator = GetComponent<Animator>();	
		
		if (animator != null)
		{
			animator.SetBool("show", false);
		}

		if (this.TipsController != null)
		{
			this.TipsController.Hide();
			
			this.TipsController = null;
		}
	}

	void Awake()
	{
		// Requires a child at this exact path with an Image; otherwise this line throws during
		// Awake.
		tipButtonHighlight = transform.FindChild ("Panel/Button Headphone/Highlight").GetComponent<Image>();
	}

	// Update is called once per frame
	void Update()
	{
	}
}
