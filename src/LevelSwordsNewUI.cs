/*
 * Numbers the child swords 1, 2, 3 and so on in array order and, when randomValues is set, fills
 * them with random test data.
 */
using UnityEngine;

public class LevelSwordsNewUI : MonoBehaviour
{
    public LevelSwordNewUI[] swords;

    public bool randomValues = false;
	// Use this for initialization
	void Start ()
	{
	    for (int i = 0; i < swords.Length; i++)
	    {

            swords[i].levelNo = i + 1;
            if (randomValues)
            {
                // Each sword is locked with chance 1/4; otherwise it gets either a record from 0
                // to 99 or one of 100, 200, 300 or 400 (the integer Range excludes its maximum),
                // and in the latter case each of a1 to a3 is set with chance 1/2.
                if (UnityEngine.Random.Range(0, 4) == 0)
                {
                    swords[i].isLocked = true;
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        swords[i].record = UnityEngine.Random.Range(0, 100);
                    }
                    else
                    {
                        swords[i].record = 100 + 100*UnityEngine.Random.Range(0, 4);

                        if (UnityEngine.Random.Range(0, 2) == 0)
                            swords[i].a1 = true;
                        if (UnityEngine.Random.Range(0, 2) == 0)
                            swords[i].a2 = true;
                        if (UnityEngine.Random.Range(0, 2) == 0)
                            swords[i].a3 = true;
                    }
                }
            }
	    }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
