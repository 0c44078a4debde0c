/*
 * Destroys its game object once it has run more than maxLifetime unpaused physics steps.
 */
using UnityEngine;

public class Smoke : MonoBehaviour
{
		private int lifetime;
		public Animator animator;
		private int maxLifetime = 25;
		// Use this for initialization
		void Start ()
		{
				animator = GetComponent<Animator> ();
		}
	
		void FixedUpdate ()
		{
		
				if (FunGridManager.paused == false) {
						lifetime++;
						// The check is strictly greater, so with maxLifetime 25 the object is
						// destroyed on the 26th unpaused step.
						if (lifetime > maxLifetime) {
								Destroy (gameObject);
						}	
				}
		}
}
