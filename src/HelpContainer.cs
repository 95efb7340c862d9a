/*
 * Shows help popups as children of this object. ReloadData removes the popups from the previous
 * call and builds one per PopupItem from the prefab chosen by its type. It then fires each popup's
 * Show animation trigger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HelpContainer : MonoBehaviour
{
	public struct PopupItem
	{
		public PopupType Type;

		public string Message;

		public Vector3 Position;

		public Quaternion Rotate;

		public Vector2 Anchor;
	}

	private List<Transform> _childrens = new List<Transform>();

	/// <summary>
	/// A popup prefab does not need a Popup component; the message is applied only when one is
	/// present.
	/// </summary>
	private Transform CreateGameObject(HelpContainer.PopupItem item)
	{
		string path = item.Type.GetPathPrefab();
		GameObject prefab = LoadPrefab.Instance.LoadGameObject(path);
		GameObject instance = this.SmartInstantiate(prefab);
		Popup popup = instance.GetComponent<Popup>();
		if (popup != null)
		{
			popup.SetText(item.Message);
		}
		RectTransform rectTransform = (RectTransform)instance.transform;
		// Passing false keeps local values, so the scale and position set next are relative to
		// this container.
		rectTransform.SetParent(base.transform, false);
		rectTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		rectTransform.anchoredPosition = item.Position;
		// Equal min and max anchors pin the popup to a single point, and Position (its z dropped)
		// is the offset from that point.
		rectTransform.anchorMax = item.Anchor;
		rectTransform.anchorMin = item.Anchor;
		return instance.transform;
	}

	public void ReloadData(params HelpContainer.PopupItem[] popups)
	{
		this.RemoveAllChild(this._childrens);
		// ToList creates the popups once, here; a lazy Select would build new objects each time it
		// was enumerated.
		this._childrens = popups.Select<HelpContainer.PopupItem, Transform>(this.CreateGameObject).ToList();
		// Every popup prefab must carry an Animator for this trigger call.
		this._childrens.ForEach((Transform child) => child.GetComponent<Animator>().SetTrigger("Show"));
	}
}
