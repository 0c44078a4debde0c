// The scenes of the game, as the start program lays them out. Unity scenes are data the first commit
// doesn't hold; each builder adds the objects and inspector values the scripts expect. One file an area.
using UnityEngine;

public static partial class Scenes
{
	static bool registered;

	public static void RegisterAll()
	{
		if (registered) return;
		registered = true;
		RegisterBoot();
		RegisterMenu();
		RegisterLevels();
		RegisterOldMenus();
		RegisterOldGame();
	}

	static partial void RegisterBoot();
	static partial void RegisterMenu();
	static partial void RegisterLevels();
	static partial void RegisterOldMenus();
	static partial void RegisterOldGame();

	/// <summary>A new object with a component of type T, under parent when one is given.</summary>
	public static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}
}
