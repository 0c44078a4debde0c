/*
 * When shown, disables the purchase button of any world whose level 8 is locked. Nothing here
 * re-enables these buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCanvas : CanvasController {
    public Button ads;
    public Button world1;
    public Button world2;

    protected override void onShowingCanvas() {
        Level lastLevelInW1 = WorldsManager.Instance.GetLevelInWorld(1, 8);
        if(lastLevelInW1.locked) world1.enabled = false;
        Level lastLevelInW2 = WorldsManager.Instance.GetLevelInWorld(2, 8);
        if(lastLevelInW2.locked) world2.enabled = false;
    }
}
