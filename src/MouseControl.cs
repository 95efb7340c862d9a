using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Dispatches mouse clicks as OnTouchDown, OnTouchUp and OnTouchRelease messages to the 2D collider
/// under the cursor.
/// </summary>
public class MouseControl: IMouseControl
{
	GameObject activeObject;

	public MouseControl() { }

	private GameObject getTouchedObject()
	{
		Vector3 ray = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// A zero direction makes the raycast a point test: it returns the collider lying under the
		// screen point.
		RaycastHit2D hit = Physics2D.Raycast (ray, Vector2.zero);
		if (hit.collider) {
			return hit.collider.gameObject;
		}
		return null;
	}

	public void MouseHandler()
	{
		// Presses over UI elements are ignored, so a button press never also reaches world objects
		// behind it; a release there still ends the press on a world object.
		if (EventSystem.current.IsPointerOverGameObject () && !Input.GetMouseButtonUp (0)) {
			return;
		}

		if (Input.GetMouseButtonDown (0)) {
			activeObject = getTouchedObject ();
			if( activeObject )
			{
				activeObject.SendMessage ("OnTouchDown",SendMessageOptions.DontRequireReceiver);
			}
		} else if(Input.GetMouseButtonUp(0)) {
			if (!activeObject)
				return;
			GameObject touchedObject = getTouchedObject ();
			// OnTouchUp goes to the pressed object wherever the button is released. OnTouchRelease
			// is sent only when the release lands on that same object.
			activeObject.SendMessage ("OnTouchUp",SendMessageOptions.DontRequireReceiver);
			if (touchedObject == activeObject) {
				activeObject.SendMessage ("OnTouchRelease",SendMessageOptions.DontRequireReceiver);
			}
			activeObject = null;
		}
	}
}
