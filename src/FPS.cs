/*
 * Sets the target frame rate at start and draws the current frame rate, 1/deltaTime rounded, as a
 * 50 by 20 label in the chosen corner.
 */
using UnityEngine;

public class FPS : MonoBehaviour {
	public Placement placement = Placement.TopRight;
	public enum Placement {
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}

	public int targetFrameRate = 60;
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = targetFrameRate;
	}
	
	void OnGUI () {
		if (placement == Placement.TopRight) {
			// For example, a deltaTime of 0.0167 shows "60 fps".
			GUI.Label(new Rect(Screen.width - 50, 5, 50, 20), Mathf.Round(1 / Time.deltaTime) + " fps");
		} else if (placement == Placement.TopLeft) {
			GUI.Label(new Rect(5, 5, 50, 20), Mathf.Round(1 / Time.deltaTime) + " fps");
		} else if (placement == Placement.BottomLeft) {
			GUI.Label(new Rect(5, Screen.height - 20, 50, 20), Mathf.Round(1 / Time.deltaTime) + " fps");
		} else if (placement == Placement.BottomRight) {
			GUI.Label(new Rect(Screen.width - 50, Screen.height - 20, 50, 20), Mathf.Round(1 / Time.deltaTime) + " fps");
		}
	}
}
