/*
 * Fades every Image and Text on this object, and by default on its children, between their colours
 * at Start and a single hideColor. Each frame it follows the parent CanvasController's show flag
 * and transitions. Initial colours are kept in arrays parallel to the component arrays, so index i
 * in each pair refers to the same component. Components added after Start are not tweened.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorTweener : NewUITweener {
	/// <summary>
	/// When false, only components on this object itself are gathered.
	/// </summary>
	public bool includeChildren = true;

	private Color[] imagesInitColors;
	private Color[] textsInitColors;

	public Color hideColor;

	Image[] images;
	Text[] texts;

	// Use this for initialization
	void Start () {
		if(includeChildren) {
			images = GetComponentsInChildren<Image>();
			texts = GetComponentsInChildren<Text>();
		} else {
			images = GetComponents<Image>();
			texts = GetComponents<Text>();
		}

		imagesInitColors = new Color[images.Length];
		for(int i=0; i<images.Length; i++) {
			imagesInitColors[i] = new Color(images[i].color.r,images[i].color.g,images[i].color.b, images[i].color.a);
		}

		textsInitColors = new Color[texts.Length];
		for(int i=0; i<texts.Length; i++) {
			textsInitColors[i] = new Color(texts[i].color.r,texts[i].color.g,texts[i].color.b, texts[i].color.a);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(cc.show) {
			// All four channels lerp separately; for example, a hideColor alpha of 0 and an
			// initial alpha of 1 at t 0.25 give alpha 0.25.
			float t = showT();
			for(int i=0; i<images.Length; i++) {
				if(cc.showTransition) {
					images[i].color = new Color(LerpUnclamped(hideColor.r, imagesInitColors[i].r, t), LerpUnclamped(hideColor.g, imagesInitColors[i].g, t), LerpUnclamped (hideColor.b, imagesInitColors[i].b, t), LerpUnclamped(hideColor.a, imagesInitColors[i].a, t));
				} else {
					images[i].color = imagesInitColors[i];
				}
			}
			for(int i=0; i<texts.Length; i++) {
				if(cc.showTransition) {
					texts[i].color = new Color(LerpUnclamped(hideColor.r, textsInitColors[i].r, t), LerpUnclamped(hideColor.g, textsInitColors[i].g, t), LerpUnclamped (hideColor.b, textsInitColors[i].b, t), LerpUnclamped(hideColor.a, textsInitColors[i].a, t));
				} else {
					texts[i].color = textsInitColors[i];
				}
			}
		} else {
			float t = hideT();
			for(int i=0; i<images.Length; i++) {
				if(cc.hideTransition) {
					images[i].color = new Color(LerpUnclamped(imagesInitColors[i].r, hideColor.r, t), LerpUnclamped(imagesInitColors[i].g, hideColor.g, t), LerpUnclamped (imagesInitColors[i].b, hideColor.b, t), LerpUnclamped(imagesInitColors[i].a, hideColor.a, t));
				} else {
					// Without a hide transition every component snaps to hideColor and loses its
					// own hue until it is shown again.
					images[i].color = hideColor;
				}
			}
			for(int i=0; i<texts.Length; i++) {
				if(cc.hideTransition) {
					texts[i].color = new Color(LerpUnclamped(textsInitColors[i].r, hideColor.r, t), LerpUnclamped(textsInitColors[i].g, hideColor.g, t), LerpUnclamped (textsInitColors[i].b, hideColor.b, t), LerpUnclamped(textsInitColors[i].a, hideColor.a, t));
				} else {
					texts[i].color = hideColor;
				}
			}
		}
	}
}
