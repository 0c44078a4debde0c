/*
 * Fades three sprites to mark a record position. While the record isn't taken, their black tint
 * rises by 0.01 alpha per frame up to 0.4, taking 40 frames from zero, and drops to zero on any
 * frame the object moves horizontally. Once taken, the tint falls by 0.02 per frame to zero.
 */
using UnityEngine;

public class RecordIndicator : MonoBehaviour {

    public float a = 0f;
    public SpriteRenderer sr1, sr2, sr3;

    public Vector3 lastPos = Vector3.zero;

    public bool taken = false;

	// Use this for initialization
	void Start () {
	    taken = false;
	    a = 0;
	}

	public void recordTaken() {
	    if(!taken) {
			taken = true;
			// The sound plays only on the first take, and only when the stored record is above
			// zero.
			if(Scorekeeping.getRecordInt() > 0)
				SoundManager.PlaySound(SoundManager.SoundType.Star3, 0.4f);
		}
	}

	public void recordNew() {
	    taken = false;
	    a = 0;
	}

	// Update is called once per frame
	void Update () {
		if(taken) {
		    a -= 0.02f;
		    if(a < 0) a = 0;
		    Color c = new Color(0, 0, 0, a);
		    this.sr1.color = c;
		    this.sr2.color = c;
		    this.sr3.color = c;
		} else {
		    if(transform.position.x != lastPos.x) {
                a = 0;
                Color c = new Color(0, 0, 0, a);
    		    this.sr1.color = c;
    		    this.sr2.color = c;
    		    this.sr3.color = c;
		    } else {
		        if(a < 0.4f) {
		            a += 0.01f;
		            if(a >= 0.4f) a = 0.4f;
		        }
                Color c = new Color(0, 0, 0, a);
    		    this.sr1.color = c;
    		    this.sr2.color = c;
    		    this.sr3.color = c;
		    }
		}
		
		// Adding to Vector3.zero copies the position. lastPos is compared on the next frame to
		// detect movement.
		lastPos = Vector3.zero + transform.position;

	}
}
