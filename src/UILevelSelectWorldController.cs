/*
 * Shows the level-select screen for one world at a time. Enabling the object starts
 * BuildWorldsAsync, which picks the selected world (world 1 if none is set), adds one world view
 * from the prefab under the table, sets the title and background from it, and slides the worlds
 * container in. Disabling destroys that view and resets the scroll view and table, so every enable
 * builds afresh. Back hides this screen, shows the world-select root marked as returning, and
 * switches off the level-select root 0.3 s later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/* story so far...
 *  1) start on level select
 *  2) get touch (mouse up)
 *  3) select a level
 *  4) transition from level select to game scene
 *  5) info is saved through menu so that what level is selected gets passed to game scene
 * 
 * */

public class UILevelSelectWorldController : UILevelSelectController
{
    public UISprite worldBackground;
    public GameObject worldsContainer;
    public UIScrollView worldsScrollView;
    public GameObject worldsTable;
    public GameObject worldViewPrefab;
    public GameObject backButton;
    /// <summary>
    /// Null until BuildWorldsAsync has added the view, so UpdateUIWithCurrentWorld must run only
    /// after that point.
    /// </summary>
    private WorldViewDynamic currentWorld;

    #region MonoBehaviour Methods

    void Awake()
    {
    }

    public override void Start ()
    {
        base.Start();
    }

    private void OnDisable()
    {
        // currentWorld is set only after BuildWorldsAsync has created the view.
        if (currentWorld != null) Destroy(currentWorld.gameObject);
        worldsScrollView.ResetPosition();
        worldsTable.GetComponent<UITable>().Reposition();

    }

    private void OnEnable()
    {
        StartCoroutine(BuildWorldsAsync());
        // The world-select controller's animation to level select runs alongside the build.
        StartCoroutine(UIManager.GetWorldSelectRoot().GetComponent<UIWorldSelectControllerStatic>().AnimateToLevelSelect());
    }
    #endregion

    private void Show() {
        FindObjectOfType<GUIPanel>().Show();

        worldsContainer.GetComponent<TweenPosition>().PlayForward();

    }

    public void Hide() {

        FindObjectOfType<GUIPanel>().Hide();
        worldsContainer.GetComponent<TweenPosition>().PlayReverse();

    }

    #region EventHandlers

    public override void BackPressed()
    {
        StartCoroutine(GoToWorldSelect());
    }

    private IEnumerator GoToWorldSelect()
    {
        Hide();
        UIManager.GetWorldSelectRoot().GetComponent<UIWorldSelectControllerStatic>().returningFromLevelSelect = true;
        UIManager.GetWorldSelectRoot().gameObject.SetActive(true);
        UIManager.GetWorldSelectRoot().GetComponent<UIWorldSelectControllerStatic>().Show();
        // Gives the hide tweens started above 0.3 s to run before the level-select root is
        // switched off.
        yield return new WaitForSeconds(0.3f);
        UIManager.GetLevelSelectRoot().gameObject.SetActive(false);
    }

    #endregion

    #region Private Methods

    private void UpdateUIWithCurrentWorld()
    {
        World currentWorld = this.currentWorld.GetWorld();
        // The title colour comes from selectedWorld, which is the same world BuildWorldsAsync gave
        // the current view.
        titleLabel.color = ColorUtil.MainTintColor(WorldsManager.Instance.selectedWorld.worldNumber);
        SetTitle(currentWorld.GetWorldName());
    }

    private IEnumerator BuildWorldsAsync()
    {

        //super hack to fix bug where the worlds are not positioned correctly but still says its out of it
        worldsScrollView.ResetPosition();
        yield return new WaitForFixedUpdate();
        // The table is repositioned a physics step after the scroll reset, and building waits for
        // the end of the frame.
        worldsTable.GetComponent<UITable>().Reposition();
        yield return new WaitForEndOfFrame();

        if (WorldsManager.Instance.selectedWorld == null)
        {
            // If no world has been chosen yet, world 1 is used.
            WorldsManager.Instance.selectedWorld = WorldsManager.Instance.GetWorld(1);
        }

        GameObject worldGO;

        worldGO = NGUITools.AddChild(worldsTable, worldViewPrefab);
        worldGO.name = WorldsManager.Instance.selectedWorld.GetWorldName();
        // Relies on the new view being the only WorldViewDynamic in the scene; OnDisable destroys
        // the earlier one.
        FindObjectOfType<WorldViewDynamic>().SetWorld(WorldsManager.Instance.selectedWorld);

        currentWorld = FindObjectOfType<WorldViewDynamic>();

        yield return new WaitForEndOfFrame();

        // Waits a frame after adding the child so the table lays out the new view before the title
        // and background are set.
        worldsTable.GetComponent<UITable>().Reposition();
        yield return new WaitForEndOfFrame();

        UpdateUIWithCurrentWorld();
        // The background sprite name is the world's backgroundSpriteName followed by "_BG".
        worldBackground.spriteName = this.currentWorld.GetWorld().backgroundSpriteName + "_BG";

        worldBackground.gameObject.SetActive(true);
        worldBackground.GetComponent<TweenAlpha>().PlayForward();

        yield return new WaitForEndOfFrame();

        // Slides the worlds container in only after the background has started fading in.
        Show();
        yield return new WaitForEndOfFrame();

    }


    #endregion

}
