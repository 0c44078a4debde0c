/*
 * Holds the UI colour palette: fixed light and dark greys for text, and a tint per world chosen by
 * world number, with level overloads that read the level's world.
 */
using UnityEngine;

public class ColorUtil 
{
	public static Color LightTextColor()
	{
		return new Color(0xdd/255.0f, 0xdd/255.0f, 0xdd/255.0f); 
	}

	public static Color DarkTextColor()
	{
		return new Color(0x88/255.0f, 0x88/255.0f, 0x88/255.0f); 	
	}

	/// <summary>
	/// Worlds 1 to 4 each get their own tint, and any other number, including 0 or negatives, falls
	/// back to plain white.
	/// </summary>
	public static Color MainTintColor(int worldNumber)
	{
		switch(worldNumber)
		{
			case 1:
				return new Color(0xf6/255.0f, 0x6e/255.0f, 0x91/255.0f); // Crimson pink
			case 2:
				return new Color(0x52/255.0f, 0xe3/255.0f, 0x83/255.0f); // Pale green
			case 3:
				return new Color(0xbc/255.0f, 0xbc/255.0f, 0xe9/255.0f); // Mauve
			case 4:
				return new Color(0xae/255.0f, 0xdc/255.0f, 0xda/255.0f); // Light Aqua
			default:
				return new Color(1.0f, 1.0f, 1.0f);
		}
	}

	public static Color MainTintColor(Level level)
	{
		return MainTintColor(level.worldNumber);
	}

	/// <summary>
	/// The achievement tint is the same as the tint of the level's world.
	/// </summary>
	public static Color AchievementTintColor(Level level)
	{
		return MainTintColor(level);
	}
}
