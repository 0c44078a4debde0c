/*
 * A walkable edge whose left and right neighbours let a carried body continue onto the next
 * platform. Its editor gizmos draw its segments and those links.
 */
using UnityEngine;

[RequireComponent(typeof(EdgeCollider2D))]
public class PlatformComponent : EdgeComponent {
	/// <summary>
	/// PhysicsComponent moves to left when its position along this platform drops below 0, adding
	/// left's total length. It moves to right when the position passes this platform's total
	/// length, subtracting that length.
	/// </summary>
	public PlatformComponent left;
	public PlatformComponent right;
	
	private void OnDrawGizmos() {
		initPolyLinePoints();
		Gizmos.color = Color.yellow;
		for(uint i = 0; i < polyLinePoints.Length-1; i++) {
			// Points are offset by transform.position only, so the transform's rotation and scale
			// do not show in the drawn lines.
			Gizmos.DrawRay(new Vector3(transform.position.x+polyLinePoints[i].x, transform.position.y+polyLinePoints[i].y, transform.position.z),
			new Vector3(transform.position.x+polyLinePoints[i+1].x, transform.position.y+polyLinePoints[i+1].y, transform.position.z)-new Vector3(transform.position.x+polyLinePoints[i].x, transform.position.y+polyLinePoints[i].y, transform.position.z));
		}
		Gizmos.color = Color.black;
		if(left) {
			Gizmos.DrawRay(new Vector3(transform.position.x+polyLinePoints[0].x, transform.position.y+polyLinePoints[0].y, transform.position.z),
			new Vector3(left.transform.position.x+left.polyLinePoints[left.polyLinePoints.Length-1].x-(transform.position.x+polyLinePoints[0].x), left.transform.position.y+left.polyLinePoints[left.polyLinePoints.Length-1].y-(transform.position.y+polyLinePoints[0].y), left.transform.position.z));
		}
		Gizmos.color = Color.red;
		if(right) {
			Gizmos.DrawRay(new Vector3(transform.position.x+polyLinePoints[polyLinePoints.Length-1].x, transform.position.y+polyLinePoints[polyLinePoints.Length-1].y, transform.position.z),
			new Vector3(right.transform.position.x+right.polyLinePoints[0].x-(transform.position.x+polyLinePoints[polyLinePoints.Length-1].x), right.transform.position.y+right.polyLinePoints[0].y-(transform.position.y+polyLinePoints[polyLinePoints.Length-1].y), right.transform.position.z));
		}
	}
	
}
