using UnityEngine;

public partial class PolyLine2D {
	/// <summary>
	/// Segment a1-a2 against segment b1-b2; touching at an end counts as a hit. Parallel segments
	/// (and a zero-length one) never intersect.
	/// </summary>
	public static bool intersectionPoint(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2, out Vector2 point) {
		point = Vector2.zero;
		Vector2 a = a2-a1;
		Vector2 b = b2-b1;
		Vector2 c = b1-a1;
		float denominator = a.x*b.y-a.y*b.x;
		if(denominator == 0)return false;
		// a1 + ta*a = b1 + tb*b, solved with 2D cross products.
		float ta = (c.x*b.y-c.y*b.x)/denominator;
		float tb = (c.x*a.y-c.y*a.x)/denominator;
		if(ta < 0 || ta > 1 || tb < 0 || tb > 1)return false;
		point = a1+a*ta;
		return true;
	}
	/// <summary>
	/// The point at arc length t from the first point. Outside 0..totalLength it returns false and
	/// gives the nearest end point.
	/// </summary>
	public bool pointFromT(float t, out Vector2 point) {
		if(t < 0) {
			point = points[0];
			return false;
		}
		if(t > totalLength) {
			point = points[points.Length-1];
			return false;
		}
		int i = 0;
		// A t exactly on a joint gives the end of the earlier segment, as derivativeFromT does; any
		// rounding left over past the last joint stays on the last segment.
		while(i < lengths.Length-1 && t > lengths[i]) {
			t -= lengths[i];
			i++;
		}
		point = points[i]+(points[i+1]-points[i])*(lengths[i] > 0 ? t/lengths[i] : 0);
		return true;
	}
}
