/*
 * Drives a two-phase circle transition on UI Images: init starts a fill in which the circle
 * shrinks from maxScale to minScale while its color fades from minColor to maxColor, then hides
 * the circle, shows the black image and raises onCircleFilled; exit runs the reverse growth and
 * raises onCircleEmptied. Both entry points reset the shared elapsedTime and set the
 * filled/filling pair that Update uses to pick a phase, so each call restarts the animation from
 * its first frame.
 */
using UnityEngine;

using UnityEngine.UI;

public class CircleFiller : MonoBehaviour
{
    private bool filled = false;
    private float elapsedTime;
    public float fillTime = 0.5f;
    public float minScale = 1.1f;
    public float maxScale = 10;
    public Color minColor;
    public Color maxColor;
    public Image circle;
    public Image black;

    bool filling = true;
    public delegate void OnCircleFilled();
    public delegate void OnCircleEmptied();
    public OnCircleFilled onCircleFilled;
    public OnCircleFilled onCircleEmptied;
    // Use this for initialization
    void Start()
    {
        circle.rectTransform.localScale = Vector3.zero;
        circle.enabled = false;
        black.enabled = false;
        // Tinting black with maxColor makes it match the circle's final fill color at the moment
        // the two are swapped.
        black.color = maxColor;
    }

    public void init(Vector3 pos)
    {
        elapsedTime = 0;
        circle.rectTransform.position = pos;
        circle.enabled = true;
        black.enabled = false;
        filled = false;
        filling = true;
    }

    public void exit(Vector3 pos)
    {
        elapsedTime = 0;
        circle.rectTransform.localPosition = pos;
        black.enabled = false;
        circle.enabled = true;
        filled = true;
        filling = false;
    }

    public void settigang(Object o)
    {
        // The argument must be a GameObject; the explicit cast throws for any other object type.
        GameObject go = (GameObject)o;
        init(go.transform.position);
    }
	
    // Update is called once per frame
    void Update()
    {
        elapsedTime += Time.deltaTime;
        if (circle.enabled && filled == false && filling)
        {
            // Lerp clamps its fraction to 1, so the last frame lands exactly on minScale; with the
            // defaults, at 0.25 s of 0.5 s the scale is halfway, 5.55.
            circle.rectTransform.localScale = Vector3.Lerp(new Vector3(maxScale, maxScale, maxScale),
                new Vector3(minScale, minScale, minScale), elapsedTime / fillTime);

            circle.color = Color.Lerp(minColor, maxColor, elapsedTime / fillTime);

            if (elapsedTime >= fillTime)
            {
                filled = true;
                black.enabled = true;
                // Disabling the circle makes both branches false, so Update idles until init or
                // exit is called again.
                circle.enabled = false;
                if (onCircleFilled != null)
                    onCircleFilled();
            }
        }
        else if (circle.enabled && filled && filling == false)
        {
            circle.rectTransform.localScale = Vector3.Lerp(new Vector3(minScale, minScale, minScale),
                new Vector3(maxScale, maxScale, maxScale), elapsedTime / fillTime);
            circle.color = Color.Lerp(maxColor, minColor, elapsedTime / fillTime);
            if (elapsedTime >= fillTime)
            {
                filled = false;
                circle.enabled = false;
                if (onCircleEmptied != null)
                    onCircleEmptied();
            }
        }

    }
}
