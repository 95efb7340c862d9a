/*
 * Shows the nation selection screen and starts a game when a nation is picked. Awake finds the two
 * child menus and subscribes to the menu's OnNationSelected event. That event starts a coroutine
 * which takes the nation's loaded asset bundle, hands it to ImagesController, loads three game
 * prefabs and opens the game screen.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AssetBundles;
using UnityEngine;

namespace ru.cyvomex.tanks.controller.screen {
	public class NationsScreenController : MonoBehaviour, IScreenController {

		private NationsMenuController nationsMenuController;
		private NationsBottomMenuController nationsBottomMenuController;

		public void onHardBtnBack() {
			SceneController.Instance.ShowMainMenu();
		}

		public void Show()
		{
			checkNationsUnlock();
			nationsMenuController.GenerateContent();
			nationsMenuController.Show();
			nationsBottomMenuController.Show();

			// Clears the images bundle while this screen is shown; a bundle is set again only when
			// a nation is chosen.
			ImagesController.Instance.SetAssetBundle(null);
		}

		public void Hide()
		{
			nationsMenuController.Hide();
			nationsBottomMenuController.Hide();

			Destroy(gameObject, 0.6F);
		}

        private void checkNationsUnlock() {
            var nations = new List <Nation>();
            nations.AddRange(datahelpers.GameData.Instance.Nations.Values);


            // Visits the nations in ascending Priority and asks each one for its unlocked element
            // count.
            var nationsOrder = nations.OrderBy(o => (o.Priority)).ToList();
            foreach (var nation in nationsOrder) {
                var nationElementsUnlocked = nation.GetElementsCount(true);
            }
        }

		IEnumerator loadAssetBundleAndStartGame(Nation nation)
		{
			string error = string.Empty;
			// An empty error means the bundle is loaded; otherwise the error is logged and the
			// screen stays as it is.
			var bundle = AssetBundleManager.GetLoadedAssetBundle(nation.LinkToBundle, out error);

			if (string.IsNullOrEmpty(error))
			{
				ImagesController.Instance.SetAssetBundle(bundle.m_AssetBundle);

				// The three prefab loads run one after another before the game screen is shown.
				yield return Resources.LoadAsync<GameObject>("Prefabs/ElementObject");
				yield return Resources.LoadAsync<GameObject>("Prefabs/GroupElementObject");

				yield return Resources.LoadAsync<GameObject>("Prefabs/Region");

				SceneController.Instance.ShowGameScreen(nation);
			}
			else
			{
				Debug.LogError(error);
			}
		}

		void Awake() {

            GameObject nationsMenuGo = transform.FindChild("Nations Menu").gameObject;
            GameObject nationsBottomMenuGo = transform.FindChild("Nations Bottom Menu").gameObject;

            nationsMenuController = nationsMenuGo.GetComponent<NationsMenuController>();
            nationsBottomMenuController = nationsBottomMenuGo.GetComponent<NationsBottomMenuController>();

            nationsMenuController.OnNationSelected += delegate(Nation nation)
            {
                StartCoroutine(loadAssetBundleAndStartGame(nation));
            };
        }
    }
}
