/*
 * Sets whether a target is enabled before it plays, or nothing is done.
 */
namespace AnimationOrTween
{
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
