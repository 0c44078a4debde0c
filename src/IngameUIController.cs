using UnityEngine;

/// <summary>
/// Holds references to the in-game canvases and has no behaviour of its own.
/// </summary>
public class IngameUIController : MonoBehaviour
{

    public Canvas scores;
    public Canvas gameMenu;
    public Canvas achievements;
    public Canvas countDown;

    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {

    }
}
