using UnityEngine;

/// <summary>
/// The outline arc of a circle from startAngle to endAngle (degrees, counterclockwise from +x),
/// rebuilt when the angles change.
/// </summary>
public class BuildCircleMesh : MonoBehaviour {
	public float startAngle = 0;
	public float endAngle = 0;
	public float radius = 1;
	public int segments = 64;
	public Vector3[] points;

	float builtStartAngle;
	float builtEndAngle;

	void Update() {
		if(points != null && builtStartAngle == startAngle && builtEndAngle == endAngle)return;
		builtStartAngle = startAngle;
		builtEndAngle = endAngle;
		points = new Vector3[segments+1];
		for(int i = 0; i <= segments; i++) {
			float angle = Mathf.Deg2Rad*Mathf.Lerp(startAngle, endAngle, (float)i/segments);
			points[i] = new Vector3(radius*Mathf.Cos(angle), radius*Mathf.Sin(angle), 0);
		}
	}
}
