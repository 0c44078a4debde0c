/*
 * Touch button that, when pressed, sends the camera toward the origin.
 */
using UnityEngine;

public class Endlessknap : TouchZoneComponent {
	public FunCam cam;


	public override void touchStart()
	{
		cam.setFuturePos (new Vector2 (0, 0));
	}
}
