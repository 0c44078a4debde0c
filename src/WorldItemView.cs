/*
 * Shows one world in the world-select list, with locked and unlocked name labels and an "OFF"
 * sprite variant. It lets the controller set the start and end of its position tween for the intro
 * and exit. On tap, it pulses its scale and reports its world to UIWorldSelectController.
 */
using UnityEngine;

public class WorldItemView : GUIElement
{
    public UISprite worldSprite;
    public UILabel worldNameLocked;
    public UILabel worldNameUnlocked;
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
        if (world != null)
        {
            // World 1 never shows as locked, whatever IsLocked returns. For example, a locked
            // world 2 with sprite base "X" gets sprite "XOFF".
            bool locked = world.IsLocked() && world.worldNumber != 1;
            lockedLabel.gameObject.SetActive(locked);
            worldNameLocked.gameObject.SetActive(locked);
            worldNameUnlocked.gameObject.SetActive(!locked);
            worldSprite.spriteName = world.backgroundSpriteName + (locked ? "OFF" : string.Empty);
            worldNameLocked.text = world.GetWorldName();
            worldNameUnlocked.text = world.GetWorldName();
            lockedLabel.text = LocalizationManager.GetString("Locked");
        }
    }
	
    public void SetupFromPositionTween()
    {
        TweenPosition tpos = GetTweenPosition();
        // Sets the tween origin to zero in local space.
        tpos.from = Vector3.zero;
    }

    public void SetupToPositionTween()
    {
        TweenPosition tpos = GetTweenPosition();
        // Captures the current, laid-out position as the tween end, so it must be called after
        // UIGrid.Reposition.
        tpos.SetEndToCurrentValue();
    }
	
    public void OnTapped()
    {
        TweenScale ts = TweenScale.Begin(gameObject, 0.175f, new Vector3(1.05f, 1.05f, 1.05f));
        ts.method = UITweener.Method.EaseInOut;
        ts.style = UITweener.Style.Once;
        // The pulse scales to 1.05 in 0.175 s. The one-shot delegate (last argument true) then
        // plays the tween in reverse, back to the original scale.
        EventDelegate.Add(ts.onFinished, ts.PlayReverse, true);
		
        if (world != null)
        {
            GameObject.FindObjectOfType<UIWorldSelectController>().WorldTapped(world);
        }
    }
}
