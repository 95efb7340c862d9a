/*
 * Shows one blocker overlay at a time on the scene canvas, picked from nine prefabs under
 * Resources/Prefabs/Blockers. Each prefab is loaded on first use and cached in its own field.
 * ShowBlocker destroys the tracked blocker before creating the next one, and ClearBlockers
 * destroys it without creating another. When the tutorial is enabled, Awake loads all nine prefabs
 * up front so later calls find them cached.
 */
using UnityEngine;


using ru.cyvomex.tanks.datahelpers;

public class ElementsBlocker : MonoBehaviour
{
	/// <summary>
	/// Cached prefab for blocker number 1; the eight fields below hold numbers 2 through 9 the same
	/// way, each null until getInstanceBlockers loads it.
	/// </summary>
	private GameObject _blocker1Prefab;
	private GameObject _blocker2Prefab;
	private GameObject _blocker3Prefab;
	private GameObject _blocker4Prefab;
	private GameObject _blocker5Prefab;
	private GameObject _blocker6Prefab;
	private GameObject _blocker7Prefab;
	private GameObject _blocker8Prefab;
	private GameObject _blocker9Prefab;

	/// <summary>
	/// The single instance this component tracks; each ShowBlocker call replaces it.
	/// </summary>
	private GameObject activeBlocker;

	/// <summary>
	/// Returns the new instance so callers can reach its components, as TutorialController does
	/// with BlockerCtrl on blocker 7. Parenting with worldPositionStays false keeps the prefab's
	/// own local layout under the canvas.
	/// </summary>
	public GameObject ShowBlocker(int num)
	{
		if (activeBlocker != null) {
			GameObject.Destroy(activeBlocker);
		}

		activeBlocker = (GameObject) GameObject.Instantiate(
					getInstanceBlockers(num),Vector2.zero, Quaternion.identity
				);

		activeBlocker.transform.SetParent(SceneController.Instance.Canvas.transform, false);
		return activeBlocker;
	}

	public void ClearBlockers()
	{
		// Unity's bool conversion is false both for null and for an already destroyed object, so
		// repeated calls do nothing extra.
		if (activeBlocker) {
			GameObject.Destroy(activeBlocker);
		}
	}

	void Awake()
	{
		// Preloading happens only while the tutorial is enabled; otherwise each prefab is loaded
		// on its first ShowBlocker.
		if (GameData.Instance.TutorialIsEnabled())
		{
			getInstanceBlockers(1);
			getInstanceBlockers(2);
			getInstanceBlockers(3);
			getInstanceBlockers(4);
			getInstanceBlockers(5);
			getInstanceBlockers(6);
			getInstanceBlockers(7);
			getInstanceBlockers(8);
			getInstanceBlockers(9);
		}
	}

	/// <summary>
	/// Maps num 1 to 9 to its prefab and calls Resources.Load only while the cached field is null.
	/// The as-cast gives null for a missing or non-GameObject asset, so a failed load is retried on
	/// the next call. Any num outside 1 to 9 returns null.
	/// </summary>
	GameObject getInstanceBlockers(int num)
	{
		if (num == 1)
		{
			if (_blocker1Prefab == null) {
				_blocker1Prefab = Resources.Load("Prefabs/Blockers/Blocker1") as GameObject;
			}
			return _blocker1Prefab;
		}
		else if (num == 2)
		{
			if (_blocker2Prefab == null) {
				_blocker2Prefab = Resources.Load("Prefabs/Blockers/Blocker2") as GameObject;
			}
			return _blocker2Prefab;
		}
		else if (num == 3)
		{
			if (_blocker3Prefab == null) {
				_blocker3Prefab = Resources.Load("Prefabs/Blockers/Blocker3") as GameObject;
			}
			return _blocker3Prefab;
		}
		else if (num == 4)
		{
			if (_blocker4Prefab == null) {
				_blocker4Prefab = Resources.Load("Prefabs/Blockers/Blocker4") as GameObject;
			}
			return _blocker4Prefab;
		}
		else if (num == 5)
		{
			if (_blocker5Prefab == null) {
				_blocker5Prefab = Resources.Load("Prefabs/Blockers/Blocker5") as GameObject;
			}
			return _blocker5Prefab;
		}
		else if (num == 6)
		{
			if (_blocker6Prefab == null) {
				_blocker6Prefab = Resources.Load("Prefabs/Blockers/Blocker6") as GameObject;
			}
			return _blocker6Prefab;
		}
		else if (num == 7)
		{
			if (_blocker7Prefab == null) {
				_blocker7Prefab = Resources.Load("Prefabs/Blockers/Blocker7") as GameObject;
			}
			return _blocker7Prefab;
		}
		else if (num == 8)
		{
			if (_blocker8Prefab == null) {
				_blocker8Prefab = Resources.Load("Prefabs/Blockers/Blocker8") as GameObject;
			}
			return _blocker8Prefab;
		}
		else if (num == 9)
		{
			if (_blocker9Prefab == null) {
				_blocker9Prefab = Resources.Load("Prefabs/Blockers/Blocker9") as GameObject;
			}
			return _blocker9Prefab;
		}
		return null;
	}
}
