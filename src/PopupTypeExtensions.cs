/*
 * Maps each popup type to its prefab location by passing a fixed relative path under "Popup/"
 * through Documents.ComponentUrl. Any enum value not listed throws ArgumentOutOfRangeException,
 * which names the argument and reports the value.
 */
using System;

public static class PopupTypeExtensions
{
	public static string GetPathPrefab(this PopupType target)
	{
		switch (target)
		{
		case PopupType.BigMessage:
			return Documents.ComponentUrl("Popup/BigMessage");
		case PopupType.Message:
			return Documents.ComponentUrl("Popup/Message");
		case PopupType.TopArrow:
			return Documents.ComponentUrl("Popup/TopArrow");
		case PopupType.LeftArrow:
			return Documents.ComponentUrl("Popup/LeftArrow");
		case PopupType.BottomArrow:
			return Documents.ComponentUrl("Popup/BottomArrow");
		default:
			throw new ArgumentOutOfRangeException("target", target, null);
		}
	}
}
