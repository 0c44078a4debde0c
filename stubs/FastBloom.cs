// Stand-in for FastBloom (a camera bloom image effect; not available here): holds its settings, draws nothing.
using UnityEngine;

public class FastBloom : MonoBehaviour
{
	public float threshhold = 0.25f;
}
