/*
 * Recycles EndlessComponent chunks. Each physics step marks as free every chunk whose right edge,
 * plus 500, lies behind lastNinja. While more than two are free, it moves random free chunks ahead
 * of lastComponent with a gap of 100 to 200 and a height of 90 to 190. repositions counts
 * placements and raises chunk difficulty.
 */
using UnityEngine;

public class EndlessController : MonoBehaviour {
	public static int repositions = 0;

	public EndlessComponent[] endlessComponents;
	public EndlessComponent lastComponent;
	public NinjaTwin lastNinja;

	void Start () {
		endlessComponents = FindObjectsOfType(typeof(EndlessComponent)) as EndlessComponent[];
		// The count is static, so it is reset each time a scene starts.
		repositions = 0;
	}

	void FixedUpdate () {
		int freeCount = 0;
		for (int i=0; i<endlessComponents.Length; i++) {
			if (endlessComponents[i].free) {
				freeCount++;
			} else {
				if (endlessComponents[i].transform.position.x + endlessComponents[i].width + 500 < lastNinja.transform.position.x) {
					endlessComponents[i].free = true;
					freeCount++;
				}
			}
		}
		// Keeps two free chunks in reserve. The random index may hit non-free chunks, and the loop
		// simply retries until it finds a free one.
		while (freeCount > 2) {
			int index = UnityEngine.Random.Range(0, endlessComponents.Length);
			if (endlessComponents[index].free) {
				freeCount--;
				endlessComponents[index].transform.position = new Vector3(lastComponent.transform.position.x + lastComponent.width + UnityEngine.Random.Range(100f, 200f), UnityEngine.Random.Range(90f, 190f), lastComponent.transform.position.z);
				endlessComponents[index].reposition();
				repositions++;

				// The next placement goes after this chunk's right edge.
				lastComponent = endlessComponents[index];
			}
		}
	}
}
