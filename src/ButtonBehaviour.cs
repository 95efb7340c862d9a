/*
 * Wraps a Unity Button so a click plays the menu sound and then calls a replaceable OnClick
 * action. Start finds or adds the Button, hooks TaskOnClick to it and applies the stored
 * Interactable value.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonBehaviour : MonoBehaviour
{
	private Button _buttonCache;
    public Action OnClick = () => { };

    private bool _isInteractable = true;
    public bool Interactable
	{
		get { return this._isInteractable; }
		set
		{
			this._isInteractable = value;
            // Before Start runs the cache is null, so the value waits in _isInteractable until
            // Start applies it.
            if (this._buttonCache != null)
            {
                this._buttonCache.interactable = this._isInteractable;
            }
		}
	}

	public virtual void SetActive(bool value)
	{
		this.Interactable = value;
	}
    
    public virtual void SetActionClick(Action action)
	{
        OnClick = action;
	}

	protected virtual void Start()
	{
		this._buttonCache = this.GetComponent<Button>() ?? this.gameObject.AddComponent<Button>();
		this._buttonCache.onClick.AddListener(this.TaskOnClick);
		this._buttonCache.interactable = this.Interactable;
	}

	protected virtual void OnDestroy()
	{
		if (this._buttonCache != null)
		{
			this._buttonCache.onClick.RemoveAllListeners();
		}
	}
    
    public virtual void TaskOnClick()
	{
		AudioFxSound.Instance.Play("menu_click");
		this.OnClick();
	}
}
