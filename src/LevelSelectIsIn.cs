/*
 * Animator state behaviour with no overrides, so attaching it changes nothing.
 */
using UnityEngine;

public class LevelSelectIsIn : StateMachineBehaviour {
}
