/*
 * Runs iTween animations on a radial Image. startAnimation fills it from 0 to 1 while rotating it
 * from -rotateBy back to zero, then scales it. radialFromIn fills and rotates it together over a
 * given duration. iTween calls fillUpdate and scaleUpdate by name with each interpolated value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Radial1 : MonoBehaviour
{
	private const float ROTATE_DURATION = 1.6f; //Seconds

	public float startdelay; //Seconds

	/// <summary>
	/// -1 keeps the current scale; any other value is applied to all three axes before the scale
	/// tween reads its starting x.
	/// </summary>
	public float startScale = -1;

	Image image;
	RectTransform rectTranform;
	public float targetscale;
	public float targetscale2;
	public float targetscale3;

	public bool scaleSecond;

	public float rotateBy;
	
	public void startAnimation() {
		image = gameObject.GetComponent<Image>();
		image.fillAmount = 0;

		if(startScale != -1) {
			image.GetComponent<RectTransform>().localScale = new Vector3(startScale,startScale,startScale);
		}

		Hashtable fillToHash = iTween.Hash("from", 0, "to", 1, "time", ROTATE_DURATION, "delay", startdelay, "onupdate", "fillUpdate", "easetype", iTween.EaseType.easeInOutQuint);
		iTween.ValueTo(gameObject, fillToHash);

		rectTranform = gameObject.GetComponent<RectTransform>();
		// This scale tween starts at a fixed 1.35 s, not after startdelay, and runs until 2.21 s;
		// scaleUpdate forces z to 1.
		Hashtable scaleToHash = iTween.Hash("from", gameObject.transform.localScale.x, "to", targetscale, "time", 0.86f , "delay", 1.35, "onupdate", "scaleUpdate", "easetype", iTween.EaseType.easeOutQuart);

		iTween.ValueTo(gameObject, scaleToHash);

		if(scaleSecond) {
			// The optional second scale starts at 1.95 s from targetscale, not from the current
			// scale, and ends at 3.05 s.
			Hashtable scaleToHash2 = iTween.Hash("from", targetscale, "to", targetscale3, "time", 1.1 , "delay", 1.95f, "onupdate", "scaleUpdate", "easetype", iTween.EaseType.easeInOutExpo);
			iTween.ValueTo(gameObject, scaleToHash2);
		}
	
		// The rotation is set first so RotateTo starts at -rotateBy about z and swings back to 0
		// in step with the fill.
		gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0,0,-rotateBy));

		Hashtable rotateToHash = iTween.Hash("rotation", new Vector3(0,0,0), "time", ROTATE_DURATION, "delay", startdelay, "easetype", iTween.EaseType.easeInOutQuint);
		iTween.RotateTo(gameObject, rotateToHash);
	}

	public void radialFromIn(float startRoation, float rotateAmount, float duration) {
		image = gameObject.GetComponent<Image>();
		gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0,0,startRoation));

		Hashtable rotateByHash = iTween.Hash("amount", new Vector3(0,0,rotateAmount), "time", duration, "easetype", iTween.EaseType.easeInOutQuint);

		iTween.RotateBy(gameObject, rotateByHash);

		Hashtable fillToHash = iTween.Hash("from", 0, "to", 1, "time", duration, "onupdate", "fillUpdate", "easetype", iTween.EaseType.easeInOutQuint);
		iTween.ValueTo(gameObject, fillToHash);
	}

	void fillUpdate(float newValue) {
		image.fillAmount = newValue;
	}

	void scaleUpdate(float newValue) {
		gameObject.transform.localScale = new Vector3(newValue,newValue,1);
	}

	void alphaUpdate(float newValue) {
		image.color = new Color(image.color.r, image.color.g, image.color.b, newValue);
	}
}
