/*
 * Builds the achievements screen at runtime. Show calls load and then sets the Animator's
 * isVisible flag; Hide clears the flag and destroys the object after 0.25 seconds. load first
 * counts the achievements AchievementController reports as open and passes each open one to
 * GPGController. It then fills ScrollPanel with a top border holding an "opened/total" title and
 * one bordered row per achievement. Each row has an icon that is dimmed when the achievement is
 * locked, and a button that opens that achievement's dialog. A transparent spacer closes the list.
 * The addImage and addText helpers create every child with unit scale and zero local position.
 */
using ru.cyvomex.tanks;
using ru.cyvomex.tanks.achievement;
using ru.cyvomex.tanks.audio;
using ru.cyvomex.tanks.controller.dialog;
using ru.cyvomex.tanks.controller.screen;
using ru.cyvomex.tanks.datahelpers;
using ru.cyvomex.tanks.gift;
using ru.cyvomex.tanks.utils;
using SmartLocalization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ru.cyvomex.tanks.controller.screen
{
    public class AchievementScreenController : MonoBehaviour, IScreenController
    {
        /// <summary>
        /// load appends new children without removing earlier ones, so each call adds another full
        /// set of rows.
        /// </summary>
        public void Show()
        {
            load();
            var animator = this.GetComponent<Animator>();
            animator.SetBool("isVisible", true);
        }

        public void Hide()
        {
            var animator = this.GetComponent<Animator>();
            animator.SetBool("isVisible", false);
            Destroy(this.gameObject, 0.25f);
        }

        public void onHardBtnBack()
        {
            BtnBackClick();
        }

        public void BtnBackClick()
        {
            AudioFxSound.Instance.Play("menu_click");
            SceneController.Instance.ShowNationSelection();
        }

        public void load()
        {
            var scrollPanelGO = gameObject.transform.FindChild("Main/ScrollPanel").gameObject;
            var achievements = Achievement.List;
            var language = LanguageManager.Instance;

            // Only open achievements are counted. For example, 3 open out of 10 gives the title
            // text "<title> 3/10".
            int count = 0;

            foreach (var achievement in achievements)
            {
                if (AchievementController.Instance.isOpen(achievement))
                {
                    count++;
                    // Open achievements are passed to GPGController every time the screen loads,
                    // not only when they first open.
                    GPGController.UnlockAchievement(achievement.id);
                }
            }

            var spriteTop = Resources.Load<Sprite>("Images/Achievement/achievement_border_top");
            var spriteItem = Resources.Load<Sprite>("Images/Achievement/achievement_border_item");
            var spriteBottom = Resources.Load<Sprite>("Images/Achievement/achievement_border_bottom");

            var font = UtilFonts.Get("PTSansBold");

            var topBorder = addImage(scrollPanelGO, "Top", spriteTop);
            // Each block gets a LayoutElement with a fixed preferred height: 53 for the top
            // border, 113 per row and 140 for the trailing spacer.
            topBorder.gameObject.AddComponent<LayoutElement>().preferredHeight = 53;

            var titleImageText = language.GetTextValue("screen.achievement.title")
                                        + " " + count + "/" + achievements.Count;

            var totalTitleText = addText(topBorder.gameObject, font, titleImageText);
            totalTitleText.fontSize = 30;
            totalTitleText.alignment = TextAnchor.MiddleCenter;

            var rtTextTop = (RectTransform)totalTitleText.gameObject.transform;
            rtTextTop.anchorMin = new Vector2(0.5f, 1f);
            rtTextTop.anchorMax = new Vector2(0.5f, 1f);
            rtTextTop.anchoredPosition = new Vector2(-2f, -30f);
            rtTextTop.sizeDelta = new Vector2(617, 45);

            for (var i = 0; i < achievements.Count; i++)
            {
                var achievement = achievements[i];
                var isOpen = AchievementController.Instance.isOpen(achievement);

                // The last row uses the bottom border sprite. With a single achievement, that row
                // is both first and last; with none, no rows and no bottom sprite are added.
                var isLast = i == achievements.Count - 1;

                var border = addImage(scrollPanelGO, "Item", !isLast ? spriteItem : spriteBottom);
                border.gameObject.AddComponent<LayoutElement>().preferredHeight = 113;
                
                var image = addImage(border.gameObject, "Icon", achievement.Image);

                // Locked icons are tinted to 0.39 in every channel, which greys them and makes
                // them partly transparent.
                if (!isOpen)
                    image.color = new Color(0.39f, 0.39f, 0.39f, 0.39f);

                var rtImage = (RectTransform)image.gameObject.transform;
                rtImage.anchorMin = new Vector2(0, 1);
                rtImage.anchorMax = new Vector2(0, 1);
                rtImage.anchoredPosition = new Vector2(396, -56.5f);
                rtImage.sizeDelta = new Vector2(143, 128);

                // The localization key is built from the id as "achievement.<id>.title".
                var titleTextString = language.GetTextValue("achievement."+ achievement.id +".title");

                var titleText = addText(border.gameObject, font, titleTextString);
                titleText.fontSize = 28;
                titleText.alignment = TextAnchor.MiddleLeft;

                var rtText = (RectTransform)titleText.gameObject.transform;
                rtText.anchorMin = new Vector2(0, 1);
                rtText.anchorMax = new Vector2(0, 1);
                rtText.anchoredPosition = new Vector2(678, -56);
                rtText.sizeDelta = new Vector2(422, 69);

                var btn = border.gameObject.AddComponent<Button>();
                btn.transition = Selectable.Transition.None;
                // The lambda captures this iteration's achievement and isOpen. Each button
                // therefore opens its own row's dialog with the open state read when the screen
                // was built.
                btn.onClick.AddListener(()=> {
                    AchievementDialogController.Show(achievement, isOpen);
                 });
            }

            // The spacer uses the item sprite only as an Image source. Its color alpha is 0, so it
            // adds empty space after the last row.
            var emptyBlock = addImage(scrollPanelGO, "EmptyBlock", spriteItem);
            emptyBlock.gameObject.AddComponent<LayoutElement>().preferredHeight = 140;
            emptyBlock.color = new Color(1f, 1f, 1f, 0f);

            var titleMenu = transform.FindChild("Menu/Text").GetComponent<Text>();
            titleMenu.text = language.GetTextValue("screen.achievement.title");
        }

        private Image addImage(GameObject parent, string nameGo, Sprite sprite)
        {
            // The object is named nameGo, while addText names its object after the displayed text.
            var pref = new GameObject(nameGo);
            pref.transform.parent = parent.transform;
            pref.transform.localScale = Vector3.one;
            pref.transform.localPosition = Vector3.zero;
            pref.AddComponent<RectTransform>();

            var img = pref.AddComponent<Image>();
            img.sprite = sprite;
            img.preserveAspect = true;

            // SetNativeSize sizes the image to its sprite. Callers may then override this, as the
            // icons are set to 143 by 128 through sizeDelta.
            img.SetNativeSize();

            return img;

        }

        private Text addText(GameObject parent, Font font, string value)
        {
            var pref = new GameObject(value);
            pref.transform.parent = parent.transform;
            pref.transform.localScale = Vector3.one;
            pref.transform.localPosition = Vector3.zero;

            var text = pref.AddComponent<Text>();

            text.text = value;
            text.font = font;
            text.alignment = TextAnchor.MiddleCenter;
            // Defaults are black, centered text, and callers set font size and alignment
            // afterwards.
            text.color = new Color(0, 0, 0);

            return text;

        }

        /// <summary>
        /// Opens the platform's achievements UI through Unity's Social API, separate from the list
        /// built by load.
        /// </summary>
        public void ShowAchievements()
        {
            Social.ShowAchievementsUI();
        }
    }
}
