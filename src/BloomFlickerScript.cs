/*
 * Makes a FastBloom threshold flicker forever by running two coroutines in turn, each after a
 * random wait between the min and max intervals. One pulses the value up to maxBloom and back, and
 * the other pulses it down to minBloom and back. Both use iTween.ValueTo, which calls
 * ChangeFlicker by name. The bloom reference cached in Start must therefore exist before the first
 * tween runs.
 */
using UnityEngine;
using System.Collections;

public class BloomFlickerScript : MonoBehaviour {
	public float maxFlickerInterval = 3f;
	public float minFlickerInterval = 1.5f;
	public float FLICKER_DURATION = 0.5f;

	public float standardBloom;
	public float minBloom;
	public float maxBloom;

	private FastBloom bloom;

	void Start () {
        bloom = gameObject.GetComponent<FastBloom>();
        StartCoroutine(flickerUpBloom());
    }

    IEnumerator flickerUpBloom() {
        yield return new WaitForSeconds(Random.Range(minFlickerInterval, maxFlickerInterval));
        Hashtable param = new Hashtable();
        param.Add("from", standardBloom);
        param.Add("to", maxBloom);
        param.Add("time", FLICKER_DURATION);
        param.Add("onupdate", "ChangeFlicker");
        iTween.ValueTo(gameObject, param);

        // Waits out the rising tween before the return tween starts, so the two tweens never drive
        // the same value at once.
        yield return new WaitForSeconds(FLICKER_DURATION);

        Hashtable param2 = new Hashtable();
        param2.Add("from", maxBloom);
        param2.Add("to", standardBloom);
        param2.Add("time", FLICKER_DURATION);
        param2.Add("onupdate", "ChangeFlicker");
        iTween.ValueTo(gameObject, param2);

        // Hands off to the downward coroutine without waiting for this return tween to finish;
        // that coroutine first waits its own random interval.
        StartCoroutine(flickerDownpBloom());
    }

    IEnumerator flickerDownpBloom() {
        yield return new WaitForSeconds(Random.Range(minFlickerInterval, maxFlickerInterval));
        Hashtable param = new Hashtable();
        param.Add("from", standardBloom);
        param.Add("to", minBloom);
        param.Add("time", FLICKER_DURATION);
        param.Add("onupdate", "ChangeFlicker");
        iTween.ValueTo(gameObject, param);

        yield return new WaitForSeconds(FLICKER_DURATION);

        Hashtable param2 = new Hashtable();
        param2.Add("from", minBloom);
        param2.Add("to", standardBloom);
        param2.Add("time", FLICKER_DURATION);
        param2.Add("onupdate", "ChangeFlicker");
        iTween.ValueTo(gameObject, param2);

        StartCoroutine(flickerUpBloom());
    }

    /// <summary>
    /// iTween passes each interpolated value here, looked up by the "onupdate" string, so renaming
    /// this method breaks both coroutines.
    /// </summary>
    public void ChangeFlicker(float val) {
        bloom.threshhold = val;
    }

}
