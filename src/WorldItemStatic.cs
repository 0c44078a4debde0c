/*
 * Shows one world as a static tile. Once a world is set, the locked label and the name label take
 * turns being visible, and "OFF" is appended to the background sprite name when the world is
 * locked. Taps pass the world to UIWorldSelectControllerStatic.
 */
using UnityEngine;

public class WorldItemStatic : GUIElement
{
    public UISprite worldSprite;
    public UILabel worldNameLabel;
    public UILabel lockedLabel;
    private World world;

    public void Start()
    {
        UpdateUI();
    }
	
    public void SetWorld(World world)
    {
        this.world = world;
        UpdateUI();
    }

    private void UpdateUI()
    {
        // Start also calls this, but nothing changes until SetWorld supplies a world.
        if (world != null)
        {
            bool locked = world.IsLocked();
            lockedLabel.gameObject.SetActive(locked);
            worldNameLabel.gameObject.SetActive(!locked);
            worldSprite.spriteName = world.backgroundSpriteName + (locked ? "OFF" : string.Empty);
            worldNameLabel.text = world.GetWorldName();
            lockedLabel.text = LocalizationManager.GetString("Locked");
        }
    }
	
    public void OnTapped()
    {
        if (world != null)
        {
            // Taps before SetWorld are ignored.
            GameObject.FindObjectOfType<UIWorldSelectControllerStatic>().WorldTapped(world);
        }
    }
}
