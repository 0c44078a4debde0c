/*
 * A reusable chunk of an endless level whose optional children are shown or hidden at random each
 * time it is placed. Start records each child's local y, then togglings draws a number and either
 * moves each child back to that y or drops it to y -1000. EndlessController calls reposition after
 * moving the chunk, which rerolls the children and clears free.
 */
using UnityEngine;

public class EndlessComponent : MonoBehaviour {
	public float width;
	/// <summary>
	/// Set by EndlessController once the chunk is left behind; a free chunk may be moved ahead.
	/// </summary>
	public bool free = false;

	public Transform toggle1;
	private float toggle1Y;
	public Transform toggle2;
	private float toggle2Y;
	public Transform toggle3;
	private float toggle3Y;
	public Transform toggle4;
	private float toggle4Y;
	public Transform ghost;
	private float ghostY;
	public Transform tnt;
	private float tntY;
	
	void Start () {
		if (toggle1 != null) {
			toggle1Y = toggle1.localPosition.y;
		}
		if (toggle2 != null) {
			toggle2Y = toggle2.localPosition.y;
		}
		if (toggle3 != null) {
			toggle3Y = toggle3.localPosition.y;
		}
		if (toggle4 != null) {
			toggle4Y = toggle4.localPosition.y;
		}
		if (ghost != null) {
			ghostY = ghost.localPosition.y;
		}
		if (tnt != null) {
			tntY = tnt.localPosition.y;
		}

		togglings();
	}

	public void reposition() {
		togglings();
		free = false;
	}

	private void togglings() {
		// The upper bound is exclusive, so the draw is 0 to 4+repositions. With repositions 0,
		// toggle4 (which needs 5) can never show. Each placement raises the bound, making high
		// draws and shown children more likely.
		int toggler = UnityEngine.Random.Range(0, 5+EndlessController.repositions);
		if (toggle1 != null) {
			if (toggler > 1) {
				toggle1.localPosition = new Vector3(toggle1.localPosition.x, toggle1Y, toggle1.localPosition.z);
			} else {
				toggle1.localPosition = new Vector3(toggle1.localPosition.x, -1000, toggle1.localPosition.z);
			}
		}
		if (toggle2 != null) {
			if (toggler > 2) {
				toggle2.localPosition = new Vector3(toggle2.localPosition.x, toggle2Y, toggle2.localPosition.z);
			} else {
				toggle2.localPosition = new Vector3(toggle2.localPosition.x, -1000, toggle2.localPosition.z);
			}
		}
		if (toggle3 != null) {
			if (toggler > 3) {
				toggle3.localPosition = new Vector3(toggle3.localPosition.x, toggle3Y, toggle3.localPosition.z);
			} else {
				toggle3.localPosition = new Vector3(toggle3.localPosition.x, -1000, toggle3.localPosition.z);
			}
		}
		if (toggle4 != null) {
			if (toggler > 4) {
				toggle4.localPosition = new Vector3(toggle4.localPosition.x, toggle4Y, toggle4.localPosition.z);
			} else {
				toggle4.localPosition = new Vector3(toggle4.localPosition.x, -1000, toggle4.localPosition.z);
			}
		}
		if (ghost != null) {
			// The ghost is restored only on draws 0 or 1. It is never dropped here, so it keeps
			// whatever position it already has.
			if (toggler < 2) {
				ghost.localPosition = new Vector3(ghost.localPosition.x, ghostY, ghost.localPosition.z);
			}
		}
		if (tnt != null) {
			// tnt uses the same threshold as toggle3, so the two always appear or hide together.
			if (toggler > 3) {
				tnt.localPosition = new Vector3(tnt.localPosition.x, tntY, tnt.localPosition.z);
			} else {
				tnt.localPosition = new Vector3(tnt.localPosition.x, -1000, tnt.localPosition.z);
			}
		}
	}
	
	void Update () {
	}
}
