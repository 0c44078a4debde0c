/*
 * Static calls create effect objects from the prefabs of the Spawner in the level scene, reached
 * through instance, which Awake sets, so a Spawner must have woken before any of them runs.
 * Particle speeds come from randomSpeed, and most pikselpartikler overloads loop, making one
 * particle per count with its own random speed and, where a palette is given, a colour drawn from
 * it.
 */
using UnityEngine;

/// <summary>
/// Makes the level's effect objects (smoke, pixel particles, blood drops, thrown swords) from the
/// prefabs held by the Spawner in the level scene.
/// </summary>
public class Spawner : MonoBehaviour {
	public static Color tutorialgroundColor = new Color(.77254901960784f, .22745098039216f, .79607843137255f);
	static Color dustColor = new Color(.85f, .85f, .8f);
	static Color[] explosionColors = new Color[]{ new Color(1f, .5f, 0), new Color(.9f, .9f, .9f), new Color(.6f, .6f, .6f) };
	static Spawner instance;

	public Smoke smokePrefab;
	public Pikselpartikkel pikselpartikkelPrefab;
	public BloodDrop bloodDropPrefab;
	public Sword swordPrefab;

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// Each axis is drawn on its own between min and max: with min (-4, 0) and max (4, 4), as for
	/// jump dust, x falls in -4..4 and y in 0..4.
	/// </summary>
	static Vector2 randomSpeed(Vector2 minSpeed, Vector2 maxSpeed) {
		return new Vector2(Random.Range(minSpeed.x, maxSpeed.x), Random.Range(minSpeed.y, maxSpeed.y));
	}

	/// <summary>
	/// Callers passing a Vector3 lose its z in the conversion to Vector2, so every particle sits at
	/// z 0.
	/// </summary>
	static Pikselpartikkel partikkel(Vector2 pos) {
		return (Pikselpartikkel)Instantiate(instance.pikselpartikkelPrefab, new Vector3(pos.x, pos.y, 0), Quaternion.identity);
	}

	public static void smokepartikkel(Vector3 pos) {
		Instantiate(instance.smokePrefab, pos, Quaternion.identity);
	}

	public static void explosion(Vector3 pos) {
		Smoke smoke = (Smoke)Instantiate(instance.smokePrefab, pos, Quaternion.identity);
		// An explosion is the smoke prefab drawn at three times its scale, not a separate prefab.
		smoke.transform.localScale = 3f*Vector3.one;
	}

	public static void jumpDustParticle(Vector3 pos) {
		partikkel(pos).init(dustColor, randomSpeed(new Vector2(-4, 0), new Vector2(4, 4)), 12, 0.2f, 0.5f, Vector2.zero);
	}

	/// <summary>
	/// With speedX 10 the horizontal speed is drawn from -3..0 and the vertical from 0..3.
	/// </summary>
	public static void runDustParticle(Vector3 pos, float speedX, bool tutorial) {
		// Dust is kicked backwards, against the run.
		partikkel(pos).init(tutorial ? tutorialgroundColor : dustColor, randomSpeed(new Vector2(-speedX*0.3f, 0), new Vector2(0, 3)), 10, 0.2f, 0.4f, Vector2.zero);
	}

	public static void trailpartikkel(Vector3 pos, Color color, int life, float scale) {
		partikkel(pos).init(color, Vector2.zero, life, scale, scale, Vector2.zero);
	}

	public static void burst(Vector3 pos, Color color) {
		// Twenty particles of one colour, each axis of speed drawn from -15..15, with zero
		// acceleration.
		pikselpartikler(pos, 20, color, new Vector2(-15, -15), new Vector2(15, 15), 10, Vector2.zero);
	}

	public static void sword(Vector3 pos, Vector2 minSpeed, Vector2 maxSpeed) {
		Sword sword = (Sword)Instantiate(instance.swordPrefab, pos, Quaternion.identity);
		sword.init(randomSpeed(minSpeed, maxSpeed));
	}

	public static void blood(Vector2 pos, int particles, Vector2 minSpeed, Vector2 maxSpeed) {
		for(int i = 0; i < particles; i++) {
			BloodDrop drop = (BloodDrop)Instantiate(instance.bloodDropPrefab, new Vector3(pos.x, pos.y, 0), Quaternion.identity);
			drop.init(randomSpeed(minSpeed, maxSpeed));
		}
	}

	/// <summary>
	/// Debris in the colours of a platform or obstacle kind.
	/// </summary>
	public static void pikselpartikler(Vector2 pos, int particles, string kind, Vector2 minSpeed, Vector2 maxSpeed) {
		pikselpartikler(pos, particles, kindColors(kind), minSpeed, maxSpeed);
	}

	public static void pikselpartikler(Vector2 pos, int particles, Color[] colors, Vector2 minSpeed, Vector2 maxSpeed) {
		for(int i = 0; i < particles; i++) {
			// The int Random.Range leaves out its upper bound, so the index runs 0..Length-1 and
			// every colour is equally likely.
			partikkel(pos).init(colors[Random.Range(0, colors.Length)], randomSpeed(minSpeed, maxSpeed));
		}
	}

	public static void pikselpartikler(Vector2 pos, int particles, Color color, Vector2 minSpeed, Vector2 maxSpeed, int life, Vector2 acc) {
		for(int i = 0; i < particles; i++) {
			partikkel(pos).init(color, randomSpeed(minSpeed, maxSpeed), life, acc);
		}
	}

	/// <summary>
	/// Explosion debris, each particle placed at pos + posOff, spread by up to posVar either way.
	/// </summary>
	public static void pikselpartikler(Vector2 pos, int particles, Vector3 posOff, Vector3 posVar, Vector2 minSpeed, Vector2 maxSpeed) {
		for(int i = 0; i < particles; i++) {
			// With posVar.x 0.5 each particle lands within 0.5 either side of pos.x + posOff.x;
			// the z parts of posOff and posVar are not used.
			Vector2 p = new Vector2(pos.x+posOff.x+Random.Range(-posVar.x, posVar.x), pos.y+posOff.y+Random.Range(-posVar.y, posVar.y));
			partikkel(p).init(explosionColors[Random.Range(0, explosionColors.Length)], randomSpeed(minSpeed, maxSpeed));
		}
	}

	// The colours NinjaTwin picks for the same kinds when it crashes or lands.
	static Color[] kindColors(string kind) {
		switch(kind) {
		case "TheKloss": return new Color[]{ Color.gray };
		case "tutorialground": return new Color[]{ tutorialgroundColor };
		case "homelandground": return new Color[]{ Color.red, new Color(1f, .4f, .5f) };
		case "forestground": return new Color[]{ Color.green, Color.yellow };
		case "underground": return new Color[]{ Color.black, Color.yellow };
		case "wood": return new Color[]{ Color.yellow };
		case "arcticground": return new Color[]{ Color.white };
		case "ice": return new Color[]{ new Color(.8f, .8f, 1f) };
		case "icebreaker": return new Color[]{ Color.white };
		}
		// Any kind not matched above, including null, gets plain cyan.
		return new Color[]{ Color.cyan };
	}
}
