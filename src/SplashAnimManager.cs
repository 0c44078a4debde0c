/*
 * Plays the splash sequence. It scrolls the object named Water sideways every frame and moves its
 * height to 5.5 after 3.5 s. Meanwhile it preloads the next scene and holds it inactive until the
 * wait ends.
 */
using UnityEngine;
using System.Collections;

public class SplashAnimManager : MonoBehaviour
{
	public const float START_DELAY = 4f;//Time.timeScale is used to speed up. Because of Editor problems with interpolation.

	GameObject water;
	AsyncOperation loader;

	public string loadLevelWithName = "MainMenu";

	// Use this for initialization
	void Start ()
	{
		Application.targetFrameRate = 60;
		water = GameObject.Find ("Water");

		StartCoroutine (startMain ());

		Hashtable waterItem = iTween.Hash ("from", water.transform.position.y, "to", 5.5f, "time", 1.5f, "delay", 3.5f, "onupdate", "yUpdate", "easetype", iTween.EaseType.easeInCubic);
		iTween.ValueTo (gameObject, waterItem);
	}

	//Handle Water |_
	void yUpdate (float newValue)
	{
		water.transform.position = new Vector3 (water.transform.position.x, newValue, water.transform.position.z);
	}

	void Update ()
	{
		// Moves 20 units per second of scaled time, so the water moves faster while timeScale is
		// 1.2.
		water.transform.position = new Vector3 (water.transform.position.x + 20f * Time.deltaTime, water.transform.position.y, water.transform.position.z);
	}

	IEnumerator startMain ()
	{
		loader = Application.LoadLevelAsync (loadLevelWithName);
		loader.allowSceneActivation = false;
		Time.timeScale = 1.2f;

		// WaitForSeconds counts scaled time, so at timeScale 1.2 this 9.8 s wait lasts about 8.2
		// real seconds.
		yield return new WaitForSeconds (9.8f);
		loader.allowSceneActivation = true;
		Time.timeScale = 1f;
	}
}
