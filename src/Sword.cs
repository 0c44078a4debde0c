using UnityEngine;

/// <summary>
/// A sword thrown by a dying twin: it flies by the prefab's speed settings, sticks where it lands,
/// and strikes a twin it lands on (once).
/// </summary>
public class Sword : PhysicsComponent {
	NinjaTwin[] twins;
	bool hit = false;

	public void init(Vector2 speed) {
		this.speed = speed;
		twins = FindObjectsOfType(typeof(NinjaTwin)) as NinjaTwin[];
	}

	public override void platformCollision() {
		rotationSpeed = 0;
		transform.rotation = Quaternion.identity;
		platformSpeed = 0;
	}

	void FixedUpdate() {
		if(!FunGridManager.paused) {
			fixedUpdate();
			if(platform != null && !hit) {
				for(int i = 0; i < twins.Length; i++) {
					if(twins[i].swordHit(new Vector2(transform.position.x, transform.position.y), this)) {
						hit = true;
					}
				}
			}
		}
	}
}
