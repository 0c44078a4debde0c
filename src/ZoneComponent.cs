/*
 * Zone shape built from the object's EdgeCollider2D: points are scaled by the world scale,
 * optionally rounded to a grid, and closed by repeating the first point. Hit tests take the point
 * as an offset from the object's position.
 */
using UnityEngine;

public class ZoneComponent : EdgeComponent {

	public bool containsPoint(Vector2 pos)
	{
		// The polygon is stored relative to the object, so the point is shifted into that frame.
		return polyLine.containsPoint(pos-new Vector2(transform.position.x,transform.position.y));
	}
		
	public override void initPolyLinePoints ()
	{
		EdgeCollider2D edgeCollider = GetComponent<EdgeCollider2D>();
		polyLinePoints = new Vector2[edgeCollider.points.Length + 1];
		for(int i = 0; i < polyLinePoints.Length-1; i++)
		{

			if(snapPolyLine)
			{	
				// With a grid step of 0.5 and scale 1, x 1.3 gives 1.3/0.5 = 2.6, rounded to 3, so
				// 1.5.
				polyLinePoints[i] = new Vector2(snapPolyLineToClosest.x * Mathf.Round ((edgeCollider.points[i].x*transform.lossyScale.x)/snapPolyLineToClosest.x), 
												snapPolyLineToClosest.y * Mathf.Round ((edgeCollider.points[i].y*transform.lossyScale.y)/snapPolyLineToClosest.y));
			}
			else
			{
				polyLinePoints[i] = new Vector2(edgeCollider.points[i].x*transform.lossyScale.x, 
												edgeCollider.points[i].y*transform.lossyScale.y);
			}
		}
		// The closing point copies the first, so a collider with n points gives n+1.
		polyLinePoints[polyLinePoints.Length-1] = new Vector2(polyLinePoints[0].x,polyLinePoints[0].y);
	}
	
}
