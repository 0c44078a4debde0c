/*
 * A short-lived pixel debris particle. It starts invisible, takes a random sprite, scale, colour
 * and speed on its first unpaused tick, and can slide along platforms until it falls off near an
 * end. When a lifetime is given, it fades out and is destroyed.
 */
using UnityEngine;

public class Pikselpartikkel : PhysicsComponent {

	public Sprite[] sprites;
	
	Color initColor;
	Vector2 initSpeed;
	bool initialized = false;
	bool doomed = false;
	int lifetime = 0;
	/// <summary>
	/// A value of -1 means no lifetime limit.
	/// </summary>
	int maxLifetime = -1;
	float minScale = 0.2f;
	float maxScale = 0.6f;
	
	void Awake(){
		// A zero scale hides the particle until the first FixedUpdate gives it a random scale.
		transform.localScale = Vector3.zero;
	}
	
	public void init(Color color, Vector2 speed){
		initColor = color;
		initSpeed = speed;
	}

	public void init(Color color, Vector2 speed, int life){
		init(color,speed);
		maxLifetime = life;
	}
	
	public void init(Color color, Vector2 speed, int life, float minScale, float maxScale){
		// The scale range is set before the base init, which only stores the colour and speed.
		maxLifetime = life;
		this.minScale = minScale;
		this.maxScale = maxScale;
		init(color,speed);
	}

	public void init(Color color, Vector2 speed, int life, float minScale, float maxScale, Vector2 acc){
		acceleration = acc;
		maxLifetime = life;
		this.minScale = minScale;
		this.maxScale = maxScale;
		init(color,speed);
	}
	
	public void init(Color color, Vector2 speed, int life, Vector2 acc){
		init(color,speed,life);
		acceleration = acc;
	}
	
	public override void platformCollision ()
	{
		// Bounce platforms, and landings within 8 units of either end of the polyline, detach the
		// particle and carry it on by its current speed.
		if(platform.isKind("sprett") || platformPosition < 8 || platformPosition > platform.polyLine.totalLength - 8)
		{
			platform = null;
			updatePosition(new Vector2(transform.position.x,transform.position.y) + speed);
		}else{
			transform.rotation = new Quaternion();
			platformSpeed = speed.x;
			// The particle slides at its landing x speed, and that speed decays by a factor of
			// 0.9.
			platformSpeedChangeFactor = 0.9f;
			if(!doomed)
			{
				doomed = true;
			}
		}
	}
	
	void FixedUpdate()
	{
		if(!FunGridManager.paused) {
		fixedUpdate();
		if(!initialized)
		{
			SpriteRenderer spriterender = GetComponent<SpriteRenderer>();
			spriterender.sprite = sprites[Random.Range(0, sprites.Length)];
			transform.localScale = Random.Range(minScale, maxScale) * Vector3.one;
			spriterender.color = initColor;
			speed.x = initSpeed.x;
			speed.y = initSpeed.y;
			rotationSpeed = Random.Range(4f,8f);
			initialized = true;
			platform = null;
			platformTouchPoint = new Vector2(0, Random.Range(-1f,1f));
		}
		if(platform != null)
		{
			if(platformPosition < 8 || platformPosition > platform.polyLine.totalLength - 8)
			{
				platform = null;
				// The particle drops 3 units below the platform and keeps its sliding speed
				// horizontally; the return skips the lifetime count for this tick.
				updatePosition(new Vector2(transform.position.x, transform.position.y - 3));
				speed = new Vector2(platformSpeed,0);
				return;
			}
		}
		
 		if(maxLifetime >= 0) {
  			lifetime++;
  			// For example, with life 20 the alpha is multiplied by 0.8 on ticks 16 to 20, and the
  			// particle is destroyed on tick 21.
  			if(lifetime > maxLifetime - 5) {
  				SpriteRenderer renderer = GetComponent<SpriteRenderer>();
  				renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, renderer.color.a * 0.8f);
  			}
  			if(lifetime > maxLifetime) {
  				Destroy(gameObject);
  			}
  		}
	}
	}
}
