/*
 * Turns each direct child into a clickable Button on request. A click can destroy the whole object
 * and then raises OnBlockerClick. The isInteractable flag makes MakeInteractable do its work at
 * most once per instance.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using System.Collections.Generic;

public class BlockerCtrl : MonoBehaviour {

    public event BlockerClickHandler OnBlockerClick;

    public bool RemoveOnClick;

    void onClick()
    {
        // Unity defers Destroy to the end of the frame, so the event below still fires after
        // removal is requested.
        if (RemoveOnClick)
            Destroy(gameObject);

        if (OnBlockerClick != null)
            OnBlockerClick();
    }


    bool isInteractable = false;

    public void MakeInteractable()
    {
        if (isInteractable)
            return;
        isInteractable = true;

        List<Button> list = new List<Button>();

        foreach (Transform child in transform)
        {
            Button btn = child.gameObject.AddComponent<Button>();
            btn.onClick.AddListener(onClick);
            list.Add(btn);
        }
        return;
    }

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
