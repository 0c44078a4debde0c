/*
 * Drives the world-select screen. Each time it is enabled, it builds one WorldItemView per world
 * on first use, or rebinds the existing ones, lays them out in worldsTable, and reveals them. Back
 * and world taps hide the panel, wait 0.35 s, then switch which UIManager root is active.
 * worldItems persists across enable cycles, so item objects are created only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIWorldSelectController: MonoBehaviour
{
    public UIScrollView worldsScrollView;
    public GameObject worldsTable;
    public GameObject worldViewPrefab;
    private List<GameObject> worldItems;
	
    public void Awake()
    {
    }

    // Use this for initialization
    public void Start()
    {
        SoundManager.PlayMenuMusic(true);
    }
	
    private void OnEnable()
    {
        // Runs on every activation, so coming back to this screen refreshes the items.
        StartCoroutine(BuildWorldsAsync());
    }
	
    private void Show()
    {
        GameObject.FindObjectOfType<GUIPanel>().Show();
    }

    private void Hide()
    {
        GameObject.FindObjectOfType<GUIPanel>().Hide();
    }
	
    public void BackPressed()
    {
        StartCoroutine(GoToMainMenu());
    }
	
    private IEnumerator GoToMainMenu()
    {
        Hide();

        // Relies on BuildWorldsAsync having filled worldItems; it stays null until that runs once.
        foreach (GameObject go in worldItems)
        {
            go.GetComponent<WorldItemView>().SetupFromPositionTween();
            go.GetComponent<WorldItemView>().Hide();
        }
		
        yield return new WaitForSeconds(0.35f);
        UIManager.GetWorldSelectRoot().gameObject.SetActive(false);
        UIManager.GetMainMenuRoot().gameObject.SetActive(true);
    }

    private IEnumerator BuildWorldsAsync()
    {
        Debug.Log("Buidling worlds son!");
        
        // The first activation creates the items; later activations only rebind and show them.
        if(worldItems == null)
        {
            worldItems = new List<GameObject>();
			
            foreach (World world in WorldsManager.Instance.GetWorlds())
            {
                GameObject go = NGUITools.AddChild(worldsTable, worldViewPrefab);
                
                go.GetComponent<WorldItemView>().SetWorld(world);
                // Each new item is hidden with its tween start set to zero; its end point is only
                // known after the grid reposition below.
                go.GetComponent<WorldItemView>().Hide();
                go.GetComponent<WorldItemView>().SetupFromPositionTween();
                go.name = world.GetWorldName();
                
                worldItems.Add(go);
            }

            // Waits a frame so the new children exist before UIGrid.Reposition places them.
            // SetupToPositionTween then records each placed position as the tween end.
            yield return new WaitForEndOfFrame();

            worldsTable.GetComponent<UIGrid>().Reposition();
		
            foreach (GameObject go in worldItems)
            {
                go.GetComponent<WorldItemView>().SetupToPositionTween();
                go.GetComponent<WorldItemView>().Show();
            }
        }
        else
        {
            foreach (GameObject go in worldItems)
            {
                go.GetComponent<WorldItemView>().Show();
                // Rebinds by list index, so GetWorlds must return the worlds in the same order and
                // with at least as many entries as worldItems.
                go.GetComponent<WorldItemView>().SetWorld(WorldsManager.Instance.GetWorlds()[worldItems.IndexOf(go)]);
            }
        }
		
        yield return new WaitForEndOfFrame();

        // Another frame passes so the reshown items are in place before scrolling and showing the
        // panel.
        worldsScrollView.Scroll(1);
        Show();
    }
	
    public void WorldTapped(World w)
    {
        // Records the chosen world on WorldsManager before the screen switch.
        WorldsManager.Instance.selectedWorld = w;
        StartCoroutine(GoToSelectedWorld());
    }
	
    private IEnumerator GoToSelectedWorld()
    {
        Hide();
		
        yield return new WaitForSeconds(0.35f);//Wait for world icon tween + delay
        UIManager.GetWorldSelectRoot().gameObject.SetActive(false);
        UIManager.GetLevelSelectRoot().gameObject.SetActive(true);
    }
}
