using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Toggle counterpart of ButtonBehaviour: a flip by the player calls TaskOnChange, which runs
/// OnChange unless a subclass does its own work. The toggle starts as DetermineDefaultStatus says;
/// IsOn set from code moves the toggle and calls nothing.
/// </summary>
[RequireComponent(typeof(Toggle))]
public class ToggleBehaviour : MonoBehaviour
{
	public Action<bool> OnChange = changed => { };

	private bool _isSetFromCode;

	public bool IsOn
	{
		set
		{
			_isSetFromCode = true;
			GetComponent<Toggle>().isOn = value;
			_isSetFromCode = false;
		}
	}

	protected virtual void Start()
	{
		IsOn = DetermineDefaultStatus();
		GetComponent<Toggle>().onValueChanged.AddListener(changed =>
		{
			if (!_isSetFromCode)
			{
				TaskOnChange(changed);
			}
		});
	}

	/// <summary>
	/// The state the toggle starts in; by default the one it already has.
	/// </summary>
	protected virtual bool DetermineDefaultStatus()
	{
		return GetComponent<Toggle>().isOn;
	}

	public virtual void TaskOnChange(bool changed)
	{
		OnChange(changed);
	}
}
