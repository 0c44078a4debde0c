/*
 * Wraps a PolyLine2D built from the sibling EdgeCollider2D's points, scaled by lossyScale and
 * optionally snapped to a grid. Queries are converted between world space and the polyline's local
 * space: only the transform's x/y position is subtracted before calling the polyline and added
 * back to any returned point. The gizmo re-reads the collider points on every draw, so edits show
 * at once.
 */
using UnityEngine;

[RequireComponent (typeof (EdgeCollider2D))]
public class EdgeComponent : FunGridComponent {
	public Vector2[] polyLinePoints;

	//	Option of rounding to nearest snapPolyLineToClosest values.
	public bool snapPolyLine = false;
	public Vector2 snapPolyLineToClosest;


	/// <summary>
	/// Built once in Start, so later collider edits do not reach collision queries.
	/// </summary>
	public PolyLine2D polyLine;
	public Color polyLineColor = Color.red;

	// Use this for initialization
	void Start () {
		initPolyLinePoints();
		polyLine = new PolyLine2D(polyLinePoints);
	}

	public virtual void initPolyLinePoints() {
		EdgeCollider2D edgeCollider = GetComponent<EdgeCollider2D>();
		polyLinePoints = new Vector2[edgeCollider.points.Length];
		for (int i=0; i<polyLinePoints.Length; i++) {
			if (snapPolyLine) {
				// Each coordinate is scaled, then rounded to a multiple of the snap step. For
				// example, x 23 at scale 1 with step 10 gives 10*round(2.3) = 20.
				polyLinePoints[i] = new Vector2((snapPolyLineToClosest.x*Mathf.Round(edgeCollider.points[i].x * transform.lossyScale.x/snapPolyLineToClosest.x)), (snapPolyLineToClosest.y*Mathf.Round(edgeCollider.points[i].y * transform.lossyScale.y/snapPolyLineToClosest.y)));
			} else {
				polyLinePoints[i] = new Vector2(edgeCollider.points[i].x * transform.lossyScale.x, edgeCollider.points[i].y * transform.lossyScale.y);
			}
		}
	}

	void OnDrawGizmos() {
		initPolyLinePoints();
		Gizmos.color = polyLineColor;
		for (uint i=0; i<polyLinePoints.Length-1; i++) {
			// Draws each segment from point i toward point i+1, offset by the transform's
			// position.
			Gizmos.DrawRay(new Vector3(transform.position.x+polyLinePoints[i].x, transform.position.y+polyLinePoints[i].y, transform.position.z), new Vector3(transform.position.x+polyLinePoints[i+1].x, transform.position.y+polyLinePoints[i+1].y, transform.position.z)-new Vector3(transform.position.x+polyLinePoints[i].x, transform.position.y+polyLinePoints[i].y, transform.position.z));
		}
	}

	public bool collisionPoint(Vector2 fromPoint, Vector2 toPoint, out Vector2 point, out float t) {
		Vector2 reflection = Vector2.zero;
		
		// Overload for callers that have no use for the reflection vector.
		return collisionPoint(fromPoint, toPoint, out point, out t, out reflection);
	}

	public bool collisionPoint(Vector2 fromPoint, Vector2 toPoint, out Vector2 point, out float t, out Vector2 reflection) {
		Vector2 original = new Vector2(transform.position.x, transform.position.y);
		fromPoint -= original;
		toPoint -= original;
		bool collided = polyLine.collisionPoint(fromPoint, toPoint, out point, out t, out reflection);
		point += original;
		return collided;
	}

	public bool yFromX(float x, out float y, out float t) {
		Vector2 original = new Vector2(transform.position.x, transform.position.y);

		x -= original.x;
		// x is shifted into local space. Only y is shifted back; t is returned as the polyline
		// gives it.
		bool hit = polyLine.yFromX(x, out y, out t);
		y += original.y;
		return hit;
	}

	public bool pointFromT(float t, out Vector2 point) {
		Vector2 original = new Vector2(transform.position.x, transform.position.y);
		
		// t is passed through unchanged, because it is a position along the line, not a
		// coordinate.
		bool found = polyLine.pointFromT(t, out point);
		point += original;
		return found;
	}
	public bool pointFromTIncludingPointsOutsidePolyLine(float t, out Vector2 point) {
		Vector2 original = new Vector2(transform.position.x, transform.position.y);
		
		bool found = polyLine.pointFromTIncludingPointsOutsidePolyLine(t, out point);
		point += original;
		return found;
	}
}
