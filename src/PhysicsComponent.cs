using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a character either freely by speed or along a platform by arc length, and switches between
/// the two when it lands or runs off an edge.
/// </summary>
public class PhysicsComponent : FunGridComponent {
	public enum CollisionSettings {
		CollideOnlyWhenFalling, CollideBothWays, NoCollisions
	};
	public enum ObstacleSettings {
		ReflectSpeed, ZeroSpeed
	};
	public enum LandingSpeedTSettings {
		SpeedTIsSpeedX, SpeedTIs0, SpeedTIsLastSpeedT
	};
	/// <summary>
	/// Offset from the transform to the point that touches platforms; positions are tested at
	/// transform plus this offset.
	/// </summary>
	public Vector2 platformTouchPoint;
	public float platformSpeedChangeFactor = 1;
	/// <summary>
	/// Rebuilt by updateCrashPoints from the base list plus the lists that match the current
	/// direction of motion.
	/// </summary>
	public Vector2[] activeCrashPoints;
	public enum RotationSettings {
		RotationAsPlatformRotation, RotateTowardsPlatformRotation, RotateTowardsStraight, NoRotation
	};
	public RotationSettings rotationSettings = RotationSettings.NoRotation;
	public float rotationTweenFactor = 0.5f;
	public float obstacleSpeedReflectingFactor = 1;
	public bool noObstacleCollisions = false;
	public Vector2[] crashPoints;
	//IF the player should be able to collide with stuff in these directions, then place crashPoints in the direction
	public Vector2[] crashPointsPosSpeedX;
	public Vector2[] crashPointsNegSpeedX;
	public Vector2[] crashPointsPosSpeedY;
	public Vector2[] crashPointsNegSpeedY;
	public Vector2[] crashPointsPosPlatformSpeed;
	public Vector2[] crashPointsNegPlatformSpeed;
	
	private float currentZRot = 0;
	public PlatformComponent platform;
	public float platformPosition;
	public float platformSpeed;
	public float platformAcceleration;
	public CollisionSettings collisionSettings;
	public ObstacleSettings obstacleSettings;
	public LandingSpeedTSettings landingSpeedTSettings;

	//Vars used in methods are in instance scope to save memory.
	private Vector2 curPos = Vector2.zero;
	private Vector2 newPos = Vector2.zero;
	public virtual void platformCollision() {
	}
	public virtual void offPlatform() {
	}
	/// <summary>
	/// A second platform == null check is needed because updatePlatformPosition can drop the
	/// character off its platform during the same step.
	/// </summary>
	public virtual void fixedUpdate() {
		updateCurPos();
		if(platform == null) {
			updateSpeed();
			updateCollisions();
		} else {
			updatePlatformSpeed();
			updatePlatformPosition();
			// After falling off there is no platform to read a slope from, so the free-motion
			// rotation is used instead.
			if(platform == null) {
				updateRotation();
			} else {
				updatePlatformRotation();
			}
		}
	}
	
	void FixedUpdate () {
		if(!FunGridManager.paused)fixedUpdate();
	}
	private void updateCurPos() {
		curPos.x = transform.position.x+platformTouchPoint.x;
		curPos.y = transform.position.y+platformTouchPoint.y;
		newPos.x = curPos.x;
		newPos.y = curPos.y;
	}
	private void updateCollisions() {
		// With CollideOnlyWhenFalling, upward or level motion passes through platforms, so a
		// character can jump up through them.
		if(collisionSettings == CollisionSettings.CollideBothWays || (collisionSettings == CollisionSettings.CollideOnlyWhenFalling && speed.y < 0)) {
			
			// This call writes platform directly; a miss sets it back to null.
			if(FunGridManager.platformCollision(curPos, curPos+speed, out newPos, out platform, out platformPosition)) {
				// SpeedTIsLastSpeedT leaves platformSpeed unchanged from the previous platform.
				if(landingSpeedTSettings == LandingSpeedTSettings.SpeedTIsSpeedX) {
					platformSpeed = speed.x;
				} else if(landingSpeedTSettings == LandingSpeedTSettings.SpeedTIs0) {
					platformSpeed = 0;
				}
				// newPos is the touch point, so the offset is removed to get the transform
				// position.
				updatePosition(newPos-platformTouchPoint);
				updatePlatformRotation();
				platformCollision();
				// Landing skips the obstacle test for this step.
				return;
			}
		}
		updateObstacles();
		updatePosition();
		updateRotation();
	}
	public void updateCrashPoints() {
		List<Vector2> crashPointsList = new List<Vector2>();
		
		// None of the crash point arrays may be null or this throws.
		for(uint i = 0; i < crashPoints.Length; i++) {
			crashPointsList.Add(crashPoints[i]);
		}
		if(platform == null) {
			// A zero speed component adds neither list of its axis.
			if(speed.x < 0) {
				for(uint i = 0; i < crashPointsNegSpeedX.Length; i++) {
					crashPointsList.Add(crashPointsNegSpeedX[i]);
				}
			} else if(speed.x > 0) {
				for(uint i = 0; i < crashPointsPosSpeedX.Length; i++) {
					crashPointsList.Add(crashPointsPosSpeedX[i]);
				}
			}
			if(speed.y > 0) {
				for(uint i = 0; i < crashPointsPosSpeedY.Length; i++) {
					crashPointsList.Add(crashPointsPosSpeedY[i]);
				}
			} else if(speed.y < 0) {
				for(uint i = 0; i < crashPointsNegSpeedY.Length; i++) {
					crashPointsList.Add(crashPointsNegSpeedY[i]);
				}
			}
		} else {
			if(platformSpeed > 0) {
				for(uint i = 0; i < crashPointsPosPlatformSpeed.Length; i++) {
					crashPointsList.Add(crashPointsPosPlatformSpeed[i]);
				}
			} else if(platformSpeed < 0) {
				for(uint i = 0; i < crashPointsNegPlatformSpeed.Length; i++) {
					crashPointsList.Add(crashPointsNegPlatformSpeed[i]);
				}
			}
		}
		activeCrashPoints = crashPointsList.ToArray();
		
	}
	private void updateObstacles() {
		//We need to handle obstacles, if we are not on a platform.
		//We need to ask them if they collide with our walking path.
		//
		//if they do.
		//	Any final result will have the smallest crashpoint location in regards to the obstacle.
		//We need to find which obstacle had the smallest collision point with us.
		//We then move to that position
		//Then we apply the speed we had at our final position to that position.
		//	This gives us the walking path that we should continue towards.
		//	We then test against the platforms just like newPos was newly found.
		
		ObstacleComponent resultObstacle = null;
		ObstacleComponent hitObstacle;
		// Offset from a crash point's start to where it hit, so it can be applied to the transform
		// position directly.
		Vector2 resultDelta = Vector2.zero;//Will move us from point where base.transform.position intersected to the cliff edge in the normal("original" direction).
		Vector2 hitPoint;
		float hitT;
		bool obstacleCollided = false;
		Vector2 initPos = new Vector2(transform.position.x, transform.position.y);//Is on domain of original character position
		Vector2 newRef = Vector2.zero;
		Vector2 potentialNewRef = Vector2.zero;
		updateCrashPoints();
		
		Vector2 crashPointWithSpeedOfResult = Vector2.zero;
		
		// Each crash point moves along the same speed vector, so the character stops by the crash
		// point that hits first; for example, point A hitting 2 units away beats point B hitting 5
		// units away.
		if(!noObstacleCollisions)for(int i = 0; i < activeCrashPoints.Length; i++) {
			//For each crashpoint we test its walking path against all obstacles,
			//and keep the collision closest to its crashpoint.
			if(FunGridManager.obstacleCollision(initPos+activeCrashPoints[i], initPos+speed+activeCrashPoints[i], out hitPoint, out hitObstacle, out hitT, out potentialNewRef)) {
				obstacleCollided = true;
				if(resultObstacle == null || (resultObstacle != null && (hitPoint-(initPos+activeCrashPoints[i])).sqrMagnitude < (resultDelta).sqrMagnitude)) {
					resultObstacle = hitObstacle;
					resultDelta = hitPoint-(initPos+activeCrashPoints[i]);
					newRef = potentialNewRef;
					crashPointWithSpeedOfResult.Set(activeCrashPoints[i].x, activeCrashPoints[i].y);
				}
			}
		}
		if(obstacleCollided) {
			if(platform == null) {
				// Moves the transform so the crash point that hit sits exactly on the obstacle.
				updatePosition(initPos+resultDelta);
				if(obstacleSettings == ObstacleSettings.ReflectSpeed) {
					//We should reflect the direction we are talking. NewRef is a direction vector pointing away from the obstacle from where the speed was directed before.
					speed = newRef * obstacleSpeedReflectingFactor*resultObstacle.speedReflectFactor;
					// The bounce may land on a platform straight away, so the landing test is
					// repeated from the new position.
					updateCurPos();
					if(collisionSettings == CollisionSettings.CollideBothWays || (collisionSettings == CollisionSettings.CollideOnlyWhenFalling && speed.y < 0)) {
						if(FunGridManager.platformCollision(curPos, curPos+speed, out newPos, out platform, out platformPosition)) {
							if(landingSpeedTSettings == LandingSpeedTSettings.SpeedTIsSpeedX) {
								platformSpeed = speed.x;
							} else if(landingSpeedTSettings == LandingSpeedTSettings.SpeedTIs0) {
								platformSpeed = 0;
							}
							updatePosition(newPos-platformTouchPoint);
							updatePlatformRotation();
							platformCollision();
						}
					}
				} else if(obstacleSettings == ObstacleSettings.ZeroSpeed) {
					speed = Vector2.zero;
				}
			} else {
				// On a platform the step is undone, leaving the character at its position from
				// before this step.
				platformPosition -= platformSpeed;
				// Still overwritten afterwards by updatePosition(newPos - platformTouchPoint) in
				// updatePlatformPosition.
				newPos -= speed;

				if(obstacleSettings == ObstacleSettings.ReflectSpeed) {
					platformSpeed *= -obstacleSpeedReflectingFactor*resultObstacle.speedReflectFactor;
				} else if(obstacleSettings == ObstacleSettings.ZeroSpeed) {
					platformSpeed = 0;
				}
			}
			// The reported point is the crash point's position before the move, not the hit point.
			obstacleCollision(resultObstacle, crashPointWithSpeedOfResult+initPos);
		}
	}
	public virtual void obstacleCollision(ObstacleComponent obstacle, Vector2 collisionPoint) {

	}
	private void updatePlatformSpeed() {
		// Acceleration is added before the factor, so a factor below 1 also damps the acceleration
		// just added.
		platformSpeed += platformAcceleration;
		platformSpeed *= platformSpeedChangeFactor;
	}
	private void updatePlatformPosition() {
		platformPosition += platformSpeed;
		//I want to ask the platform to return the point in the platform at platformPosition.
		//Result is the adjacent point on the platform in this world.
		//Only, if pointFromT returns false (platformPosition is outside the polyline, then we need to handle things)
		if(platform.pointFromT(platformPosition, out newPos)) {
		} else {
			// Overflow past either end carries into the neighbouring platform; only one neighbour
			// step is taken per frame, so a step longer than that neighbour can leave it out of
			// range.
			if(platformPosition < 0 && platform.left != null) {
				//We should move to the platform left
				platform = platform.left;
				// Uses the new platform's length, for example -2 on a left platform of length 10
				// gives 8.
				platformPosition += platform.polyLine.totalLength;
				platform.pointFromT(platformPosition, out newPos);
			} else if(platformPosition > platform.polyLine.totalLength && platform.right != null) {
				//We should move to the platform right
				platformPosition -= platform.polyLine.totalLength;
				platform = platform.right;
				platform.pointFromT(platformPosition, out newPos);
			} else {
				//We have fallen off the platform somehow.
				//To make this easier, we will make this character non-platform motion.
				platform.pointFromTIncludingPointsOutsidePolyLine(platformPosition, out newPos);
				//we update the current speed
				speed = newPos - curPos;
				
				platform = null;
				offPlatform();

			}
		}
		//I now want to do obstacles here as if we were in updatePosition()
		speed.x = (newPos.x-platformTouchPoint.x)-transform.position.x;
		speed.y = (newPos.y-platformTouchPoint.y)-transform.position.y;
		updateObstacles();
		// Off the platform this step moves by speed, as free motion does, so a stop at an
		// obstacle stands.
		if(platform == null) updatePosition(); else updatePosition(newPos-platformTouchPoint);
		
	}
	private void OnDrawGizmos() {
		//In the editor the configured crash points are drawn; in game the currently active ones.
		if(Application.isPlaying) {
			updateCrashPoints();
			Gizmos.color = new Color(1,0.7f,0);
			for(int i = 0; i < activeCrashPoints.Length; i++) {
				Gizmos.DrawLine(transform.position, transform.position+new Vector3(activeCrashPoints[i].x, activeCrashPoints[i].y, transform.position.z));
			}
			Gizmos.color = Color.blue;
			Gizmos.DrawLine(transform.position, transform.position+new Vector3(platformTouchPoint.x, platformTouchPoint.y, transform.position.z));
		} else {
			Gizmos.color = Color.white;
			for(uint i = 0; i < crashPoints.Length; i++) {
				Gizmos.DrawSphere(transform.position + new Vector3(crashPoints[i].x, crashPoints[i].y, 0), 1);
			}
			Gizmos.color = Color.red;
			for(uint i = 0; i < crashPointsPosSpeedX.Length; i++) {
				Gizmos.DrawSphere(transform.position + new Vector3(crashPointsPosSpeedX[i].x, crashPointsPosSpeedX[i].y, 0), 1);
			}
			Gizmos.color = Color.black;
			for(uint i = 0; i < crashPointsNegSpeedX.Length; i++) {
				Gizmos.DrawSphere(transform.position + new Vector3(crashPointsNegSpeedX[i].x, crashPointsNegSpeedX[i].y, 0), 1);
			}
			Gizmos.color = Color.blue;
			for(uint i = 0; i < crashPointsPosSpeedY.Length; i++) {
				Gizmos.DrawSphere(transform.position + new Vector3(crashPointsPosSpeedY[i].x, crashPointsPosSpeedY[i].y, 0), 1);
			}
			Gizmos.color = Color.green;
			for(uint i = 0; i < crashPointsNegSpeedY.Length; i++) {
				Gizmos.DrawSphere(transform.position + new Vector3(crashPointsNegSpeedY[i].x, crashPointsNegSpeedY[i].y, 0), 1);
			}
			Gizmos.color = Color.magenta;
			for(uint i = 0; i < crashPointsPosPlatformSpeed.Length; i++) {
				Gizmos.DrawSphere(transform.position + new Vector3(crashPointsPosPlatformSpeed[i].x, crashPointsPosPlatformSpeed[i].y, 0), 1);
			}
			Gizmos.color = Color.grey;
			for(uint i = 0; i < crashPointsNegPlatformSpeed.Length; i++) {
				Gizmos.DrawSphere(transform.position + new Vector3(crashPointsNegPlatformSpeed[i].x, crashPointsNegPlatformSpeed[i].y, 0), 1);
			}

			//Draw a crosshair.
			Gizmos.color = Color.blue;
			Gizmos.DrawLine(transform.position+new Vector3(-20, 0, 0), transform.position+new Vector3(20, 0, 0));
			Gizmos.DrawLine(transform.position+new Vector3(0, -20, 0), transform.position+new Vector3(0, 50, 0));
		}
	}
	private void updatePlatformRotation() {
		if(rotationSettings == RotationSettings.NoRotation) {
			return;
		}
		
		// The slope is dy/dx converted to degrees; a vertical segment gives an infinite slope and
		// so 90 degrees.
		float degAngle = 180*Mathf.Atan(platform.polyLine.derivativeFromT(platformPosition))/Mathf.PI;
		if(rotationSettings == RotationSettings.RotateTowardsPlatformRotation) {
			// A factor of 0.5 closes half the gap each step.
			currentZRot += (degAngle-currentZRot)*rotationTweenFactor;
			transform.rotation = Quaternion.Euler(0, 0, currentZRot);
		} else if(rotationSettings == RotationSettings.RotationAsPlatformRotation) {
			transform.rotation = Quaternion.Euler(0, 0, degAngle);
		} else if(rotationSettings == RotationSettings.RotateTowardsStraight) {
			currentZRot += (0-currentZRot)*rotationTweenFactor;
			transform.rotation = Quaternion.Euler(0, 0, currentZRot);
		}
	}
	
}
