/*
 * Simulates a single blood droplet that flies, lands on platforms and may splash smaller droplets.
 * init stores a launch speed, and FixedUpdate copies it into speed on the first unpaused physics
 * step. platformCollision decides whether a contact is ignored or becomes a hit that may spawn
 * child drops.
 */
using UnityEngine;

public class BloodDrop: PhysicsComponent {
	private Vector2 initSpeed = new Vector2(0, 0);
	/// <summary>
	/// bigdrop starts true and only the scaled init overload clears it, so drops created with the
	/// one-argument init splash at full rate.
	/// </summary>
	private bool initialized = false, bigdrop = true;
    public BloodDrop bloodDropPrefab;
    public Animator animator;

    // Use this for initialization
    void Start() {
        animator.Play("bloodair");
    }

    public void init(Vector2 speed) {
        initSpeed = speed;
        animator.Play("bloodair");
    }
    public void init(Vector2 speed, float scale)
    {
        initSpeed = speed;
        this.transform.localScale = new Vector3(scale, scale, 1);
        animator.Play("bloodair");
        bigdrop = false;
    }

    public override void platformCollision() {
        // Contacts with sprett platforms, or within 8 units of either end of the platform's line,
        // are dropped: the drop detaches and moves on by its current speed instead of landing.
        if (platform.isKind("sprett") || platformPosition < 8 || platformPosition > platform.polyLine.totalLength - 8)
        {
            platform = null;
            updatePosition(new Vector2(this.transform.position.x, this.transform.position.y) + speed);
        }
        else
        {
            animator.Play("bloodhit");
            platformSpeedChangeFactor = 0.5f;
            // Random.Range with ints excludes its upper bound, so 0 to 3 child drops spawn. Small
            // drops splash only on a 1-in-10 roll, which gives on average 0.1 × 1.5 = 0.15 new
            // drops each.
            if (bigdrop)
            {
                blood(new Vector2(this.transform.position.x, this.transform.position.y), Random.Range(0, 4), new Vector2(-5, 3), new Vector2(5, 9));
            }
            else if (Random.Range(0, 10)==0)
            {
                blood(new Vector2(this.transform.position.x, this.transform.position.y), Random.Range(0, 4), new Vector2(-5, 3), new Vector2(5, 9));
            }
        }

    }

    void FixedUpdate() {
        //If the game isn't paused, we handle physics of the drop
        if(!FunGridManager.paused) {
            fixedUpdate();
    
            // Speed is set here rather than in init, so it takes effect only once the game is
            // unpaused, after fixedUpdate has already run for this step.
            if(!initialized) {
                platform = null;
                speed.x = initSpeed.x;
                speed.y = initSpeed.y;
                initialized = true;
                platformTouchPoint = new Vector2(0, Random.Range(-1.0f, 1.0f));
            }

        }
    }

    void blood(Vector2 pos, int particles, Vector2 minSpeed, Vector2 maxSpeed)
    {
        for (int i = 0; i < particles; i++)
        {
            // Children appear 10 units above the impact at half scale, with an x speed between -5
            // and 5 and a y speed between 3 and 9.
            BloodDrop drop = (BloodDrop)Instantiate(bloodDropPrefab, new Vector3(pos.x, pos.y+10, 0.0f), Quaternion.identity);
            drop.init(new Vector2 (Random.Range(minSpeed.x, maxSpeed.x), Random.Range(minSpeed.y, maxSpeed.y)), 0.5f);
        }
    }
}
