/*
 * Turns screen touches into OnTouchDown, OnTouchUp and OnTouchRelease messages on the 2D collider
 * object under the finger. Only one finger is followed: its id is stored at the first touch and
 * cleared when that touch ends or is canceled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchControl: ITouchControl 
{
	GameObject activeObject;
	int currentFingerId = -1;

	public TouchControl() { }

	private GameObject getTouchedObject(Vector3 touchPosition)
	{
       
		Vector3 ray = Camera.main.ScreenToWorldPoint (touchPosition);
		RaycastHit2D hit = Physics2D.Raycast (ray, Vector2.zero);
		if (hit.collider) {
			return hit.collider.gameObject;
		}
		return null;
	}

	public void TouchHandler()
	{
		// i is advanced at the top of the body, so continue still moves on to the next touch.
		for (int i = 0; i < Input.touchCount; ) {

			Touch touch = Input.GetTouch (i);
			++i;
			// With no finger tracked, the first touch in this frame's list is adopted whatever its
			// phase.
			if (currentFingerId == -1) {
				currentFingerId = touch.fingerId;
			} else if(currentFingerId != touch.fingerId) {
				continue;
			}
      
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && EventSystem.current.IsPointerOverGameObject (touch.fingerId)) {
				// A tracked touch over UI stops handling of every remaining touch for this frame,
				// unless it ends there: its end still frees the finger and ends the press.
				return;
			}

			if (touch.phase == TouchPhase.Began) {
				activeObject = getTouchedObject (touch.position);
				if( activeObject ) 
				{   
					activeObject.SendMessage ("OnTouchDown",SendMessageOptions.DontRequireReceiver);
				}
			} else if( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				currentFingerId = -1;

				if (!activeObject)
					return;
				
				GameObject touchedObject = getTouchedObject (touch.position);
				activeObject.SendMessage ("OnTouchUp",SendMessageOptions.DontRequireReceiver);
				// Release is sent only when the finger ends over the same object it began on.
				if (touchedObject == activeObject) {
					activeObject.SendMessage ("OnTouchRelease",SendMessageOptions.DontRequireReceiver);
				}
				activeObject = null;
			}
		}
	}
}
