/*
 * Re-skins a character every frame after animation runs.
 */
using System;
using UnityEngine;

public class ReSkinAnimation : MonoBehaviour {

	public string spriteSheetName;

	void LateUpdate() {
		// Loads the sheet named by spriteSheetName from the Resources folder under Characters/.
		Sprite[] newSprites = Resources.LoadAll <Sprite>("Characters/" + spriteSheetName);
		foreach(SpriteRenderer sr in this.GetComponentsInChildren<SpriteRenderer>()) {
			if(sr.sprite != null) {
				string spriteName = sr.sprite.name;
				Debug.Log(spriteName);
				// Each child sprite is swapped for the same-named sprite from the sheet; sprites
				// with no match stay unchanged.
				Sprite newSprite = Array.Find(newSprites, item => item.name == spriteName);
				if(newSprite != null) {
					sr.sprite = newSprite;
				}
			}
		}
	}

}
