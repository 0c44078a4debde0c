/*
 * Base for a screen button shaped by its zone polygon: a touch starting inside the zone calls
 * touchStart, and when that finger lifts, touchUp runs if it is still inside and touchCancel if
 * not. Subclasses override these three hooks.
 */
using UnityEngine;

/**
* Denne klassen beskriver et område der spilleren må 
* aktivere knappen med en touch. 
*/
public class TouchZoneComponent : ZoneComponent {
	private int fingerId;
	private bool touching = false;

	private void Update ()
	{
		touchUpdate();
	}

	private void touchCheck(Vector2 screenTouch, int fId)
	{
		// Converts at this object's distance from the camera, so the world point lies in the
		// zone's plane.
		Vector2 mousePosition = Camera.main.ScreenToWorldPoint(new Vector3( screenTouch.x, screenTouch.y, transform.position.z - Camera.main.transform.position.z));
		if(containsPoint(new Vector2(mousePosition.x, mousePosition.y)) ){
			// One finger is tracked at a time; a second touch starting inside replaces the first.
			fingerId = fId;
			touching = true;
			touchStart();
		}
	}

	public virtual void touchStart()
	{

	}

	private void endCheck(Vector2 screenTouch, int fId)
	{
		Vector2 mousePosition = Camera.main.ScreenToWorldPoint(new Vector3( screenTouch.x, screenTouch.y, transform.position.z - Camera.main.transform.position.z));
		// Only the finger that started the touch can finish it.
		if(fingerId == fId && touching ){
			if(containsPoint(new Vector2(mousePosition.x, mousePosition.y)))
				touchUp();
			else
				touchCancel();
			touching = false;
		}
	}

	public virtual void touchUp()
	{

	}

	public virtual void touchCancel()
	{

	}

	private void touchUpdate()
	{
		// Began and Ended or Canceled phases drive the checks; moves in between are ignored.
		foreach (Touch touch in Input.touches) {
			if(touch.phase == TouchPhase.Began)
			{
				touchCheck(touch.position, touch.fingerId);
			}
			else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				endCheck(touch.position, touch.fingerId);
			}
		}
	}
}
