/*
 * Dialog that shows one achievement with an optional Share button. The static Show instantiates
 * the prefab under the scene canvas. It fills the caption, image and description from keys built
 * from the achievement id, then sets the Share button's visibility and plays the Show animation.
 * The back key and HideThenDestroy close it with a click sound and destroy it after 0.5 s.
 */
using ru.cyvomex.tanks.achievement;
using ru.cyvomex.tanks.audio;
using ru.cyvomex.tanks.utils;
using UnityEngine;
using UnityEngine.UI;

namespace ru.cyvomex.tanks.controller.dialog {
	public class AchievementDialogController : MonoBehaviour,IDialogController, IHardBtnBack 
	{
		public Achievement Achievement;

		private GameObject _goButtonShare;
		/// <summary>
		/// Found on first use and cached, so later calls skip the hierarchy search.
		/// </summary>
		public GameObject goButtonShare{
			get{
				if(_goButtonShare == null){
					_goButtonShare = transform.FindChild("Panel/Panel/Button Share").gameObject;
				}
				return _goButtonShare;
			}
		}

		/// <summary>
		/// Starts true. setShowShare calls SetActive only when the requested value differs from
		/// this flag.
		/// </summary>
		private bool isVisibleShare = true;

		private void Show()
		{
			AudioFxSound.Instance.Play("Tank_Masters_11_1");
			var anim = GetComponent<Animator>();
			
			anim.SetTrigger("Show");
		}


		public void HideThenDestroy()
		{
			AudioFxSound.Instance.Play("menu_click");
			var anim = GetComponent<Animator>();
			
			anim.SetTrigger("Hide");
			Destroy(this.gameObject, 0.5f);
		}

		public void SetCaption(string val)
		{
			Text text = transform.FindChild("Panel/Caption").GetComponent<Text>();
			text.text = val;
		}

		public void SetImage(Sprite sprite)
		{
			Image img = transform.FindChild("Panel/Image").GetComponent<Image>();
			img.sprite=sprite;
		}

		public void SetDescription(string val)
		{
			Text text = transform.FindChild("Panel/Text").GetComponent<Text>();
			text.text = val;
		}


		public void SetTitleButtonShare(string val){
			Text text = goButtonShare.transform.FindChild("Text").GetComponent<Text>();
			text.text = val;
		}

		public void setShowShare(bool value){
			if(isVisibleShare == value){
				return;
			}
			isVisibleShare = value;
			goButtonShare.SetActive(value);
		}

		/// <summary>
		/// For an id of 7, the keys are "achievement.7.title" and "achievement.7.about", and the
		/// sprite is loaded from "Images/Achievement/achievement.7". isOpen decides whether Share
		/// is visible.
		/// </summary>
		public static AchievementDialogController Show(Achievement achievement,bool isOpen)
		{
			var dlg = (GameObject)Instantiate(HashPrefab.Instance.get("Prefabs/Dialog/Achievement Dialog"), Vector3.zero, Quaternion.identity);
			dlg.transform.SetParent(SceneController.Instance.Canvas.transform, false);
			
			var langManager = SmartLocalization.LanguageManager.Instance;
			
			var ctrl = dlg.GetComponent<AchievementDialogController>();
			ctrl.SetCaption(langManager.GetTextValue("achievement." + achievement.id+".title"));
			ctrl.SetImage(Resources.Load<Sprite>("Images/Achievement/achievement."+achievement.id));
			ctrl.SetDescription(langManager.GetTextValue("achievement." + achievement.id+".about"));
			ctrl.SetTitleButtonShare( langManager.GetTextValue("screen.game.button.share"));
			ctrl.setShowShare(isOpen);

			ctrl.Show();
			// Set after the dialog is filled; OnBtnShare passes this value to the share dialog.
			ctrl.Achievement = achievement;
			return ctrl;
		}

		public void OnBtnShare() {
			ShareDialogCtrlNew.Create(Achievement);
		}


		private void Awake()
		{

		}


		#region IHardBtnBack Member

		public void onHardBtnBack()
		{
			HideThenDestroy();
		}

		#endregion
	}
}
