/*
 * Base for simple moving objects. Each physics step, unless FunGridManager.paused is set, it adds
 * an acceleration chosen by accelerationSettings to speed, scales speed by speedChangeFactor,
 * moves the transform by speed and turns it by rotationSpeed degrees about z. Values are per
 * physics step and are not scaled by time. kinds is a tag list tested by isKind.
 */
using UnityEngine;

public class FunGridComponent : MonoBehaviour {
	public string id;
	public string[] kinds;
	public enum AccelerationSettings {StandardAcceleration, SpeedYDependentAcceleration, SpeedXDependentAcceleration};
	public AccelerationSettings accelerationSettings;
	public Vector2 speed = new Vector2(0,0);
	public Vector2 acceleration = new Vector2(0,0);
	public Vector2 positiveSpeedXAcceleration = new Vector2(0,0);
	public Vector2 negativeSpeedXAcceleration = new Vector2(0,0);
	public Vector2 positiveSpeedYAcceleration = new Vector2(0,0);
	public Vector2 negativeSpeedYAcceleration = new Vector2(0,0);
	public Vector2 speedChangeFactor = new Vector2(1,1);
	public float rotationSpeed = 0f;

	public bool isKind(string kind) {
		for (int i=0; i<kinds.Length; i++) {
			if (kinds[i] == kind) {
				return true;
			}
		}
		return false;
	}
	
	void FixedUpdate () {
		if (!FunGridManager.paused) {
			updateSpeed();
			updatePosition();
			updateRotation();
		}
	}

	public void updateSpeed() {
		if (accelerationSettings == AccelerationSettings.StandardAcceleration) {
			speed += acceleration;
		} else if (accelerationSettings == AccelerationSettings.SpeedXDependentAcceleration) {
			// Zero speed counts as positive.
			if (speed.x >= 0) {
				speed += positiveSpeedXAcceleration;
			} else {
				speed += negativeSpeedXAcceleration;
			}
		} else if (accelerationSettings == AccelerationSettings.SpeedYDependentAcceleration) {
			if (speed.y >= 0) {
				speed += positiveSpeedYAcceleration;
			} else {
				speed += negativeSpeedYAcceleration;
			}
		}
		// The factor damps or amplifies speed each step. For example, 0.9 turns speed 10 into 9,
		// then 8.1.
		speed.x *= speedChangeFactor.x;
		speed.y *= speedChangeFactor.y;
	}
	
	public void updatePosition() {
		Vector3 v = new Vector3(transform.position.x+speed.x, transform.position.y+speed.y, transform.position.z);
		transform.position = v;
	}
	
	/// <summary>
	/// Sets an absolute position and keeps the current z.
	/// </summary>
	public void updatePosition(Vector2 nextPosition) {
		Vector3 v = new Vector3(nextPosition.x, nextPosition.y, transform.position.z);
		transform.position = v;
	}

	public void updateRotation() {
		// Degrees per physics step, about the z axis.
		transform.Rotate(Vector3.forward, rotationSpeed);
	}
}
