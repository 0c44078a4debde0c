/*
 * Runs a 3-2-1-Go countdown after Show is called, advancing each frame in Update and raising
 * OnCompletionDelegate when it ends. Show resets the timer, and the done flag keeps Update idle
 * until the next Show.
 */
using UnityEngine;

public class ResumeCountdown : MonoBehaviour 
{
	//------------------------------------------------------------------------
	// Properties
	
	private const float preWait		= 0.3f;
	private const float timePer		= 0.5f;
	/// <summary>
	/// totalTime = 0.5 * 4 + 0.3 = 2.3 seconds: a 0.3-second pause with nothing shown, then half a
	/// second for each of the four steps.
	/// </summary>
	private const float totalTime	= ( timePer * 4 ) + preWait;
	
	public GameMenuButton three;
	public GameMenuButton two;
	public GameMenuButton one;
	public GameMenuButton go;
	
	private float 	countDownInSeconds;
	private bool 	done = true;
	
	public event OnCountDownComplete OnCompletionDelegate;
	
	//------------------------------------------------------------------------
	// Unity Methods
	
	void Start()
	{
		three.Hide();
		two.Hide();
		one.Hide();
		go.Hide();
	}
	
	//------------------------------------------------------------------------
	// Public Methods
	
	public void Show()
	{
		countDownInSeconds = totalTime;
		done = false;
	}
	
	//------------------------------------------------------------------------
	// Unity Methods
	
	void Update () 
	{
		if( !done )
		{
			countDownInSeconds -= Time.deltaTime;
			
			// Example: with 1.8 seconds left, which lies between 1.5 and 2.0, "three" is shown.
			// Show is called again on every frame inside a range. At an exact boundary such as
			// 1.5, no branch matches for that frame.
			if( countDownInSeconds < 4 * timePer && countDownInSeconds > 3 * timePer )
			{
				three.Show();
			}
			else if( countDownInSeconds < 3 * timePer && countDownInSeconds > 2 * timePer )
			{
				three.Hide();
				two.Show();
			}
			else if( countDownInSeconds < 2 * timePer && countDownInSeconds > timePer )
			{
				two.Hide();
				one.Show();
			}
			else if ( countDownInSeconds < timePer && countDownInSeconds > 0 )
			{
				one.Hide();
				go.Show();
			} 
			else if( countDownInSeconds <= 0 )
			{
				go.Hide();
				
				if( OnCompletionDelegate != null )
				{
					OnCompletionDelegate();
				}
				
				done = true;
			}
		
		}
	}
	
	//------------------------------------------------------------------------
	// Delegate
	
	public delegate void OnCountDownComplete();
}
