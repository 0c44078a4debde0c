/*
 * Two trigger volumes report when an object with a WorldViewDynamic enters or leaves them.
 * NextWorldCollider calls NextWorldTrigger and PrevWorldCollider calls PrevWorldTrigger on the
 * scene's UILevelSelectControllerDynamic, passing true on enter and false on exit; other colliders
 * are ignored.
 */
using UnityEngine;

public class NextWorldCollider : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        WorldViewDynamic wv = other.gameObject.GetComponent<WorldViewDynamic>();
        if (wv != null)
            FindObjectOfType<UILevelSelectControllerDynamic>().NextWorldTrigger(wv, true);
    }

    void OnTriggerExit(Collider other)
    {
        WorldViewDynamic wv = other.gameObject.GetComponent<WorldViewDynamic>();
        if (wv != null)
            FindObjectOfType<UILevelSelectControllerDynamic>().NextWorldTrigger(wv, false);
    }

}

public class PrevWorldCollider : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        WorldViewDynamic wv = other.gameObject.GetComponent<WorldViewDynamic>();
        if (wv != null)
            FindObjectOfType<UILevelSelectControllerDynamic>().PrevWorldTrigger(wv, true);
    }

    void OnTriggerExit(Collider other)
    {
        WorldViewDynamic wv = other.gameObject.GetComponent<WorldViewDynamic>();
        if (wv != null)
            FindObjectOfType<UILevelSelectControllerDynamic>().PrevWorldTrigger(wv, false);
    }
}
