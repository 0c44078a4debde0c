/*
 * Closes a rating dialog by firing its DialogOut trigger and destroying it 0.6 s later.
 * startMarket waits 0.5 s and then opens the store review page on Android or iPhone; other
 * platforms open nothing.
 */
using UnityEngine;
using System.Collections;

public class RateDialogManager : MonoBehaviour {
	public void exit() {
		gameObject.GetComponent<Animator>().SetTrigger("DialogOut");
		StartCoroutine(dismiss());
	}

	IEnumerator dismiss() {
		yield return new WaitForSeconds(0.6f);
		Destroy (gameObject);
	}

	public void startMarket() {
		StartCoroutine(rate());
	}

	IEnumerator rate() {
		yield return new WaitForSeconds(0.5f);
		if(Application.platform == RuntimePlatform.Android) {
			Application.OpenURL("market://details?id=APP_PACKAGE_PLACEHOLDER");
		} else if(Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL("https://userpub.itunes.apple.com/WebObjects/MZUserPublishing.woa/wa/addUserReview?id=APP_ID_PLACEHOLDER&type=Purple+Software");
		}
	}
}
