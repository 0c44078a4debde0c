/*
 * Adds nothing to GUIElement; panels reuse its show and hide tweens.
 */
using UnityEngine;

public class GUIPanel : GUIElement
{

}
