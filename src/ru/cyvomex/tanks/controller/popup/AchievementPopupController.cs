/*
 * Shows a short-lived achievement popup on the scene canvas. Show creates the prefab, fills in the
 * caption and description from localized keys built from the achievement id, sets the image, and
 * plays a sound with the show animation. A Button added at runtime lets a click dismiss the popup
 * and open the achievement dialog; otherwise the popup hides itself after timeLife seconds.
 * HideThenDestroy animates the popup out and destroys it after 0.5 s.
 */
using ru.cyvomex.tanks.audio;
using ru.cyvomex.tanks.utils;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

namespace ru.cyvomex.tanks.controller.popup {
    public class AchievementPopupController : MonoBehaviour {
        public static AchievementPopupController Show(ru.cyvomex.tanks.achievement.Achievement achievement, float timeLife) {
            var goDialog = Instantiate(HashPrefab.Instance.get("Prefabs/PopUp/Achievement PopUp"),
                Vector3.zero, Quaternion.identity) as GameObject;
            goDialog.transform.SetParent(SceneController.Instance.Canvas.transform, false);

            var ls = LanguageManager.Instance;
            var apc = goDialog.GetComponent<AchievementPopupController>();
            // The keys have the form "achievement.<id>.title" and "achievement.<id>.about".
            apc.SetCaption(ls.GetTextValue("achievement." + achievement.id + ".title"));
            apc.SetImage(achievement.Image);
            apc.SetDescription(ls.GetTextValue("achievement." + achievement.id + ".about"));
            apc.Show();
            
            var button = goDialog.AddComponent<Button>();
            // With no transition, a press does not tint the popup.
            button.transition = Selectable.Transition.None;
            button.onClick.AddListener(() => {
                apc.HideThenDestroy();
                dialog.AchievementDialogController.Show(achievement, true);
            });
            
            // HideThenDestroy is called by name after timeLife seconds; with DEFAULT_TIME_LIFE of
            // 3, hiding starts at 3 s and the object is destroyed at 3.5 s.
            apc.Invoke("HideThenDestroy", timeLife);

            return apc;
        }

        /// <summary>
        /// Default popup lifetime in seconds, which callers can pass as timeLife.
        /// </summary>
        public static readonly float DEFAULT_TIME_LIFE = 3f;

        private void Show() {
            AudioFxSound.Instance.Play("Tank_Masters_8_2");

            Animator animator = GetComponent<Animator>();
            animator.SetBool("isShow", true);
        }

        public void HideThenDestroy() {
            Animator animator = GetComponent<Animator>();
            animator.SetBool("isShow", false);
            // The delay gives the hide animation half a second to play before the object is
            // removed.
            Destroy(gameObject, 0.5f);
        }

        public void SetCaption(string val) {
            var actionText = transform.FindChild("Caption").GetComponent<Text>();
            actionText.text = val;
        }

        public void SetImage(Sprite sprite) {
            var image = transform.FindChild("Image").GetComponent<Image>();
            image.sprite = sprite;
        }

        public void SetDescription(string val) {
            var actionText = transform.FindChild("Text").GetComponent<Text>();
            actionText.text = val;
        }
    }
}
