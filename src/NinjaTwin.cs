/*
 * Drives one of two player ninjas that run across platforms: it places the ninja at the start,
 * handles jumps, landings, hits and pickups, and reports jumps, deaths and scores to Scorekeeping.
 * The base PhysicsComponent moves the body in fixedUpdate() and calls platformCollision and
 * offPlatform on landing and leaving a platform, and obstacleCollision on a crash. Each twin keeps
 * a reference to the other, so one death freezes the survivor through brotherDied, and TNT blasts
 * hit both. Per fixed step, FixedUpdate counts down the ghost timer, the jump buffer and the air
 * time, then checks pickups, trails, dust and the shadow. LateUpdate swaps sprite sheets for the
 * ghost look and stores the position in static fields so the next Start can put dust there.
 */
using UnityEngine;

public class NinjaTwin : PhysicsComponent
{
    public TrailRenderer trail;
    public TrailRenderer trailGhost;
    /// <summary>
    /// Trail lifetimes in seconds: ground, normal air and double-jump air. FixedUpdate blends
    /// between them over the matching change times below.
    /// </summary>
    public float trailTimeGround = 0f;
    public float trailTimeAir = 0.6f;
    public float trailTimeDouble = 1.2f;
    public float trailJumpChangeTime = 0.5f;
    public float trailDoubleJumpChangeTime = 0.5f;
    public float trailLandChangeTime = 0.5f;
    public float jumpY = 20f;

    /// <summary>
    /// Seconds spent in the current phase (jump, double jump, run), used as the blend progress for
    /// trail.time. Each is reset to zero when another phase starts.
    /// </summary>
    private float jumpTime = 0f;
    private float doubleJumpTime = 0f;
    private float runTime = 0f;
    /// <summary>
    /// Trail lifetime at the last airborne step, so the blend back to trailTimeGround after landing
    /// starts from where the air blend stopped.
    /// </summary>
    private float lastAirTrailTime = 0f;

    public Animator animator;

    public bool dead = false;
    private bool brotherDead = false;

    /// <summary>
    /// Jump buffer in fixed steps: a press that can't jump sets it to 4, FixedUpdate lowers it each
    /// step, and a landing while it is still positive jumps at once.
    /// </summary>
    private int graceJumpValue = 0;
    /// <summary>
    /// Fixed steps since leaving the ground. offPlatform sets it to 0 and a jump sets it to 10;
    /// jump allows a first jump while it is below 4 and a double jump once it reaches 13.
    /// </summary>
    private int airTimeValue = 0;

    private NinjaTwin brother;

    public GameObject shadow;

    public int twinNumber;

    /// <summary>
    /// Ghost power countdown in fixed steps: 300 on pickup, lowered once per FixedUpdate; while
    /// above zero, obstacle collisions are off and the trail is the ghost one.
    /// </summary>
    private int ghostValue = 0;
    /// <summary>
    /// "_g" while the ghost power is on, empty otherwise. LateUpdate compares it with
    /// lastGhostString to know when to reload sprites.
    /// </summary>
    private string ghostString = string.Empty;
    private string lastGhostString = string.Empty;

    /// <summary>
    /// Static, so these keep each twin's last position from LateUpdate after the scene reloads.
    /// Start spawns dust there unless the value is still Vector3.zero.
    /// </summary>
    public static Vector3 lastpos0 = Vector3.zero;
    public static Vector3 lastpos1 = Vector3.zero;

    private AudioObject steps;
    private int starsPicked = 0;
    private int ghostsPicked = 0;

    /// <summary>
    /// Set on the first jump or a bounce and cleared by the double jump or a landing, so only one
    /// double jump is possible per time in the air.
    /// </summary>
    private bool doubleJump = true;
    private NinjaLevel level;

    private SpriteRenderer sprite;

    private bool firstJump = false;

    public bool levelIsCompleted = false;

    private CamTarget camTarget;
    public bool intropause = true;

    /// <summary>
    /// The platform landed on most recently. It keeps its value after the ninja runs off, so ice
    /// and icebreaker rules still apply in the air.
    /// </summary>
    private PlatformComponent lastPlatform;
    private bool drowned = false;
    private bool runoff = false;
    private bool doubleJumping = false;
    private bool idleLeftAfterFollowSword = false;

    public float screenshake;

    public string spriteSheetName;
    public string ghostSheetName;

    public bool initialized = false;

    /// <summary>
    /// Always false, so every !turnoff() check below passes and the trail is enabled.
    /// </summary>
    private bool turnoff(){
		return false;
	}

    void Start()
    {
		// Puts both trails on the twins' sorting layer, with the ghost trail drawn above the
		// normal one.
		trail.sortingLayerName = "ForanTwins";
		trail.sortingOrder = 1000;

		trailGhost.sortingLayerName = "ForanTwins";
		trailGhost.sortingOrder = 1004;

        FunGridManager.paused = false;
        level = GameObject.FindObjectOfType<NinjaLevel>();
        camTarget = GameObject.FindObjectOfType<CamTarget>();
        sprite = GetComponentInChildren<SpriteRenderer>();
        // Gravity is 1.5 per step while rising and 3 while falling (SpeedYDependentAcceleration).
        // willLandInNUpdates uses the falling value for its forecast.
        positiveSpeedYAcceleration = new Vector2(0, -1.5f);
        negativeSpeedYAcceleration = new Vector2(0, -3f);
        speed = new Vector2(12, 1);
        // Replaces the inspector value of jumpY, so every jump starts at 25 up.
        jumpY = 25;
        doubleJump = true;
        firstJump = false;

        accelerationSettings = FunGridComponent.AccelerationSettings.SpeedYDependentAcceleration;

        // The code indexes twins[0] and twins[1], so the scene needs at least two NinjaTwin
        // objects, and the brother is the first other than this one.
        NinjaTwin[] twins = Object.FindObjectsOfType(typeof(NinjaTwin)) as NinjaTwin[];
        if (twins[0] == this)
        {
            brother = twins[1];
        }
        else
        {
            brother = twins[0];
        }

        // The twin further right becomes twinNumber 0. Both are then moved to fixed start points,
        // with twin 0 at -5150 and twin 1 at -5450.
        if (transform.position.x > brother.transform.position.x)
        {
            // Five dust puffs where this twin was when the previous run ended, as stored in
            // LateUpdate.
            if (lastpos0 != Vector3.zero)
            {
                Spawner.jumpDustParticle(Vector3.zero + lastpos0);
                Spawner.jumpDustParticle(Vector3.zero + lastpos0);
                Spawner.jumpDustParticle(Vector3.zero + lastpos0);
                Spawner.jumpDustParticle(Vector3.zero + lastpos0);
                Spawner.jumpDustParticle(Vector3.zero + lastpos0);
            }

            twinNumber = 0;
            transform.position = new Vector3(-5150, 95, 0);
        }
        else
        {
            if (lastpos1 != Vector3.zero)
            {
                Spawner.jumpDustParticle(Vector3.zero + lastpos1);
                Spawner.jumpDustParticle(Vector3.zero + lastpos1);
                Spawner.jumpDustParticle(Vector3.zero + lastpos1);
                Spawner.jumpDustParticle(Vector3.zero + lastpos1);
                Spawner.jumpDustParticle(Vector3.zero + lastpos1);
            }

            twinNumber = 1;
            transform.position = new Vector3(-5450, 95, 0);
        }

        Vector2 pos = new Vector2(transform.position.x, transform.position.y);
        Vector2 collisionPointPosition = Vector2.zero;
        PlatformComponent platform;
        float platformPosition;
        // Casts 100 units straight down from the start point. If a platform is hit, the ninja
        // snaps onto it and stands frozen on the first run frame (animator speed 0) until
        // FixedUpdate sets the speed after the intro.
        FunGridManager.platformCollision(pos, pos - new Vector2(0, 100), out collisionPointPosition, out platform, out platformPosition);
        if(platform != null){
            this.platform = platform;
            this.platformPosition = platformPosition;
            transform.position = new Vector3(collisionPointPosition.x, collisionPointPosition.y, 0);
            animator.Play("run");
            animator.speed = 0;
			// Starts the ground speed at the run speed of 12 set above.
			platformSpeed = speed.x;
        }

        initialized = true;
    }

    /// <summary>
    /// Crash into an obstacle: a living ninja gets shake, loses stars and may bleed, then die is
    /// called even if already dead, so the sword-throw and crash-animation rules in die apply.
    /// </summary>
    public override void obstacleCollision(ObstacleComponent obstacle, Vector2 crashPoint)
    {
        SoundManager.PlaySound(SoundManager.SoundType.NinjaCollided1);

        if (!dead)
        {
            screenshake += 40f;
            throwStars();

			if (PrefsManager.getBoolPrefValue("pref_blood_enabled") && !level.tutorialLevel)
            {
                Spawner.burst(new Vector3(crashPoint.x, crashPoint.y, 0f), Color.red);
            }
        }
        
        // die returns at once after its first call except for the trail and collision reset, so
        // hitting again while dead only adds the particles and knockback below.
        die(true, "crashUp");

        {
            Color kindColor = Color.cyan;

            if (obstacle.isKind("TheKloss"))
            {
                kindColor = Color.gray;
            }
            else if (obstacle.isKind("homelandground"))
            {
                kindColor = Color.red;
            }
            else if (obstacle.isKind("tutorialground"))
            {
                kindColor = Spawner.tutorialgroundColor;
            }
            else if (obstacle.isKind("forestground"))
            {
                kindColor = Color.green;
            }
            else if (obstacle.isKind("wood"))
            {
                kindColor = Color.yellow;
            }
            else if (obstacle.isKind("underground"))
            {
                kindColor = Color.black;
            }
            else if (obstacle.isKind("ice"))
            {
                kindColor = new Color(.8f, .8f, 1f);
            }
            else if (obstacle.isKind("icebreaker"))
            {
                kindColor = Color.white;
                // An icebreaker obstacle shatters: ice particles spawn and its parent is moved to
                // x -10000, out of play.
                iceBreak(obstacle.transform.position.x, obstacle.transform.position.y);
                obstacle.transform.parent.transform.position = new Vector3(-10000, 0, 0);
            }

            // Pixel particles take the obstacle's first kind and a speed within ±5 of the ninja's
            // current speed.
            if (obstacle.kinds.Length > 0)
            {
                Spawner.pikselpartikler(crashPoint, 10, obstacle.kinds[0], new Vector2(speed.x - 5, speed.y - 5), new Vector2(speed.x + 5, speed.y + 5));
            }
            else
            {
                Debug.Log("missing obstacle.kinds");
                Spawner.pikselpartikler(crashPoint, 10, string.Empty, new Vector2(speed.x - 5, speed.y - 5), new Vector2(speed.x + 5, speed.y + 5));
            }
        }

        // A fast ninja (ground speed above 4 either way) is knocked off the platform at 90% of
        // that speed with 10 up. Otherwise ground speed stops and the air speed is cut to 80%,
        // e.g. 12 becomes 9.6.
        if(platform != null && Mathf.Abs(platformSpeed) > 4){
            platform = null;
            speed = new Vector2(platformSpeed * 0.9f, 10);
        }else{
            platformSpeed = 0;
            speed = new Vector2(speed.x * 0.8f, speed.y);
        }
    }

    /// <summary>
    /// Ends the run for this twin. Nothing happens once the level is complete. The trail is hidden
    /// and obstacle collisions come back on every call, but the death effects, animation choice and
    /// game-over work run only on the first call, guarded by dead.
    /// </summary>
    public void die(bool throwSword, string dieAnim)
    {
        if (levelIsCompleted)
        {
            return;
        }

        trail.gameObject.SetActive(false);
        noObstacleCollisions = false;
		// Makes sure the sprite is visible on death.
		sprite.GetComponent<Renderer>().enabled = true;

        if (!dead)
        {
            if (!level.tutorialLevel)
            {
                SoundManager.PlayDieMusic(Scorekeeping.currentLevel.worldNumber);
            }

            dead = true;

			if (throwSword && PrefsManager.getBoolPrefValue("pref_blood_enabled") && !level.tutorialLevel)
            {
                Spawner.sword(new Vector3(transform.position.x - 10f, transform.position.y + 20f, 0f), new Vector2(-10f, 15f), new Vector2(-5f, 25f));
            }

            stepSoundStop();

            // Crash animations need speed: at speed magnitude below 3, "crashTop" and "crashUp"
            // become "crashGround", and any other animation plays as asked.
            if (speed.magnitude < 3f)
            {
                if (dieAnim == "crashTop" || dieAnim == "crashUp")
                {
                    Debug.Log("crashGround2");
                    animator.Play("crashGround");
                }
                else
                {
                    animator.Play(dieAnim);
                }
            }
            else
            {
                animator.Play(dieAnim);
            }

            // Tells the other twin, which stops it running. Its brotherDead flag also blocks its
            // jumps.
            brother.brotherDied();

            if (level.tutorialLevel)
            {
                Scorekeeping.gameover = true;
                Scorekeeping.Instance.reload(3);
            }
            else
            {
                Scorekeeping.gameOver();

                if (Scorekeeping.record)
                {
                    GameObject ri = GameObject.Find("RecordIndicator");

                    if (ri != null)
                    {
                        int recordInt = Scorekeeping.getRecordInt();
						// Places the record marker at the record's percentage of the level length.
						// With startX 0, endX 1000 and record 40, x is 400. At 0 or below, or 100
						// and above, the marker goes to x -10000.
						float x = level.startX + Mathf.Min(100, recordInt) * (level.endX - level.startX) / 100f;

                        if (recordInt <= 0 || recordInt >= 100)
                        {
                            x = -10000f;
                        }

                        RecordIndicator record = ri.GetComponent<RecordIndicator>();

                        // Only the twin that dies first shows the new-record effect, because the
                        // second one already has brotherDead set.
                        if (record != null && !brotherDead)
                        {
                            record.recordNew();
                        }

                        ri.transform.position = new Vector3(x, ri.transform.position.y, ri.transform.position.z);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hit test for a sword: the hit point must lie within 25 units across and 10 up or down of the
    /// ninja's position. A living ninja dies without throwing a sword, and a dead one only replays
    /// the hit pose. Returns true if it was a hit, so the caller can react.
    /// </summary>
    public bool swordHit(Vector2 hitpoint, Sword sword)
    {
        bool swordHit = false;
        {
            if (Mathf.Abs(hitpoint.x - transform.position.x) < 25)
            {
                if (Mathf.Abs(hitpoint.y - transform.position.y) < 10)
                {
                    if (dead)
                    {
                        animator.Play("swordhitDown");
                    }
                    else
                    {
                        die(false, "swordhitUp");
                        throwStars();
                    }

                    screenshake += 20f;
                    SoundManager.PlaySound(SoundManager.SoundType.SwordHit);
                    SoundManager.PlaySplat();
                    // Sets the sword's platform touch point 10 below its origin and stops this
                    // ninja's ground speed.
                    sword.platformTouchPoint = new Vector2(0, -10f);
                    platformSpeed = 0;
                    Spawner.blood(hitpoint, 50, new Vector2(-5, 6), new Vector2(5, 15));
                    swordHit = true;
                }
            }
        }

        return swordHit;
    }

    /// <summary>
    /// Like swordHit but with a taller box (50 units up or down), and the star is disabled on a
    /// hit.
    /// </summary>
    public bool starHit(Vector2 hitpoint, Ninjastjerne star)
    {
        if (Mathf.Abs(hitpoint.x - transform.position.x) < 25)
        {
            if (Mathf.Abs(hitpoint.y - transform.position.y) < 50)
            {
                if (dead)
                {
                    animator.Play("swordhitDown");
                }
                else
                {
                    die(false, "swordhitUp");
                    throwStars();
                }

                screenshake += 20f;
                SoundManager.PlaySound(SoundManager.SoundType.SwordHit);
                platformSpeed = 0;
                Spawner.blood(hitpoint, 50, new Vector2(-5, 6), new Vector2(5, 15));
                star.enabled = false;

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Handles a press. During the intro a press only skips it. Otherwise, with both twins alive
    /// and the ninja between startX and endX, it tries a ground jump, then a double jump, and if
    /// neither is allowed it starts the jump buffer. noLogg skips the score and achievement counts.
    /// </summary>
    public void jump(bool continousPress, bool noPress, bool noLogg = false)
    {
        if(intropause){
            camTarget.skipIntro();
            return;
        }

        if (dead == false && brotherDead == false)
        {
            if (transform.position.x >= level.startX)
            {
                if (transform.position.x <= level.endX)
                {
                    // A ground jump needs a platform, or fewer than 4 steps since running off one.
                    // Because && binds before ||, this reads (airborne and airTimeValue < 4) or
                    // grounded.
                    if (platform == null && airTimeValue < 4 || platform != null)
                    {
                        // No jump of any kind while the last platform landed on is ice. That holds
                        // while sliding on it and after sliding off it, until the next landing
                        // somewhere else.
                        if(lastPlatform != null && lastPlatform.isKind("ice")){
                            return;
                        }

                        // Jumping off an icebreaker shatters it and moves it out of play.
                        if(platform != null && platform.isKind("icebreaker")){
                            iceBreak(platform.transform.position.x, platform.transform.position.y);
                            platform.transform.parent.transform.position = new Vector3(-10000, 0, 0);
                        }

                        Spawner.jumpDustParticle(Vector3.zero + transform.position);
                        Spawner.jumpDustParticle(Vector3.zero + transform.position);
                        Spawner.jumpDustParticle(Vector3.zero + transform.position);
                        Spawner.jumpDustParticle(Vector3.zero + transform.position);
                        Spawner.jumpDustParticle(Vector3.zero + transform.position);

                        if (!noLogg)
                        {
                            // Twin 0 counts as the right jump and twin 1 as the left one.
                            if (twinNumber == 0)
                            {
                                Scorekeeping.rightJump();
                                Scorekeeping.currentLevel.levelAchievements.FirstNinjaJumped();
                            }
                            else
                            {
                                Scorekeeping.currentLevel.levelAchievements.SecondNinjaJumped();
                                Scorekeeping.leftJump();
                            }
                        }

                        // Setting air time to 10 closes the window for a second ground jump (10 is
                        // not below 4) and starts the count toward the double jump threshold of
                        // 13.
                        airTimeValue = 10;
                        platform = null;
                        firstJump = true;
                        // The jump keeps the current ground speed across and starts at jumpY up.
                        speed = new Vector2(platformSpeed, jumpY);
                        animator.Play("jumpUpLoop");
                        stepSoundStop();
                        SoundManager.PlaySound(SoundManager.SoundType.Jump);
                    }
                    else if (doubleJump && platform == null && firstJump && continousPress == false && airTimeValue >= 4 + 9 && !willLandInNUpdates(4))
                    {
                        if (!noLogg)
                        {
                            if (twinNumber == 0)
                            {
                                Scorekeeping.currentLevel.levelAchievements.FirstNinjaJumped();
                                Scorekeeping.currentLevel.levelAchievements.FirstNinjaDoubleJumped();
                            }
                            else
                            {
                                Scorekeeping.currentLevel.levelAchievements.SecondNinjaJumped();
                                Scorekeeping.currentLevel.levelAchievements.SecondNinjaDoubleJumped();
                            }
                        }

                        doubleJumping = true;
                        SoundManager.PlaySound(SoundManager.SoundType.DoubleJump);
                        // Keeps the horizontal speed and resets vertical speed to jumpY.
                        speed = new Vector2(speed.x, jumpY);
                        animator.Play("Salto");
                        firstJump = false;
                    }
                    else
                    {
                        // Buffers the press. If platformCollision runs within about 4 fixed steps,
                        // it calls jump again.
                        graceJumpValue = 4;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Predicts whether a falling, airborne ninja will touch a platform within n fixed steps. It
    /// steps a copy of position and speed with the falling gravity and casts each step's segment
    /// against the platforms. It returns false when rising or grounded.
    /// </summary>
    bool willLandInNUpdates(int n)
    {
        Vector2 pos = new Vector2(transform.position.x, transform.position.y);
        Vector2 speed = new Vector2(this.speed.x, this.speed.y);
        // Falling, so the falling acceleration applies.
        Vector2 da = new Vector2(this.negativeSpeedYAcceleration.x, negativeSpeedYAcceleration.y);
        Vector2 collicionPoint;
        PlatformComponent crashPlatform;
        float platformPosition;

        if (this.speed.y < 0 && platform == null)
        {
            // The loop counts n itself down to zero, so it runs n times. i is not used.
            for(int i = n; n > 0; n--)
            {
                FunGridManager.platformCollision(pos, pos + speed, out collicionPoint, out crashPlatform, out platformPosition);
                if (crashPlatform != null)
                {
                    return true;
                }

                // Gravity is applied after the cast, so each cast uses the speed of that step
                // before it changes.
                speed += da;
                pos += speed;
            }
        }

        return false;
    }

    public void jumpTapEnd()
    {
    }

    /// <summary>
    /// Runs on landing. It records the platform and clears the air flags. Underground, ice, box and
    /// bounce platforms get their own handling; a bounce leaves right away. A dead ninja crashes
    /// and slides, a ninja whose brother is dead skids to a stop, and a living one either takes a
    /// buffered jump or starts running.
    /// </summary>
    public override void platformCollision()
    {
        lastPlatform = platform;
        doubleJumping = false;
        firstJump = false;
        runoff = false;
        Spawner.jumpDustParticle(Vector3.zero + transform.position);
        Spawner.jumpDustParticle(Vector3.zero + transform.position);
        Spawner.jumpDustParticle(Vector3.zero + transform.position);
        Spawner.jumpDustParticle(Vector3.zero + transform.position);
        Spawner.jumpDustParticle(Vector3.zero + transform.position);

        // Underground platforms set the ground speed to 12.
        if (platform.isKind("underground"))
        {
            Scorekeeping.wasUnderground();
            platformSpeed = 12;
        }
        else if (platform.isKind("ice"))
        {
            animator.Play("skid");
        }
        else if (platform.isKind("TheKloss"))
        {
            Scorekeeping.landedOnABox();
        }
        else if (platform.isKind("sprett"))
        {
            Scorekeeping.landedOnASprett();
            Animator[] sprettAnimators = platform.GetComponentsInChildren<Animator>();
            
            for(int i = 0; i < sprettAnimators.Length; i++){
                sprettAnimators[i].Play("sprett");
            }

            // Bounce platform: the ninja leaves it at once with vertical speed reversed, so
            // landing at -40 sends it up at 40. Speeds above 35 play the stronger sound. The early
            // return skips the landing effects below.
            airTimeValue = 10;
            platform = null;
            firstJump = true;
            speed = new Vector2(platformSpeed, speed.y * -1);

            if (speed.y > 35)
            {
                SoundManager.PlaySound(SoundManager.SoundType.Sprettsopp2);
            }
            else
            {
                SoundManager.PlaySound(SoundManager.SoundType.Sprettsopp1);
            }

            if (dead)
            {
                screenshake += speed.y * 0.5f;
                animator.Play("crashTop");
            }
            else
            {
                screenshake += speed.y * 0.3f;
                animator.Play("jumpUpLoop");
            }

            return;
        }

        if (dead)
        {
            SoundManager.PlaySound(SoundManager.SoundType.NinjaLanded1);

            Color[] kindColors = new Color[]{ Color.cyan };

            if (platform.isKind("TheKloss"))
            {
                kindColors = new Color[] { Color.gray };
            }
            else if (platform.isKind("tutorialground"))
            {
                kindColors = new Color[] { Spawner.tutorialgroundColor };
            }
            else if (platform.isKind("homelandground"))
            {
                kindColors = new Color[] { new Color(1f, .4f, .5f) };
            }
            else if (platform.isKind("forestground") | platform.isKind("underground"))
            {
                kindColors = new Color[] { Color.yellow };
            }
            else if (platform.isKind("arcticground"))
            {
                kindColors = new Color[] { new Color(1f, 1f, 1f) };
            }
            else if (platform.isKind("ice"))
            {
                kindColors = new Color[] { new Color(.8f, .8f, 1f) };
            }

            // Dirt particles at the touch point, fanned out from half the landing speed with the
            // vertical part reversed.
            if (platform.kinds.Length > 0)
            {
                    Spawner.pikselpartikler(new Vector2(transform.position.x + platformTouchPoint.x, transform.position.y + platformTouchPoint.y + 1), Random.Range(6, 10), platform.kinds[0], new Vector2(speed.x * 0.5f - 5, -speed.y * 0.5f - 3), new Vector2(speed.x * 0.5f + 5, -speed.y * 0.5f + 3));
            }

            // A dead ninja keeps its horizontal speed as ground speed and slides, slowed by the
            // 0.8 change factor. Landing speed.y is negative, so -0.5 times it adds shake.
            platformSpeed = speed.x;
            platformSpeedChangeFactor = 0.8f;
            animator.Play("crashGround");
            screenshake += speed.y * -0.5f;
        }
        else if (brotherDead)
        {
            animator.Play("skid");
            stepSoundStop();
            platformSpeedChangeFactor = 0.8f;
            screenshake += speed.y * -0.3f;
        }
        else
        {
            screenshake += speed.y * -0.3f;

            if (graceJumpValue > 0)
            {
                // Buffered press from jump: it jumps on the step it lands, and since noLogg is
                // false the jump is counted as usual.
                jump(false, true, false);
            }
            else if(!platform.isKind("ice"))
            {
                // Each landing starts the run cycle at a random point, so the twins don't run in
                // step. On ice the skid set above keeps playing.
                animator.Play("run", 0, Random.Range(0f, 1f));
                stepSound();
            }
        }
    }

    /// <summary>
    /// Spreads 100 particles in three shades of white to pale blue, with speeds up to 30 in any
    /// direction.
    /// </summary>
    private void iceBreak(float posX, float posY){
        Spawner.pikselpartikler(new Vector2(posX, posY), 100, new Color[]{ new Color(1f, 1f, 1f), new Color(.9f, .9f, 1f), new Color(.8f, .8f, 1f) }, new Vector2(-30, -30), new Vector2(30, 30));
    }

    /// <summary>
    /// Runs on leaving a platform. An icebreaker shatters once left. A living ninja starts the
    /// 4-step window for a late ground jump by setting air time to 0.
    /// </summary>
    public override void offPlatform()
    {
        if(lastPlatform != null && lastPlatform.isKind("icebreaker")){
            iceBreak(lastPlatform.transform.position.x, lastPlatform.transform.position.y);
            lastPlatform.transform.parent.transform.position = new Vector3(-10000, 0, 0);
        }

        {
            if (dead)
            {
                animator.Play("crashTop");
            }
            else
            {
                runoff = true;
                animator.Play("jumpDown");
                airTimeValue = 0;
            }
        }
    }

    /// <summary>
    /// Called by the other twin's die. A living ninja on a platform skids to a stop. Jumps stay
    /// blocked from now on because jump checks brotherDead.
    /// </summary>
    public void brotherDied()
    {
        brotherDead = true;

        if (platform != null && !dead)
        {
            platformSpeedChangeFactor = 0.8f;
            animator.Play("skid");
            stepSoundStop();
        }
    }

    public void closeExplosion(Vector2 p)
    {
        // Euclidean distance from the blast point, with a 200-unit radius.
        if (Mathf.Sqrt((p.x - transform.position.x) * (p.x - transform.position.x) + (p.y - transform.position.y) * (p.y - transform.position.y)) < 200)
        {
            die(true, "crashUp");
            throwStars();
            // Throws the ninja away from the blast with 12 to 24 up. The further away it is, the
            // less it is pushed across: with side 100 (right of the blast), speed.x is 18 - 10 -
            // 0..2, so 6 to 8. With side -100, it is -8 to -6. A ninja right of the blast is also
            // mirrored by flipping scale.x.
            speed.y = 12 + Random.Range(0f, 12f);
            float side = transform.position.x - p.x;

            if (side > 0)
            {
                Vector3 scale = transform.localScale;
                scale.x *= -1;
                transform.localScale = scale;
                speed.x = 18 - 0.1f * side - Random.Range(0f, 2f);
            }
            else
            {
                speed.x = -18 - 0.1f * side + Random.Range(0f, 2f);
            }

            platform = null;
        }
    }

    /// <summary>
    /// Nine smoke puffs in a cross and diagonal pattern around the point, 10 and 20 units out.
    /// </summary>
    private void smoke(Vector3 smokepos)
    {
        Spawner.smokepartikkel(new Vector3(smokepos.x, smokepos.y, smokepos.z));
        Spawner.smokepartikkel(new Vector3(smokepos.x, smokepos.y + 10, smokepos.z));
        Spawner.smokepartikkel(new Vector3(smokepos.x, smokepos.y - 10, smokepos.z));
        Spawner.smokepartikkel(new Vector3(smokepos.x - 10, smokepos.y, smokepos.z));
        Spawner.smokepartikkel(new Vector3(smokepos.x + 10, smokepos.y, smokepos.z));
        Spawner.smokepartikkel(new Vector3(smokepos.x + 20, smokepos.y - 20, smokepos.z));
        Spawner.smokepartikkel(new Vector3(smokepos.x + 20, smokepos.y + 20, smokepos.z));
        Spawner.smokepartikkel(new Vector3(smokepos.x - 20, smokepos.y + 20, smokepos.z));
        Spawner.smokepartikkel(new Vector3(smokepos.x - 20, smokepos.y - 20, smokepos.z));
    }

    /// <summary>
    /// Tests each active crash point (an offset from the ninja) against zones. It sets off TNT or
    /// mines, triggers bounce boards, and picks up ghosts and stars. Used zones are moved far below
    /// the level instead of being destroyed.
    /// </summary>
    private void checkCrashPoints()
    {
        ZoneComponent zone = null;

        for (int i = 0; i < activeCrashPoints.Length; i++)
        {
            if (FunGridManager.inZone(new Vector2(transform.position.x + activeCrashPoints[i].x, transform.position.y + activeCrashPoints[i].y), out zone))
            {
                if (zone.isKind("tnt") || zone.isKind("mine"))
                {
                    {
                        // TNT and mines only go off while the ghost power is off. The blast hits
                        // both twins. continue skips the other zone checks for this crash point.
                        // While in ghost form the zone stays in place.
                        if (ghostValue == 0)
                        {
                            SoundManager.PlaySound(SoundManager.SoundType.TNTExplosion);
                            screenshake += 100;
                            closeExplosion(new Vector2(zone.transform.position.x, zone.transform.position.y));
                            brother.closeExplosion(new Vector2(zone.transform.position.x, zone.transform.position.y));
                            Spawner.pikselpartikler(new Vector2(zone.transform.position.x, zone.transform.position.y), 120, new Color[]{ new Color(1f, .5f, 0), new Color(.9f, .9f, .9f), new Color(.6f, .6f, .6f) }, new Vector2(-30, -30), new Vector2(30, 30));
                            Spawner.explosion(zone.transform.position);
                            smoke(new Vector3(zone.transform.position.x, zone.transform.position.y, zone.transform.position.z));
                            zone.transform.position = new Vector3(zone.transform.position.x, -10000, zone.transform.position.z);
                            continue;
                        }
                    }
                }

                // A bounce board zone only acts while grounded. It lifts the ninja 85 units and
                // starts a full jump, which also allows a double jump.
                if (zone.isKind("sprett") && platform != null)
                {
                    Animator animator = zone.GetComponentInParent<Animator>();
                    animator.Play("sprett", 0, 0);
                    transform.position = new Vector3(transform.position.x, transform.position.y + 85, transform.position.z);

                    airTimeValue = 10;
                    platform = null;
                    firstJump = true;
                    speed = new Vector2(platformSpeed, jumpY);
                    this.animator.Play("jumpUpLoop");
                    stepSoundStop();
                    SoundManager.PlaySound(SoundManager.SoundType.Sprettbrett);
                    SoundManager.PlaySound(SoundManager.SoundType.DoubleJump);
                }
                else if (zone.isKind("ghost") && ghostValue < 5)
                {
                    Scorekeeping.ghostpick(twinNumber);
                    Spawner.smokepartikkel(new Vector3(zone.transform.position.x, zone.transform.position.y, zone.transform.position.z));
                    Spawner.pikselpartikler(new Vector2(zone.transform.position.x, zone.transform.position.y), 25, Color.white, new Vector2(-10, -10), new Vector2(10, 10), 14, Vector2.zero);
                    Spawner.burst(zone.transform.position, Color.white);
                    zone.transform.position = new Vector3(zone.transform.position.x, -1000, zone.transform.position.z);

                    ghostValue = 300;
                    ghostsPicked++;
                    noObstacleCollisions = true;
                    ghostString = "_g";
                }
                else if (zone.isKind("star"))
                {
                    Scorekeeping.starpick(twinNumber);
                    starsPicked++;
                    Spawner.burst(new Vector2(zone.transform.position.x, zone.transform.position.y), Color.yellow);
                    zone.transform.position = new Vector3(zone.transform.position.x, -10000, zone.transform.position.z);
                }
            }
        }
    }

	public void levelCompleted(){
		platformSpeed = 0;
		speed = Vector2.zero;
		acceleration = Vector2.zero;
		levelIsCompleted = true;
	}

    /// <summary>
    /// Losing stars only resets this ninja's count.
    /// </summary>
    private void throwStars()
    {
        starsPicked = 0;
    }

    private void stepSound()
    {
    }

    public void stepSoundStop()
    {
    }

    private void stepSoundUpdate()
    {
    }

    /// <summary>
    /// Per-step driver. Nothing happens during the intro or after completion. When paused, the
    /// ninja and all smoke animators freeze. Otherwise it runs the base physics step, then the
    /// ghost timer, pickups, counters, trail and animation, dust, sword-following, shadow and the
    /// fall-death check, in that order.
    /// </summary>
    void FixedUpdate()
    {
        if (levelIsCompleted || intropause)
        {
            return;
        }

        if (FunGridManager.paused == true)
        {
            animator.speed = 0f;
            Smoke[] smoke = GameObject.FindObjectsOfType<Smoke>(); 
			for(int i = 0; i < smoke.Length; i++){
                smoke[i].animator.speed = 0f;
			}
            stepSoundStop();
        }
        else if (FunGridManager.paused == false)
        {
            animator.speed = 1.2f;
            fixedUpdate();

            float alpha = 1f;

            // Ghost flicker in the last 59 steps: alpha is 0.3 on steps divisible by 3 and 0.8
            // otherwise, and a soft sound plays every 12 steps while both twins live. Before that
            // alpha stays 1.
            if (ghostValue > 0)
            {
                if (ghostValue < 60)
                {
                    if (ghostValue % 3 == 0)
                    {
                        alpha = .3f;
                    }
                    else
                    {
                        alpha = .8f;
                    }

                    if (ghostValue % 12 == 1 && dead == false && brotherDead == false)
                    {
                        SoundManager.PlaySound(SoundManager.SoundType.GhostCollected, 0.1f);
                    }
                }

                ghostValue--;
            }
            else
            {
                // Once the timer reaches zero, obstacle collisions come back and the ghost string
                // is cleared, which makes LateUpdate switch back to the normal sheet.
                noObstacleCollisions = false;
                ghostString = string.Empty;
            }

            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);

            checkCrashPoints();

            // The jump buffer keeps going below zero, and only its sign matters. Air time counts
            // up on every step, grounded or not.
            graceJumpValue--;
            airTimeValue++;

            if (platform == null)
            {
                if (drowned == false)
                {
                    Color color;
                    if (doubleJumping && dead == false)
                    {
                        color = Color.green;
                    }
                    else if (ghostValue > 0)
                    {
                        color = Color.white;
                    }
                    else
                    {
                        color = Color.black;
                    }

                    if (ghostValue > 0)
                    {
                        // In ghost form only the ghost trail shows.
                        if(!turnoff())
                        trailGhost.enabled = true;

                        trail.enabled = false;
                    }
                    else
                    {
                        trailGhost.enabled = false;

						if(!turnoff())
                        trail.enabled = true;

                        if (doubleJumping)
                        {
                            jumpTime = 0f;
                            doubleJumpTime += Time.deltaTime;
                            // Mathf.Lerp clamps its fraction to 0..1. With trailJumpChangeTime
                            // 0.5, after 0.25 s the trail lives 0 + 0.5 * 0.6 = 0.3 s and stays at
                            // 0.6 from 0.5 s on. Time.deltaTime inside FixedUpdate is the fixed
                            // step length.
                            trail.time = Mathf.Lerp(trailTimeAir, trailTimeDouble, doubleJumpTime / trailDoubleJumpChangeTime);
                        }
                        else
                        {
                            doubleJumpTime = 0f;
                            jumpTime += Time.deltaTime;
                            trail.time = Mathf.Lerp(trailTimeGround, trailTimeAir, jumpTime / trailJumpChangeTime);
                        }

                        runTime = 0f;
                        lastAirTrailTime = trail.time;
                    }
                }
                else
                {
                    trailGhost.enabled = false;
                    if(!turnoff())
                    trail.enabled = true;
                }

                if (dead == false)
                {
                    // While rising fast (speed.y above 9) the current jump animation stays.
                    // Between 0 and 9 it switches to the jump-top pose, unless in a double jump
                    // whose somersault must keep playing.
                    if (this.speed.y > 9)
                    {
                    }
                    else if (this.speed.y > 0 && !doubleJumping)
                    {
                        animator.Play("jumpTop");
                    }
                }
                else
                {
                }
            }
            else
            {
                runTime += Time.deltaTime;
                doubleJumpTime = 0f;
                jumpTime = 0f;
                // After landing the trail shrinks from its last air length to the ground length
                // over trailLandChangeTime seconds.
                trail.time = Mathf.Lerp(lastAirTrailTime, trailTimeGround, runTime / trailLandChangeTime);
                trailGhost.enabled = false;
                if(!turnoff())
                trail.enabled = true;

                AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);

                // Fraction of the current run loop. Dust spawns in the quarters from 0.25 to 0.5
                // and above 0.75, when not a ghost and moving faster than 1.
                float cycle = stateInfo.normalizedTime % 1f;

                if (ghostValue == 0 && platformSpeed > 1f)
                {
                    if ((cycle > .25f && cycle < .5f) || cycle > .75f)
                    {
                        // run dust
                        Spawner.runDustParticle(Vector3.zero + transform.position, speed.x, Scorekeeping.tutorialLevel);
                    }
                    else
                    {
                        // no run dust
                    }
                }

                // Once the brother is dead and this ninja has nearly stopped, the followSword
                // animation is scrubbed as a pose rather than played.
                if (brotherDead && dead == false && platformSpeed < .1f)
                {
                    Sword[] swords = Object.FindObjectsOfType(typeof(Sword)) as Sword[];
                    if (swords.Length > 0)
                    {
                        Sword chosenSword = swords[0];

                        // Hvis det er flere sverd, finn hvilket som er nærmest oss
                        if(swords.Length > 1){
                            if(Mathf.Abs(swords[1].transform.position.x - transform.position.x) < Mathf.Abs(swords[0].transform.position.x - transform.position.x)){
                                chosenSword = swords[1];
                            }
                        }

                    // Maps the offset from the sword to 0..1 at 0.005 per unit around 0.5. A ninja
                    // 40 units right of the sword gives 0.7, and offsets beyond ±100 clamp to 1 or
                    // 0.
                    float pos = transform.position.x - chosenSword.transform.position.x;
                        pos *= .005f;
                        pos += .5f;
                        pos = Mathf.Min(1f, Mathf.Max(0f, pos));

                        // When the sword has landed, the pose snaps to either end, and it is held
                        // at 1 if the sword was seen to the left while flying (pos above 0.5).
                        if (chosenSword.platform != null)
                        {
                            if (pos > .5f)
                            {
                                pos = 1f;
                            }
                            else
                            {
                                pos = 0f;
                            }

                            if (idleLeftAfterFollowSword)
                            {
                                pos = 1;
                            }
                        }
                        else if (pos > .5f)
                        {
                            idleLeftAfterFollowSword = true;
                        }

                        animator.Play("followSword", -1, pos);
                    }
                    else
                    {
                    }
                }
            }

            // Two rays cast 300 down from 100 above the ninja, 25 to each side. The shadow sits at
            // the midpoint of both hits only when the hits are within 10 in height and the
            // platform from the second ray isn't a bounce platform. Otherwise the shadow stays at
            // the origin.
            Vector2 forwardStart = new Vector2(transform.position.x - 25, transform.position.y + 100);
            Vector2 forwardCollisionPoint = Vector2.zero;
            Vector2 backStart = new Vector2(transform.position.x + 25, transform.position.y + 100);
            Vector2 backCollisionPoint = Vector2.zero;

            PlatformComponent shadowPlatform = null;
            float platformPos = 0;

            shadow.transform.position = new Vector3(0, 0, 0);
            if (FunGridManager.platformCollision(forwardStart, forwardStart - new Vector2(0, 300), out forwardCollisionPoint, out shadowPlatform, out platformPos) &&
            FunGridManager.platformCollision(backStart, backStart - new Vector2(0, 300), out backCollisionPoint, out shadowPlatform, out platformPos) &&
            Mathf.Abs(forwardCollisionPoint.y - backCollisionPoint.y) < 10 && shadowPlatform.isKind("sprett") == false)
            {
                shadow.transform.position = new Vector3((forwardCollisionPoint.x + backCollisionPoint.x) * 0.5f, (forwardCollisionPoint.y + backCollisionPoint.y) * 0.5f, transform.position.z);
            }

            // Falling below y -1200 kills the ninja in place.
            if(transform.position.y < -1200 && !levelIsCompleted){
                die(false, "swordhitUp");
                speed = new Vector2(0, 0);
            }
        }
    }

    /// <summary>
    /// Runs after animation, so the sprite the Animator just set can be swapped for the same-named
    /// sprite from the other sheet. This happens on the frame the ghost state changes and on every
    /// frame while it lasts.
    /// </summary>
    void LateUpdate()
    {
        if (lastGhostString != ghostString || ghostString != string.Empty)
        {
            if (spriteSheetName != null && spriteSheetName != string.Empty)
            {
                Sprite[] sprites;
                // The normal sheet shows when not a ghost, on flicker steps (below 60 and
                // divisible by 3, matching the low-alpha steps) and in the last 4 steps, so the
                // ghost look blinks out before it ends.
                if (ghostString == string.Empty || (ghostValue < 60 && ghostValue % 3 == 0) || ghostValue < 5)
                {
                    sprites = Resources.LoadAll<Sprite>("Characters/" + spriteSheetName);
                }
                else
                {
                    sprites = Resources.LoadAll<Sprite>("Characters/" + ghostSheetName);
                }

                SpriteRenderer[] sr = GetComponentsInChildren<SpriteRenderer>();

                foreach (SpriteRenderer r in sr)
                {
                    if (r.sprite != null)
                    {
                        string spriteName = r.sprite.name;
                        // Sprites are matched by name. Renderers whose sprite has no match in the
                        // loaded sheet keep their current sprite.
                        Sprite spriteForName = System.Array.Find<Sprite>(sprites, item => item.name == spriteName);

                        if (spriteForName != null)
                        {
                            r.sprite = spriteForName;
                        }
                    }
                }
            }
        }

        lastGhostString = ghostString;

        // Saves this twin's position for the dust puffs in the next Start.
        if (twinNumber == 0)
        {
            lastpos0 = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        }
        else
        {
            lastpos1 = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        }
    }
}
