using UnityEngine;

/// <summary>
/// A menu background whose sprites can be tinted (to the current world) and set back to the
/// colours they had when the scene started.
/// </summary>
public class AnimatedBackground : MonoBehaviour {
	SpriteRenderer[] renderers;
	Color[] originalColors;

	void Awake() {
		renderers = GetComponentsInChildren<SpriteRenderer>();
		originalColors = new Color[renderers.Length];
		for(int i = 0; i < renderers.Length; i++) {
			originalColors[i] = renderers[i].color;
		}
	}

	public void SetOriginalColor() {
		for(int i = 0; i < renderers.Length; i++) {
			renderers[i].color = originalColors[i];
		}
	}

	public void SetRendererColor(Color color) {
		for(int i = 0; i < renderers.Length; i++) {
			renderers[i].color = color;
		}
	}
}
