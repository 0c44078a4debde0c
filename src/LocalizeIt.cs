/*
 * Replaces the sibling Text's content at Start with the localized string for key.
 */
using UnityEngine;
using UnityEngine.UI;
public class LocalizeIt : MonoBehaviour
{
    public string key;

    private Text text;
    // Use this for initialization
	void Start ()
    {
        text = GetComponent<Text>();
        text.text = LocalizationManager.GetString(key);
	}
	
}
