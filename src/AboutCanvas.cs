/*
 * Canvas holding curtain and background references for the inspector, with no logic of its own.
 */
using UnityEngine;

public class AboutCanvas : CanvasController
{
    public RectTransform curtain;
    public UnityEngine.UI.Image background;
}
