/*
 * An EdgeComponent whose speedReflectFactor scales a body's speed when it bounces off.
 */
using UnityEngine;

public class ObstacleComponent : EdgeComponent {
	public float speedReflectFactor = 1;
}
