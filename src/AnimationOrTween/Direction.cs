/*
 * Playback directions: Reverse and Forward are signed opposites, and Toggle sits at zero.
 */
namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
