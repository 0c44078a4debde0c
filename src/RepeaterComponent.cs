/*
 * Each frame wraps this object's position. When a coordinate passes a configured threshold it is
 * set to a fixed value. In the camera mode it is instead shifted by a set amount once it falls far
 * enough behind the camera.
 */
using UnityEngine;

public class RepeaterComponent : MonoBehaviour {
	public enum RepeatSettings {
		Off, ifXLessThanValue, ifXMoreThanValue, xBothWays, ifYLessThanValue, ifYMoreThanValue, yBothWays, XandY, ifXNLessThanCam
	}
	public RepeatSettings repeatSettings;
	public float ifXLessThan;
	public float ifLessXShouldBe;
	public float ifXMoreThan;
	public float ifMoreXShouldBe;
	public float ifYLessThan;
	public float ifLessYShouldBe;
	public float ifYMoreThan;
	public float ifMoreYShouldBe;
	public float ifXLessThanCam;
	public float ifXLessThanCamThenAdd;
	public Transform cam;
	// Update is called once per frame
	void Update () {
		// The checks run in order on the current position, so later ones see earlier changes.
		// XandY applies all four, while xBothWays and yBothWays apply only their own axis.
		if(repeatSettings == RepeatSettings.ifXLessThanValue || repeatSettings == RepeatSettings.xBothWays || repeatSettings == RepeatSettings.XandY) {
			if(transform.position.x < ifXLessThan) {
				transform.position = new Vector3(ifLessXShouldBe, transform.position.y, transform.position.z);
			}
		}
		if(repeatSettings == RepeatSettings.ifXMoreThanValue || repeatSettings == RepeatSettings.xBothWays || repeatSettings == RepeatSettings.XandY) {
			if(transform.position.x > ifXMoreThan) {
				transform.position = new Vector3(ifMoreXShouldBe, transform.position.y, transform.position.z);
			}
		}
		if(repeatSettings == RepeatSettings.ifYLessThanValue || repeatSettings == RepeatSettings.yBothWays || repeatSettings == RepeatSettings.XandY) {
			if(transform.position.y < ifYLessThan) {
				transform.position = new Vector3(transform.position.x, ifLessYShouldBe, transform.position.z);
			}
		}
		if(repeatSettings == RepeatSettings.ifYMoreThanValue || repeatSettings == RepeatSettings.yBothWays || repeatSettings == RepeatSettings.XandY) {
			if(transform.position.y > ifYMoreThan) {
				transform.position = new Vector3(transform.position.x, ifMoreYShouldBe, transform.position.z);
			}
		}
		if(repeatSettings == RepeatSettings.ifXNLessThanCam && cam != null) {
			// The shift is relative. With ifXLessThanCam 10, the camera at x 50 and the object at
			// 30, 40 is below 50, so the object moves by ifXLessThanCamThenAdd. A null cam turns
			// this mode off.
			if(ifXLessThanCam+transform.position.x < cam.transform.position.x) {
				transform.position = new Vector3(transform.position.x+ifXLessThanCamThenAdd, transform.position.y, transform.position.z);
			}
		}
	}
}
