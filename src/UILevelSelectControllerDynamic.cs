/*
 * Shows worlds as a horizontally scrolling row of level lists. Start hides the panel and builds
 * world views over several frames, then shows the first world's title, music, page and background.
 * Trigger callbacks from the views arm forward or back navigation, and the end of a drag acts on
 * the armed flag. MoveToCurrentWorld then springs the scroll view onto the new world and hides the
 * other views once the spring stops.
 */
using UnityEngine;
using System.Collections;

public class UILevelSelectControllerDynamic : UILevelSelectController {

	public bool showWorldBackgrounds = false;

	public UISprite worldBackground;
	public GUIElement nextButton;
	public GUIElement prevButton;

	public PageControl pageControl;

	public UIScrollView worldsScrollView;
	public GameObject worldsTable;
	public GameObject worldViewPrefab;

	private WorldViewDynamic currentWorld;
	private WorldViewDynamic nextWorld;
	private WorldViewDynamic prevWorld;

	/// <summary>
	/// Set by the trigger callbacks, then consumed and cleared by HandleDragFinished.
	/// </summary>
	private bool shouldGoBack = false;
	private bool shouldGoForward = false;

	/// <summary>
	/// True while a move started by a drag is running; scrolling is disabled for that move and
	/// re-enabled when the spring settles.
	/// </summary>
	private bool dragNavigation = false;

	public override void Start() {
		base.Start();
		Hide();
		StartCoroutine(BuildWorldsAsync());
		// Drags only navigate through this callback.
		worldsScrollView.onDragFinished = HandleDragFinished;
	}

	private void OnEnable() {
		Show();
	}

	private void Show() {
		FindObjectOfType<GUIPanel>().Show();
	}

	private void Hide() {
		FindObjectOfType<GUIPanel>().Hide();
	}

	public override void BackPressed() {
		StartCoroutine(GoToWorldSelect());
	}



	/// <summary>
	/// Fades the panel and optional background, then waits 0.4 s so the fade can finish before
	/// the world select root takes over.
	/// </summary>
	IEnumerator GoToWorldSelect() {
		Hide();
		if (showWorldBackgrounds) {
			worldBackground.GetComponent<TweenAlpha>().PlayReverse();
		}
		yield return new WaitForSeconds(0.4f);
		UIManager.GetLevelSelectRoot().gameObject.SetActive(false);
		UIManager.GetWorldSelectRoot().gameObject.SetActive(true);
	}

	/// <summary>
	/// Restores the animated background's colour, waits half a second for the panel to fade, then
	/// loads the main menu scene asynchronously.
	/// </summary>
	IEnumerator GoToMainMenu() {
		Hide();
		AnimatedBackground ab = FindObjectOfType<AnimatedBackground>();
		if (ab != null) {
			ab.SetOriginalColor();
		}
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevelAsync("GUI_MainMenuAnimated");
	}





	/// <summary>
	/// The page index is the world's position in WorldsManager's list, so the third world gives
	/// page 2.
	/// </summary>
	private void UpdateUIWithCurrentWorld() {
		var world = currentWorld.GetWorld();
		SetTitle(world.GetWorldName());
		SoundManager.PlayWorldMusic(world);
		pageControl.Show();
		pageControl.SetCurrentPage(WorldsManager.Instance.GetWorlds().IndexOf(world));
	}

	/// <summary>
	/// Forward wins when both flags are set, and only the flag acted on is cleared.
	/// </summary>
	private void HandleDragFinished() {
		if (shouldGoForward) {
			shouldGoForward = false;
			dragNavigation = true;
			MoveToNextWorld();
		}
		else if (shouldGoBack) {
			shouldGoBack = false;
			dragNavigation = true;
			MoveToPrevWorld();
		}
	}

	/// <summary>
	/// Does nothing when there is no next world, so no spring starts without a target.
	/// </summary>
	public void MoveToNextWorld() {
		if (SetNextWorld()) {
			StartCoroutine(MoveToCurrentWorld());
		}
	}
	public void MoveToPrevWorld() {
		if (SetPrevWorld()) {
			StartCoroutine(MoveToCurrentWorld());
		}
	}

	/// <summary>
	/// Without includeInactive only active views are visited, and each of them except currentWorld
	/// is deactivated.
	/// </summary>
	private void DisableAllButCurrentWorld() {
		WorldViewDynamic[] childWorldViews = GetComponentsInChildren<WorldViewDynamic>();
		foreach (WorldViewDynamic worldView in childWorldViews) {
			worldView.gameObject.SetActive(worldView == currentWorld);
		}
	}

	private void DisableAllScrolling() {
		// Passing true reaches scrollers on inactive world views too.
		UIDragScrollView[] dragScrollers = GetComponentsInChildren<UIDragScrollView>(true);
		foreach (UIDragScrollView dragScroller in dragScrollers) {
			dragScroller.enabled = false;
		}
	}
	private void EnableAllScrolling() {
		UIDragScrollView[] dragScrollers = GetComponentsInChildren<UIDragScrollView>(true);
		foreach (UIDragScrollView dragScroller in dragScrollers) {
			dragScroller.enabled = true;
		}
	}

	private void UpdateAnimatedBackgroundWithCurrentWorld() {
		AnimatedBackground ab = FindObjectOfType<AnimatedBackground>();
		if (ab != null) {
			// The tint comes from the first level, so the world needs at least one level.
			ab.SetRendererColor(ColorUtil.AchievementTintColor(currentWorld.GetWorld().levels[0]));
		}
	}

	/// <summary>
	/// Reactivates the target view so its transform can be read, and hides both arrows until a
	/// trigger shows them again.
	/// </summary>
	IEnumerator MoveToCurrentWorld() {
		if (dragNavigation) {
			DisableAllScrolling();
		}
		nextButton.Hide();
		prevButton.Hide();
		currentWorld.gameObject.SetActive(true);
		// Target x is the negated x of the world's position in the scroll view's local space. With
		// unit scale, a world at local x 800 gives -800 and lands at x 0 of the scroll view's
		// parent.
		float newPosX = -worldsScrollView.transform.worldToLocalMatrix.MultiplyPoint3x4(currentWorld.transform.position).x;
		Vector3 newPos = new Vector3(newPosX, worldsScrollView.transform.localPosition.y, worldsScrollView.transform.localPosition.z);
		yield return new WaitForEndOfFrame();
		// Any running spring is destroyed, with a frame on each side, before SpringPanel.Begin
		// starts a new one toward newPos.
		SpringPanel currentSpring = worldsScrollView.GetComponent<SpringPanel>();
		if (currentSpring) {
			DestroyImmediate(currentSpring);
		}
		yield return new WaitForEndOfFrame();
		UpdateAnimatedBackgroundWithCurrentWorld();
		var sp = SpringPanel.Begin(worldsScrollView.gameObject, newPos, 15.0f);
		// When the spring settles, neighbours shown for the move are hidden again, and scrolling
		// returns only for drag moves.
		sp.onFinished = () => {
			DisableAllButCurrentWorld();
			if (dragNavigation) {
				EnableAllScrolling();
				dragNavigation = false;
			}
		};
		UpdateUIWithCurrentWorld();
		SoundManager.PlayWorldMusic(currentWorld.GetWorld());
	}

	public void WorldCollided(WorldViewDynamic worldView) {
	}

	public void NextWorldTrigger(WorldViewDynamic worldView, bool triggerEnter) {
		// A view leaving its trigger (triggerEnter false) while it is the current world arms
		// forward navigation; any other event disarms it.
		shouldGoForward = !triggerEnter && worldView == currentWorld;

		// The next arrow appears only when navigation is armed and a later world exists.
		if (shouldGoForward && !currentWorld.GetWorld().IsLast()) {
			nextButton.Show();
		}
		else {
			nextButton.Hide();
		}
	}

	public void PrevWorldTrigger(WorldViewDynamic worldView, bool triggerEnter) {
		shouldGoBack = !triggerEnter && worldView == currentWorld;
		// World number 1 is treated as having no previous world.
		if (shouldGoBack && currentWorld.GetWorld().worldNumber != 1) {
			prevButton.Show();
		}
		else {
			prevButton.Hide();
		}
	}
		

	/// <summary>
	/// Picks the view after currentWorld in the table's child order, inactive views included. With
	/// views A, B, C and B current, C becomes current and B becomes prevWorld. Returns false when
	/// the current view is last or nothing follows it.
	/// </summary>
	private bool SetNextWorld() {
		if (currentWorld.GetWorld().IsLast()) {
			return false;
		}
		bool previousWasCurrent = false;
		WorldViewDynamic[] childWorldViews = worldsTable.GetComponentsInChildren<WorldViewDynamic>(true);
		foreach (WorldViewDynamic childWorldView in childWorldViews) {
			if (previousWasCurrent) {
				prevWorld = currentWorld;
				currentWorld = childWorldView;
				return true;
			}
			previousWasCurrent = childWorldView == currentWorld;
		}
		return false;
	}

	/// <summary>
	/// Mirror of SetNextWorld: with A, B, C and B current, A becomes current and B becomes
	/// nextWorld. If the current view is the first child, previous stays null and false is
	/// returned.
	/// </summary>
	private bool SetPrevWorld() {
		if (currentWorld.GetWorld().IsFirst()) {
			return false;
		}
		WorldViewDynamic previous = null;
		WorldViewDynamic[] childWorldViews = worldsTable.GetComponentsInChildren<WorldViewDynamic>(true);
		foreach (WorldViewDynamic childWorldView in childWorldViews) {
			if (currentWorld == childWorldView) {
				if (previous != null) {
					nextWorld = currentWorld;
					currentWorld = previous;
				}
				break;
			}
			previous = childWorldView;
		}
		return previous != null;
	}

	/// <summary>
	/// Synchronous form of the build, always creating one view per world and making the first one
	/// current.
	/// </summary>
	private void BuildWorlds() {
		foreach (World world in WorldsManager.Instance.GetWorlds()) {
			GameObject worldGO = NGUITools.AddChild(worldsTable, worldViewPrefab);
			worldGO.name = world.GetWorldName();
			worldGO.GetComponent<WorldViewDynamic>().SetWorld(world);
			if (currentWorld == null) {
				currentWorld = worldGO.GetComponent<WorldViewDynamic>();
			}
		}

		worldsTable.GetComponent<UITable>().Reposition();
		pageControl.SetNumberOfPages(WorldsManager.Instance.GetWorlds().Count);
		pageControl.SetCurrentPage(0);

		DisableAllButCurrentWorld();
	}

	IEnumerator BuildWorldsAsync() {
		// With a selected world, only its view is built and the page control is deactivated.
		// Otherwise one view is added per world and the first becomes current.
		if (WorldsManager.Instance.selectedWorld != null) {
			GameObject worldGO = NGUITools.AddChild(worldsTable, worldViewPrefab);
			worldGO.name = WorldsManager.Instance.selectedWorld.GetWorldName();
			worldGO.GetComponent<WorldViewDynamic>().SetWorld(WorldsManager.Instance.selectedWorld);
			currentWorld = worldGO.GetComponent<WorldViewDynamic>();
			pageControl.gameObject.SetActive(false);
		}
		else {
			foreach (World world in WorldsManager.Instance.GetWorlds()) {
				GameObject worldGO = NGUITools.AddChild(worldsTable, worldViewPrefab);
				worldGO.name = world.GetWorldName();
				worldGO.GetComponent<WorldViewDynamic>().SetWorld(world);
				if (currentWorld == null) {
					currentWorld = worldGO.GetComponent<WorldViewDynamic>();
				}
			}
		}

		// One frame passes before the table is repositioned, another before page setup and hiding
		// the other views, and a third before the panel is shown.
		yield return new WaitForEndOfFrame();
		worldsTable.GetComponent<UITable>().Reposition();

		yield return new WaitForEndOfFrame();
		// The page count covers all worlds even when only the selected one was built.
		pageControl.SetNumberOfPages(WorldsManager.Instance.GetWorlds().Count);
		pageControl.SetCurrentPage(0);
		DisableAllButCurrentWorld();

		yield return new WaitForEndOfFrame();
		Show();
		UpdateUIWithCurrentWorld();
		// Either the world's own background sprite fades in, or the animated background is tinted
		// from the world's first level.
		if (showWorldBackgrounds) {
			worldBackground.spriteName = currentWorld.GetWorld().backgroundSpriteName;
			worldBackground.gameObject.SetActive(true);
			worldBackground.GetComponent<TweenAlpha>().PlayForward();
		}
		else {
			UpdateAnimatedBackgroundWithCurrentWorld();
		}
	}

}
