/*
 * Touch button that moves the camera's target to x 250.
 */
using UnityEngine;

public class Startknapp : TouchZoneComponent {
	public FunCam cam;


	public override void touchStart()
	{
		cam.setFuturePos (new Vector2 (250, 0));
	}
}
