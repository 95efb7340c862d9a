/*
 * Settings dialog for music, sound, sharing and, on iPhone, restoring purchases. createAndShow
 * instantiates the prefab, syncs the two status icons with GameSetting and plays the Show
 * animation. In the editor or a debug build, it also adds a "Data Reset" button. The music and
 * sound buttons flip the GameSetting flag and refresh the matching icon. The music button also
 * starts or stops the music player.
 */
using ru.cyvomex.tanks.audio;
using ru.cyvomex.tanks.datahelpers;
using ru.cyvomex.tanks.utils;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Purchasing;

namespace ru.cyvomex.tanks.controller.dialog
{
	/// <summary>
	/// Контроллер настроек
	/// </summary>
	public class SettingDialogController : MonoBehaviour,IDialogController, IHardBtnBack {


		/// <summary>
		/// The on and off sprites are loaded from the "ui" sheet on first use and cached.
		/// </summary>
		private Sprite _spriteOn = null;
		public Sprite SpriteOn{
			get{
				if(_spriteOn == null){
					_spriteOn = ImagesController.Instance.GetSpriteFromSheet("ui","setting_on");
				}
				return _spriteOn;
			}
		}
		private Sprite _spriteOff = null;
		public Sprite SpriteOff{
			get{
				if(_spriteOff == null){
					
					_spriteOff = ImagesController.Instance.GetSpriteFromSheet("ui","setting_off");
				}
				return _spriteOff;
			}
		}
		
		/// <summary>
		/// The status images are looked up once and then reused by the refresh methods.
		/// </summary>
		private Image _imageStatusMusic = null;
		public Image ImageStatusMusic{
			get{
				if(_imageStatusMusic == null){
					_imageStatusMusic = transform.FindChild("Panel/MusicAndSound/Button Music/Status").GetComponent<Image>();
				}
				return _imageStatusMusic;
			}
		}
		
		private Image _imageStatusSound = null;
		public Image ImageStatusSound{
			get
			{
				if(_imageStatusSound == null){
					_imageStatusSound = transform.FindChild("Panel/MusicAndSound/Button Sound/Status").GetComponent<Image>();
				}
				return _imageStatusSound;
			}
		}
		
		
		private void Show()
		{
			var anim = GetComponent<Animator>();
			
			anim.SetTrigger("Show");
		}
		
		public void HideThenDestroy()
		{
			AudioFxSound.Instance.Play("menu_click");
			var anim = GetComponent<Animator>();
			
			anim.SetTrigger("Hide");
			// This dialog uses a 0.25 s delay before destruction, not the 0.5 s of the other
			// dialogs.
			Destroy(this.gameObject, 0.25f);
		}

		public void refreshStatusMusic()
		{
			// The icon shows off when the flag is false and on otherwise.
			ImageStatusMusic.sprite = (!GameSetting.Instance.IsMusic)?SpriteOff:SpriteOn;
		}
		
		public void BtnMusicClick()
		{
			GameSetting.Instance.IsMusic = !GameSetting.Instance.IsMusic;
			refreshStatusMusic();
			// The player follows the new value: it starts when music is turned on and stops when
			// it is turned off.
			if (GameSetting.Instance.IsMusic)
			{
				AudioFxMusic.Instance.play();
			} else {
				AudioFxMusic.Instance.stop();
			}
			AudioFxSound.Instance.Play("menu_click");
		}

		public void refreshStatusSound()
		{
			ImageStatusSound.sprite = (!GameSetting.Instance.IsSound)?SpriteOff:SpriteOn;
		}
		
		public void BtnSoundClick()
		{
			GameSetting.Instance.IsSound = !GameSetting.Instance.IsSound;
			refreshStatusSound();
			AudioFxSound.Instance.Play("menu_click");
		}



		public void BtnShareClick()
		{
			ShareDialogCtrlNew.Create();
		}	


		public void BtnRestoreTransactions(){
			// Asks the Apple store extension to restore purchases; the result is only logged.
			StoreManager.Instance.ExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions(result => {
				Debug.Log(result);
			});

		}

		private void Awake()
		{
			// The Restore row is hidden on every platform except iPhone, so this button can only
			// be used on iOS.
			if( Application.platform!=RuntimePlatform.IPhonePlayer){
				transform.Find("Panel/Restore").gameObject.SetActive(false);
			}
		}

		public static SettingDialogController createAndShow ()
		{
			AudioFxSound.Instance.Play("Tank_Masters_11_1");
			GameObject dlg = (GameObject)Instantiate(HashPrefab.Instance.get("Prefabs/Dialog/Setting Dialog"), Vector3.zero, Quaternion.identity);
			dlg.transform.SetParent(SceneController.Instance.Canvas.transform, false);
			
			SettingDialogController ctrl = dlg.GetComponent<SettingDialogController>();
			// Refreshed before Show, so the icons already match the current settings when the
			// dialog appears.
			ctrl.refreshStatusMusic();
			ctrl.refreshStatusSound();

			// Editor and debug builds only: adds a text button at a fixed spot in the panel that
			// deletes all PlayerPrefs when clicked.
			if(Application.isEditor || Debug.isDebugBuild){
				GameObject go = new GameObject("Data Reset");
				go.transform.SetParent(dlg.transform.FindChild("Panel"), false);
				Text textClear = go.AddComponent<Text>();
				textClear.font = UtilFonts.PT_SANS_BOLD;
				textClear.text="Data Reset";
				textClear.color = Color.black;
				textClear.fontSize = 30;
				textClear.alignment = TextAnchor.MiddleCenter;

				RectTransform t = (RectTransform)go.transform;
				t.anchoredPosition = new Vector2(201,-220);
				t.sizeDelta = new Vector2(141,51);
				go.AddComponent<Button>().onClick.AddListener(() => {
					PlayerPrefs.DeleteAll();
				});
			}

			ctrl.Show();	
			return ctrl;
		}


		#region IHardBtnBack Member

		public void onHardBtnBack()
		{
			// The back key closes the dialog like its close button.
			HideThenDestroy();
		}

		#endregion
	}
}
