/*
 * A thrown star flies with a gray trail and sticks where it lands on a platform. After that, each
 * physics tick checks it for hits on the twins and for TNT zones under its crash points. init must
 * run before the first FixedUpdate, because it supplies the launch speed and the twin array.
 */
using UnityEngine;

public class Ninjastjerne : PhysicsComponent
{

	Vector2 initSpeed;
	bool initialized;
	NinjaTwin[] twins;
	
	public void init(Vector2 speed){
		initSpeed = speed;
		// Finds every NinjaTwin in the scene once; the TNT branch uses entries 0 and 1 directly.
		twins = FindObjectsOfType(typeof(NinjaTwin)) as NinjaTwin[];
	}
	
	public override void platformCollision ()
	{
		rotationSpeed = 0;
		transform.rotation = new Quaternion();
		// Zero platform speed keeps the star stuck where it landed instead of sliding.
		platformSpeed = 0;
		Spawner.smokepartikkel(new Vector3(transform.position.x, transform.position.y, transform.position.z));
		SoundManager.PlaySound(SoundManager.SoundType.ButtonPress);
	}
	
	void FixedUpdate()
	{
		fixedUpdate();
		if(platform == null)
		{
			Spawner.trailpartikkel(new Vector3(transform.position.x, transform.position.y, transform.position.z), Color.gray, 12, 0.1f);
		}
		// The first tick only applies the launch speed and a spin of 4 to 8, so the hit and TNT
		// checks start on a later tick.
		if(!initialized)
		{
			speed.x = initSpeed.x;
			speed.y = initSpeed.y;
			rotationSpeed = Random.Range(4f,8f);
			initialized = true;
		}else if(platform != null){
			for(int i = 0; i < twins.Length; i++)
			{
				if(twins[i].starHit(new Vector2(transform.position.x,transform.position.y), this)){
					// Destroy takes effect at the end of the frame, so the loop still checks the
					// remaining twins.
					Destroy(gameObject);
					twins[i].screenshake += 3; 
				}
			}
			
			ZoneComponent zone = null;
			for(int p = 0; p < activeCrashPoints.Length; p++){
				if(FunGridManager.inZone(new Vector2(transform.position.x + activeCrashPoints[p].x, transform.position.y + activeCrashPoints[p].y), out zone) && zone.isKind("tnt"))
				{
					SoundManager.PlaySound(SoundManager.SoundType.TNTExplosion);
					twins[0].closeExplosion(new Vector2(zone.transform.position.x, zone.transform.position.y));
					twins[1].closeExplosion(new Vector2(zone.transform.position.x, zone.transform.position.y));
					Vector3 posOff = new Vector3(1, 0, 0);
					Vector3 posVar = new Vector3(1, 1, 0);
					Spawner.pikselpartikler(new Vector2(zone.transform.position.x, zone.transform.position.y), 120, posOff, posVar, new Vector2(-30, -30), new Vector2(30, 30));
					zone.transform.position = new Vector3(zone.transform.position.x, -10000, zone.transform.position.z);
				}
			}
			
		}
	}
	
}
