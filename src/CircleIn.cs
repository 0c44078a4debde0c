/*
 * Plays a timed intro on a UI Image. The image's radial fill grows from 0 to 1, then the object
 * shrinks from its current x scale to contractSize. When scaleExplode is set, it then grows to
 * scalexplodeSize and, if fadeOut is also set, fades out. Each phase is an iTween ValueTo whose
 * per-frame value goes by method name to fillUpdate, scaleUpdate or alphaUpdate, so the phases
 * overlap or chain only through their delays.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CircleIn : MonoBehaviour {
	
	public float startdelay =0;
	public float circleDuration = 1.6f;
	public float secondStartdelay = 2.7f;
	public float explodeStartdelay = 3.4f;
	public float scalexplodeSize = 1.5f;
	public float contractDuration = 0.7f;
	public float contractSize = 1.0f;
	public iTween.EaseType easeIn = iTween.EaseType.easeInOutQuint;
	public iTween.EaseType explodeEase = iTween.EaseType.easeOutQuint;
	public bool scaleExplode = false;
	Image image;
	RectTransform rectTranform;
	public bool fadeOut = true;

	// Use this for initialization
	void Start () {
		//animate cirle to full
		image = gameObject.GetComponent<Image>();
		// The "onupdate" strings must match the handler names below, because iTween invokes them
		// by name with each interpolated value.
		Hashtable circleArgs = iTween.Hash("from", 0, "to", 1, "time", circleDuration, "delay", startdelay, "onupdate", "fillUpdate", "easetype", easeIn);
		iTween.ValueTo(gameObject, circleArgs );

		rectTranform = gameObject.GetComponent<RectTransform>();

		//scale down
		Hashtable contractArgs = iTween.Hash("from", gameObject.transform.localScale.x, "to", contractSize, "time", contractDuration, "delay", secondStartdelay, "onupdate", "scaleUpdate", "easetype", iTween.EaseType.easeInQuint);
		iTween.ValueTo(gameObject, contractArgs );
		
		//scale explode
		if(scaleExplode){
			// Starts at contractSize, not the current scale, so it continues from where the
			// contraction ends. With the defaults, the contraction ends at 2.7 + 0.7 = 3.4 s,
			// exactly explodeStartdelay.
			Hashtable explodeArgs = iTween.Hash("from", contractSize, "to", scalexplodeSize, "time", 1.5f, "delay", explodeStartdelay, "onupdate", "scaleUpdate", "easetype", explodeEase);
			iTween.ValueTo(gameObject, explodeArgs );
			
			
			Hashtable fadeArgs = iTween.Hash("from",1, "to", 0, "time", 1.5f, "delay", explodeStartdelay, "onupdate", "alphaUpdate", "easetype", iTween.EaseType.easeOutQuad);
			if(fadeOut){
				iTween.ValueTo(gameObject, fadeArgs );
			}
		}
	}
	
		





	void fillUpdate(float newValue){

		image.fillAmount = newValue;

	}

	void scaleUpdate(float newValue){
		gameObject.transform.localScale = new Vector3(newValue, newValue, 1);
	}

	void alphaUpdate(float newValue){
		// Keeps RGB and replaces only alpha; Color is a struct, so the whole value is reassigned.
		image.color = new Color (image.color.r, image.color.g, image.color.b, newValue);
	}
}
