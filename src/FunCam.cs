/*
 * Camera that eases toward a future position, in either 2D mode (pos plus a separate z) or 3D
 * mode. FixedUpdate copies camTarget into the future position while following, then updatePosition
 * moves part of the way there. LateUpdate writes the clamped result to the transform. CamTarget
 * changes followCamTarget, maxSpeed and the clamps, and calls calculateFrustum every step.
 */
using UnityEngine;

public class FunCam : MonoBehaviour {

	//	Cam position vectors
	public Vector2 pos;
	public Vector2 futurePos;
	public float z;
	public float futureZ;
	public Vector2 offsettPos;

	//	3D position vectors
	public bool funCam3D = false;
	public Vector3 pos3D;
	public Vector3 futurePos3D;
	public Vector3 offsetPos3D;

	//	For following
	public Transform camTarget;
	public float distanceFactor = 0.3f;

	//	Handle speed in game level
	public float maxSpeed = 200;

	//	For a chance to follow something else
	public bool followCamTarget = true;
	
	//	Play limits.
	public bool clampLeft = false;
	public float minX;
	private float minXCenter;
	public bool clampRight = false;
	public float maxX;
	private float maxXCenter;
	public bool clampBottom = false;
	public float minY;
	private float minYCenter;
	public bool clampTop = false;
	public float maxY;
	private float maxYCenter;
	
	private float frustumHeight;
	private float frustumWidth;

	float time;

	void Start () {
		// The field of view is forced before the frustum is first measured.
		GetComponent<Camera>().fieldOfView = 34;
		calculateFrustum();
		if (funCam3D) {
			pos3D = transform.position + offsetPos3D;
		} else {
			z = transform.position.z;
			futureZ = z;
			pos = new Vector2(transform.position.x + offsettPos.x, transform.position.y + offsettPos.y);
		}
	}

	public void calculateFrustum() {
		// Visible height at the z=0 plane. For example, with z -1200 and field of view 34:
		// 2*1200*tan(17°) ≈ 734 units; width is that times the aspect ratio.
		frustumHeight = 2.0f * Mathf.Abs(GetComponent<Camera>().transform.position.z) * Mathf.Tan(GetComponent<Camera>().fieldOfView * 0.5f * Mathf.Deg2Rad);
		frustumWidth = frustumHeight * GetComponent<Camera>().aspect;
	}

	private Vector2 clamp(Vector2 toClamp) {
		//	Cam works - if camera width is 10 and visible desired bounds are 30-100, then clamp at min at 35 and max at 95.
		
		float x = toClamp.x;
		float y = toClamp.y;
		
		if (clampRight) {
			x = Mathf.Min(maxX-frustumWidth*0.5f, x);
		}
		if (clampLeft) {
			// If the bounds are narrower than the view, the left (and below, the bottom) clamp is
			// applied last and wins.
			x = Mathf.Max(minX+frustumWidth*0.5f, x);
		}
		
		//	Cam works - if camera height is 10 and visible desired bounds are 30-100, then clamp at min at 35 and max at 95.
		
		if (clampTop) {
			y = Mathf.Min(maxY-frustumHeight*0.5f, y);
		}
		if (clampBottom) {
			y = Mathf.Max(minY+frustumHeight*0.5f, y);
		}
		
		return new Vector2(x, y);
	}
	private Vector3 clamp(Vector3 toClamp) {
		Vector2 pos = clamp(new Vector2(toClamp.x, toClamp.y));
		return new Vector3(pos.x, pos.y, toClamp.z);
	}
	
	void FixedUpdate() {
		if (camTarget != null && followCamTarget) {
			if (funCam3D) {
				setFuturePos(new Vector3(camTarget.position.x, camTarget.position.y, camTarget.position.z));
			} else {
				setFuturePos(new Vector2(camTarget.position.x, camTarget.position.y));
				setFutureZ(camTarget.position.z);
			}
		}
		updatePosition();
	}

	void LateUpdate() {
		if (funCam3D) {
			transform.position = clamp(pos3D);
		} else {
			Vector2 clamped = clamp(pos);
			// Only the output is clamped; pos itself stays unclamped, so easing continues from the
			// unclamped value.
			transform.position = new Vector3(clamped.x, clamped.y, z);
		}
		time += Time.deltaTime;
	}

	public void setFuturePos(Vector3 fPos3D) {
		futurePos3D = fPos3D;
	}

	public void setFuturePos(Vector2 fPos) {
		futurePos = fPos;
	}

	public void setFutureZ(float fZ) {
		futureZ = fZ;
	}

	public Vector3 vector3ToFuture() {
		// Adding the offset makes the resting position the target plus offsetPos3D.
		return futurePos3D - pos3D + offsetPos3D;
	}

	public Vector2 vector2ToFuture() {
		return futurePos - pos + offsettPos;
	}

	public float distanceToFuture() {
		if (funCam3D) {
			return (vector3ToFuture().magnitude);
		} else {
			return (vector2ToFuture().magnitude);
		}
	}

	public void updatePosition() {
		if (funCam3D) {
			// Moves distanceFactor of the remaining distance, capped at maxSpeed per step. For
			// example, 100 away with factor 0.3 moves 30; at 1 away, 0.3 is under 0.5, so it
			// snaps.
			float dist = distanceToFuture() * distanceFactor;
			if (dist < 0.5f) {
				pos3D = futurePos3D + offsetPos3D;
			} else {
				dist = Mathf.Min(dist, maxSpeed);
				pos3D += dist * vector3ToFuture().normalized;
			}
		} else {
			float dist = distanceToFuture() * distanceFactor;
			if (dist < 0.5f) {
				pos = new Vector2(futurePos.x + offsettPos.x, futurePos.y + offsettPos.y);
			} else {
				Vector2 ray = vector2ToFuture();
				dist = Mathf.Min(dist, maxSpeed);
				// Cos and sin of the ray's angle give its unit direction, the same as normalizing
				// it.
				float angle = Mathf.Atan2(ray.y, ray.x);
				pos.x += dist * Mathf.Cos(angle);
				pos.y += dist * Mathf.Sin(angle);
			}

			float zToPlayDiff = futureZ - z;
			// z eases by the same factor with no cap and no snap.
			z += distanceFactor * zToPlayDiff;
		}
	}
	
	private void OnDrawGizmos() {
		Gizmos.color = Color.black;
		if (clampLeft) {
			Gizmos.DrawLine(new Vector3(minX,-300,0), new Vector3(minX,300,0));
		}
		if (clampRight) {
			Gizmos.DrawLine(new Vector3(maxX,-300,0), new Vector3(maxX,300,0));
		}
		if (clampBottom) {
			Gizmos.DrawLine(new Vector3(-300,minY,0), new Vector3(300,minY,0));
		}
		if (clampTop) {
			Gizmos.DrawLine(new Vector3(-300,maxY,0), new Vector3(300,maxY,0));
		}
	}
}
