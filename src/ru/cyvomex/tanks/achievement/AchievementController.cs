/*
 * Tracks which achievements the player has unlocked, keeping their ids in PlayerPrefs as a
 * semicolon-separated string and reporting each new unlock to GPGController. A lazily created
 * singleton loads the saved set once. newCombination checks every still-locked achievement against
 * a combination, records the completed ones and queues them for popups. The popups are shown at
 * once, or, when the active screen is a GameScreenController, only after the result elements
 * container raises OnClose.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ru.cyvomex.tanks.controller.popup;
using UnityEngine;
using ru.cyvomex.tanks.controller;
using ru.cyvomex.tanks.controller.menu;

namespace ru.cyvomex.tanks.achievement
{
    public class AchievementController
    {
        private static readonly string PLAYER_PREFS_KEY_OPEN_ACHIEVEMENT = "achievement";
        /// <summary>
        /// Ids of unlocked achievements; being a set, an id added twice is stored and saved only
        /// once.
        /// </summary>
        private HashSet<int> isOpenAchievement;
        /// <summary>
        /// Created on the first completion and emptied by showWaitPopupAchievement, but never set
        /// back to null.
        /// </summary>
        private List<Achievement> waitShowPopup;

        private GameHolderController _gameHolderController;

        /// <summary>
        /// Получаем компонент GameHolderController, получаем его только один раз и сохраняем, что бы не подгружать его каждый кадр
        /// </summary>
        public GameHolderController GameHolderController
        {
            get
            {
                if (_gameHolderController == null)
                {
                    _gameHolderController = GameObject.Find("GameHolder").GetComponent<GameHolderController>();
                }
                return _gameHolderController;
            }
        }

        private AchievementController()
        {
            isOpenAchievement = load();
        }

        /// <summary>
        /// For a saved value like "3;7;" the split gives "3", "7" and "", and the empty piece is
        /// skipped; if any piece fails to parse, the whole saved list is dropped and an empty set
        /// is used.
        /// </summary>
        private HashSet<int> load()
        {
            try
            {
                HashSet<int> result = new HashSet<int>();
                string resultStr = PlayerPrefs.GetString(PLAYER_PREFS_KEY_OPEN_ACHIEVEMENT, string.Empty);
                string[] split = resultStr.Split(';');
                foreach (string s in split)
                {
                    if (s.Length > 0)
                    {
                        result.Add(int.Parse(s));
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return new HashSet<int>();
            }
        }

        private static AchievementController instance;
        public static AchievementController Instance
        {
            get
            {
                // The first access creates the controller, which runs load.
                instance = instance ?? new AchievementController();
                return instance;
            }
        }

        private void addNewOpenAchievement(Achievement achievement)
        {
            isOpenAchievement.Add(achievement.id);
            StringBuilder builder = new StringBuilder(isOpenAchievement.Count * 3);
            // Rewrites the whole set on every unlock, with a trailing semicolon that load ignores.
            foreach (int id in isOpenAchievement)
            {
                builder.Append(id).Append(';');
            }
            PlayerPrefs.SetString(PLAYER_PREFS_KEY_OPEN_ACHIEVEMENT, builder.ToString());
            PlayerPrefs.Save();

            GPGController.UnlockAchievement(achievement.id);
        }

        public void newCombination(ElementCombination combination)
        {
            foreach (Achievement achievement in Achievement.List)
            {
                // Skipping unlocked ids means each achievement is saved, reported and queued at
                // most once.
                if (isOpenAchievement.Contains(achievement.id)) continue;
                if (achievement.checkIsComplete(combination))
                {
                    //Помечаем что достижение открыто что бы еще раз его не проверять
                    addNewOpenAchievement(achievement);
                    //помечаем что необходимо показать попап
                    if (waitShowPopup == null) waitShowPopup = new List<Achievement>();
                    waitShowPopup.Add(achievement);
                }
            }

            //показываем попапы если необходимо
            if (waitShowPopup != null && waitShowPopup.Count > 0)
            {
                //Если мы в ScreenGame то подождем пока закроется окно результата
                if (SceneController.Instance.ActiveScreenController is GameScreenController)
                {
                    // The popups wait until the result window closes, and the handler removes
                    // itself when it runs.
                    GameHolderController.ResultElementsContainerController.OnClose += showWaitPopupAchievement;
                }
                else
                {
                    showWaitPopupAchievement();
                }
            }
        }

        private void showWaitPopupAchievement()
        {
            // Removing a handler that was never added does nothing, so this also works on the
            // direct call path.
            GameHolderController.ResultElementsContainerController.OnClose -= showWaitPopupAchievement;

            if (waitShowPopup != null)
            {
                while (waitShowPopup.Count > 0)
                {
                    // Popups are taken from the end of the queue, and the lifetime grows with what
                    // is left: with three queued, the first shown lives 3 × DEFAULT_TIME_LIFE, the
                    // next 2×, the last 1×.
                    Achievement achievement = waitShowPopup[waitShowPopup.Count - 1];
                    waitShowPopup.Remove(achievement);
                    AchievementPopupController.Show(achievement, AchievementPopupController.DEFAULT_TIME_LIFE * (waitShowPopup.Count + 1));
                }
            }
        }

        public bool isOpen(Achievement achievement)
        {
            // Reads only the in-memory set loaded at startup and updated on each unlock.
            return isOpenAchievement.Contains(achievement.id);
        }
    }
}
