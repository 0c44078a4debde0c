/*
 * A page indicator dot that swaps its sprite between an active and an inactive image.
 */
using UnityEngine;

public class PageDot : MonoBehaviour
{
	public int pageNumber;

	public void SetActive(bool active)
	{
		UISprite sprite = GetComponent<UISprite>();
		if(active)
			sprite.spriteName = "DotActive@2x";
		else
			sprite.spriteName = "DotInactive@2x";
	}
}
