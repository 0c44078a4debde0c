/*
 * Stores ordered 2D points as a polyline and caches each segment's length and slope, plus the
 * total length and a bounding box. precalcStuff rebuilds those caches after any change to points,
 * as the constructor and both rotate methods do. Most queries treat the points as a path measured
 * by distance along it, called t. containsPoint treats them as a closed outline.
 */
using UnityEngine;

public partial class PolyLine2D {
	public Vector2[] points;
	public Vector2[] originalPoints;
	private float[] lengths;
	private float[] derivatives;
	public float totalLength;
	public bool isClosed;
	private Rect boundRect;
	
	//Methods:
	// - currentDerivative(number)
	// - length at tNumber
	// - test if crash
	public PolyLine2D(params Vector2[] points) {
		// The caller's array is kept, not copied, so rotate changes it too; originalPoints is a
		// separate copy. With n points there are n-1 segments.
		this.points = points;
		int numPoints = points.Length;
		
		lengths = new float[numPoints-1];
		derivatives = new float[numPoints-1];
		originalPoints = new Vector2[numPoints];

		for(int i = 0; i < numPoints; i++) {
			originalPoints[i] = new Vector2(points[i].x, points[i].y);
		}
		
		precalcStuff();
	}
	private void precalcStuff() {
		totalLength = 0;
		float minX = points[0].x;
		float maxX = points[0].x;
		float minY = points[0].y;
		float maxY = points[0].y;
		
		for(int i = 0; i < points.Length; i++) {
			if(i < points.Length-1) {
				lengths[i] = Mathf.Sqrt((points[i+1].x-points[i].x)*(points[i+1].x-points[i].x)+(points[i+1].y-points[i].y)*(points[i+1].y-points[i].y));
				// A vertical segment divides by zero here, giving an infinite slope, or NaN when
				// two consecutive points are equal.
				derivatives[i] = (points[i+1].y-points[i].y)/(points[i+1].x-points[i].x);
				totalLength += lengths[i];
			}
			
			
			minX = Mathf.Min(minX, points[i].x);
			maxX = Mathf.Max(maxX, points[i].x);
			minY = Mathf.Min(minY, points[i].y);
			maxY = Mathf.Max(maxY, points[i].y);
		}
		boundRect = new Rect(minX, minY, maxX-minX, maxY-minY);
		if(points[0].x == points[points.Length-1].x && points[0].y == points[points.Length-1].y)isClosed = true;
	}
	public void rotate(Vector2 pivot, float radians) {
		float sinus = Mathf.Sin(radians);
		float cosinus = Mathf.Cos(radians);
		// Counterclockwise rotation about pivot, applied to the current points, so repeated calls
		// add up; (1,0) about the origin by pi/2 becomes (0,1).
		for(int i = 0; i < points.Length; i++) {
			Vector2 translatedPoint = points[i]-pivot;
			float xnew = translatedPoint.x * cosinus - translatedPoint.y * sinus;
			float ynew = translatedPoint.x * sinus + translatedPoint.y * cosinus;
			points[i] = pivot+new Vector2(xnew, ynew);
		}
		precalcStuff();
	}
	public void rotationFromOriginalPoints(Vector2 pivot, float radians) {
		float sinus = Mathf.Sin(radians);
		float cosinus = Mathf.Cos(radians);
		// Starts from originalPoints each time, so the result depends only on the given angle.
		for(int i = 0; i < originalPoints.Length; i++) {
			Vector2 translatedPoint = originalPoints[i]-pivot;
			float xnew = translatedPoint.x * cosinus - translatedPoint.y * sinus;
			float ynew = translatedPoint.x * sinus + translatedPoint.y * cosinus;
			points[i] = pivot+new Vector2(xnew, ynew);
		}
		precalcStuff();
	}
	public bool containsPoint(Vector2 point) {
		if(!boundRect.Contains(point))return false;
		bool inside = false;
		float xi, xj;
		float yi, yj;
		float xGuard;
		float yGuard;
		float xMax;
		float yMax;
		
		xj = points[points.Length-1].x;
		yj = points[points.Length-1].y;
		
		// Even-odd test that pairs each point with the one before it, the first with the last. An
		// edge counts when it spans point.x and lies above the point; vertical edges never span.
		// For the square (0,0),(2,0),(2,2),(0,2) and point (1,1) only the top edge counts, so the
		// result is true.
		for (int i = 0; i < points.Length; ++i) {
			xi = points[i].x;
			yi = points[i].y;
			if(xi > xj) {
				xGuard = xj;
				yGuard = yj;
				xMax = xi;
				yMax = yi;
			} else {
				xGuard = xi;
				yGuard = yi;
				xMax = xj;
				yMax = yj;
			}
			if (((xi < point.x) == (point.x <= xj)) && (point.y - yGuard) * (xMax - xGuard) < (yMax - yGuard) * (point.x - xGuard)) {
				inside = !inside;
			}
			xj = xi;
			yj = yi;
		}
		return inside;
	}
	public bool collisionPoint(Vector2 fromPoint, Vector2 toPoint, out Vector2 point, out float collisionT) {
		Vector2 reflection = Vector2.zero;
		return collisionPoint(fromPoint, toPoint, out point, out collisionT, out reflection);
		
	}
	public bool collisionPoint(Vector2 fromPoint, Vector2 toPoint, out Vector2 point, out float collisionT, out Vector2 reflection) {
		Vector2 retPoint = Vector2.zero;
		
		float currentLength = 0;
		float retLength = 0;
		int numPoints = points.Length;
		Vector2 currentPoint = Vector2.zero;
		bool foundPoint = false;
		reflection = Vector2.zero;
		Vector2 retReflection = Vector2.zero;
		//Go through the two-point lines in the polyline
		for(int i = 0; i < numPoints-1; i++) {
			//Test for instersection.
			if(intersectionPoint(fromPoint, toPoint, points[i], points[i+1], out currentPoint)) {
				// Keeps the intersection nearest fromPoint; a later segment replaces it only when
				// strictly nearer.
				if(!foundPoint || (foundPoint && ((currentPoint.x-fromPoint.x)*(currentPoint.x-fromPoint.x)+(currentPoint.y-fromPoint.y)*(currentPoint.y-fromPoint.y) < (retPoint.x-fromPoint.x)*(retPoint.x-fromPoint.x)+(retPoint.y-fromPoint.y)*(retPoint.y-fromPoint.y)))) {
					//Calc distance to that intersection point from line startpoint (tResult)
					//Add that T to the currentT
					//Save that value
					//Return the value 
					retPoint = currentPoint;
					// t is the length of all earlier segments plus the distance from this
					// segment's start to the hit.
					retLength = currentLength+Mathf.Sqrt((currentPoint.x-points[i].x)*(currentPoint.x-points[i].x)+(currentPoint.y-points[i].y)*(currentPoint.y-points[i].y));
					//We should find the reflection when we have decided to chose this point.
					//We must do this sloppily, and only in the Z dimension if it is a platform.
					Vector3 vRef = Vector3.Reflect(new Vector3(toPoint.x-fromPoint.x, toPoint.y-fromPoint.y, 0), new Vector3(points[i+1].y-points[i].y, -(points[i+1].x-points[i].x), 0).normalized);
					retReflection = new Vector2(vRef.x, vRef.y);
				}
				foundPoint = true;
			}
			currentLength += lengths[i];
		}
		reflection = retReflection;
		point = retPoint;
		collisionT = retLength;
		
		return foundPoint;
	}
	public float derivativeFromT(float t) {
		int numPoints = lengths.Length;
		// Subtracts segment lengths until t fits, so lengths [3,4] and t=5 pick the second
		// segment. A t exactly on a segment end picks the earlier segment, and t past the end gets
		// the last slope.
		for(int i = 0; i < numPoints; i++) {
			if(t > lengths[i]) {
				t-=lengths[i];
			} else {
				return derivatives[i];
			}
		}
		if(t < 0) {
			return derivatives[0];
		}
		return derivatives[derivatives.Length-1];
	}
	public bool pointFromTIncludingPointsOutsidePolyLine(float t, out Vector2 point) {
		// A negative t moves back from the first point along the first segment's direction. A
		// first segment (0,0)-(1,0) with t=-2 gives (-2,0).
		if(t < 0) {
			float thetha = Mathf.Atan2(points[1].y-points[0].y, points[1].x-points[0].x);
			point = points[0]+new Vector2(t*Mathf.Cos(thetha), t*Mathf.Sin(thetha));//We want to go starright away from the first thing, with the first direction.
			return true;
		}
		if(t > totalLength) {
			t -= totalLength;
			float thetha = Mathf.Atan2(points[points.Length-1].y-points[points.Length-2].y, points[points.Length-1].x-points[points.Length-2].x);
			point = points[points.Length-1]+new Vector2(t*Mathf.Cos(thetha), t*Mathf.Sin(thetha));//We want to go straight away from the last point, with the last direction.
			return true;
		}
		return pointFromT(t, out point);
	}
	public bool yFromX(float x, out float y, out float t) {
		Vector2 hitPoint = Vector2.zero;
		// The vertical ray starts below the bounding box, so the kept hit is the lowest crossing
		// at x. With no hit, y is 0 and false is returned.
		bool foundPoint = collisionPoint(new Vector2(x, boundRect.yMin-10), new Vector2(x, boundRect.yMax+10), out hitPoint, out t);
		y = hitPoint.y;
		return foundPoint;
	}
	
}
