/*
 * Builds a world's level items at runtime. SetWorld stores the world and starts a coroutine that
 * adds one item per level to the grid and widens the view's widget to fit them. One frame later
 * the coroutine repositions the grid and slides the items up one after another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldViewDynamic : WorldView {

	private const float worldPadding = 100.0f;

	public GameObject scrollView;
	public GameObject listGridRoot;
	public GameObject levelItemPrefab;

	private World world;

	private List<GameObject> levelItems;
	
	public void SetWorld(World w) {
		this.world = w;
		// levelItems exists only after this call, so SetWorld must run before Start iterates it.
		this.levelItems = new List<GameObject>();
		StartCoroutine(BuildFlagsAsync());
	}
		
	// Use this for initialization
	void Start () {
		listGridRoot.GetComponent<UIGrid>().Reposition();
		foreach (GameObject item in levelItems) {
			TweenPosition tp = item.GetComponent<TweenPosition>();
		}
	}

	public void ShowLevelItems() {
		float delay = 0.0f;
		foreach (GameObject item in levelItems) {
			// Each item starts at y -1000 and tweens to y 0, each 0.1 s after the previous, so the
			// third item waits 0.2 s.
			item.transform.localPosition = new Vector3(item.transform.localPosition.x, -1000.0f, item.transform.localPosition.z);
			TweenPosition tp = item.GetComponent<TweenPosition>();
			tp.from = item.transform.localPosition;
			tp.to = new Vector3(item.transform.localPosition.x, 0, item.transform.localPosition.z);
			tp.delay = delay;
			tp.PlayForward();
			delay += 0.1f;
		}
	}

	public void HideLevelItems() {
	}
		
	private void LoadLevelItems() {
		for (int i = 0; i < world.levels.Count; i++) {
			Level level = world.levels[i];
			GameObject levelItemGO = NGUITools.AddChild(listGridRoot, levelItemPrefab);
			// For example, world 2 level 3 is named "World2Level3".
			levelItemGO.name = "World" + world.worldNumber + "Level" + level.levelNumber;
			LevelFlag levelFlag = levelItemGO.GetComponentInChildren<LevelFlag>();
			// An item carries either a LevelFlag or a LevelSword, and either one receives the
			// level.
			if (levelFlag != null) {
				levelItemGO.GetComponentInChildren<LevelFlag>().SetLevel(level);
			}
			else {
				LevelSword sword = levelItemGO.GetComponentInChildren<LevelSword>();
				sword.SetLevel(level);
			}
			this.levelItems.Add(levelItemGO);
		}
		// Width is one grid cell per level plus worldPadding, so 5 levels at cell width 200 give
		// 1100.
		float totalWidth = listGridRoot.GetComponent<UIGrid>().cellWidth * world.levels.Count + worldPadding;
		UIWidget widget = GetComponent<UIWidget>();
		widget.SetRect(9999, 9999, totalWidth, widget.localSize.y); 
	}

	/// <summary>
	/// Returns the assigned world instead of looking it up by worldNumber.
	/// </summary>
	public override World GetWorld() {
		return this.world;
	}

	IEnumerator BuildFlagsAsync() {
		LoadLevelItems();
		yield return new WaitForEndOfFrame();
		listGridRoot.GetComponent<UIGrid>().Reposition();
		ShowLevelItems();
	}

}
