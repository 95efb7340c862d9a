/*
 * Controls the main menu screen. Show creates the background and plays the Show animation, and
 * Hide destroys the background at once and this screen after 0.3 seconds. The buttons open nation
 * selection, the settings dialog, or an exit confirmation. Show must run before Hide, which
 * dereferences the background controller that Show stores.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ru.cyvomex.tanks.controller.screen {
    public class MainScreenController : MonoBehaviour, IScreenController {

        private MainScreenBackgroundController mainScreenBackgroundController;

        public void onHardBtnBack() {
            // Quits only when the dialog reports true.
            ConfirmExitDialogCtrl.Confirm(delegate(bool res) {
                if (res) {
                    Application.Quit();
                }
            });
        }

        private IEnumerator preloadNationScreenObjects() {
            // Starts an asynchronous load of the nations screen prefab; the coroutine just waits
            // for it and keeps no reference.
            yield return Resources.LoadAsync<GameObject>("Prefabs/Screen/NationsScreen/NationsScreen");
        }

        public void Show()
        {
            GameObject prefab = Resources.Load<GameObject>("Prefabs/Screen/MainScreen/MainScreenBackground");
            GameObject background = Instantiate(prefab);
            mainScreenBackgroundController = background.GetComponent<MainScreenBackgroundController>();
            mainScreenBackgroundController.Show();

            Animator anim = GetComponent<Animator>();
            anim.SetTrigger("Show");

            StartCoroutine(preloadNationScreenObjects());
        }

        public void Hide()
        {
            Animator anim = GetComponent<Animator>();
            anim.SetTrigger("Hide");

            Destroy(mainScreenBackgroundController.gameObject);
            Destroy(gameObject, 0.3F);

            mainScreenBackgroundController = null;
        }

        public void HideForTutorial() {
            Animator anim = GetComponent<Animator>();
            anim.SetTrigger ("HideTutorial");
        }

        public void BtnPlayClick()
        {
            // Returns early once the nations screen is the active screen, so repeated Play clicks
            // do not open it again.
            IScreenController sc = SceneController.Instance.ActiveScreenController;
            if (sc != null && sc is NationsScreenController) {
                return;
            }

            audio.AudioFxSound.Instance.Play("menu_click");
            // With the tutorial on, nation selection opens from the welcome message callback
            // instead of immediately.
            if (datahelpers.GameData.Instance.TutorialIsEnabled()) {
                TutorialController.Instance.ShowWelcomeMessage(delegate() { SceneController.Instance.ShowNationSelection(); });
            }
            else {
                SceneController.Instance.ShowNationSelection();
            }
        }

        public void BtnPreferencesClick()
        {
            dialog.SettingDialogController.createAndShow();
        }
    }
}
