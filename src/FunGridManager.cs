/*
 * Keeps scene-wide arrays of platforms, obstacles and zones, filled once in Start, and answers
 * geometric queries against them. PhysicsComponent passes platformCollision and obstacleCollision
 * a segment from its position to that position plus speed. Each of those queries returns the hit
 * nearest the segment start, with its point, its t and, for obstacles, a reflected direction.
 * inZone reports which zone holds a point. PhysicsComponent's FixedUpdate skips its step while the
 * static paused flag is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class FunGridManager : MonoBehaviour {
	public static PlatformComponent[] platforms = null;
	public static ObstacleComponent[] obstacles;
	public static ZoneComponent[] zones;
	public static bool paused;
	private void Start() {
		// Only objects found at this moment are in the arrays. The static queries read them
		// without null checks, so Start must have run first.
		platforms = FindObjectsOfType(typeof(PlatformComponent)) as PlatformComponent[];
		obstacles = FindObjectsOfType(typeof(ObstacleComponent)) as ObstacleComponent[];
		zones = FindObjectsOfType(typeof(ZoneComponent)) as ZoneComponent[];
	}
	
	
	public static bool inZone(Vector2 pos, out ZoneComponent zone) {
		ZoneComponent matchingZone = null;
		// Every zone is tested, so where zones overlap the last matching one in the array is
		// returned.
		for(int i = 0; i < zones.Length; i++) {
			if(zones[i].containsPoint(pos)) {
				matchingZone = zones[i];
			}
		}
		zone = matchingZone;
		if(matchingZone != null)return true;
		return false;
	}
	public static bool obstacleCollision(Vector2 from, Vector2 to, out Vector2 destination, out ObstacleComponent obstacle, out float t, out Vector2 reflection) {
		bool hadCollision = false;
		ObstacleComponent closestObstacle = null;
		float shortestSquareDist = 0;
		Vector2 dest = Vector2.zero;
		float newT = 0;
		Vector2 newRef = Vector2.zero;
		for(int i = 0; i < obstacles.Length; i++) {
			Vector2 newDest;
			float t2;
			Vector2 ref2;
			if(obstacles[i].collisionPoint(from, to, out newDest, out t2, out ref2)) {
				hadCollision = true;
				// The first hit is always taken, since closestObstacle starts null. A later hit
				// replaces it only when strictly nearer to from, so ties keep the earlier
				// obstacle.
				if(closestObstacle == null || (closestObstacle != null && (newDest-from).sqrMagnitude < shortestSquareDist)) {
					dest = newDest;
					newRef = ref2;
					newT = t2;
					closestObstacle = obstacles[i];
					shortestSquareDist = (dest-from).sqrMagnitude;
				}
			}
		}
		reflection = newRef;
		destination = dest;
		obstacle = closestObstacle;
		t = newT;
		return hadCollision;
	}
	public static bool platformCollision(Vector2 from, Vector2 to, out Vector2 destination, out PlatformComponent platform, out float t) {
		bool hadCollision = false;
		PlatformComponent closestPlatform = null;
		float shortestSquareDist = 0;
		Vector2 dest = Vector2.zero;
		float newT = 0;
		for(int i = 0; i < platforms.Length; i++) {
			Vector2 newDest;
			float t2;
			if(platforms[i].collisionPoint(from, to, out newDest, out t2)) {
				hadCollision = true;
				if(closestPlatform == null || (closestPlatform != null && (newDest-from).sqrMagnitude < shortestSquareDist)) {
					dest = newDest;
					newT = t2;
					closestPlatform = platforms[i];
					shortestSquareDist = (dest-from).sqrMagnitude;
				}
			}
		}
		destination = dest;
		platform = closestPlatform;
		t = newT;
		return hadCollision;
	}
}
