/*
 * Shows a label message for a limited time, three seconds unless a duration is given, then hides
 * it.
 */
using UnityEngine;
using System.Collections;

public class InfoText : GameMenuButton 
{
	private const float defaultDuration = 3.0f;
	
	public UILabel textLabel;
	
	public void ShowText( string text )
	{
		Hide();
		// Stopping by name cancels any pending hide, so an earlier message's timer cannot hide the
		// new message early.
		StopCoroutine( "ShowThenHideText" );
		textLabel.text = text;
		StartCoroutine( "ShowThenHideText", defaultDuration );
	}
	
	public void ShowText( string text, float duration )
	{
		Hide();
		StopCoroutine( "ShowThenHideText" );
		textLabel.text = text;
		StartCoroutine( "ShowThenHideText", duration );
	}
	
	private IEnumerator ShowThenHideText( float duration )
	{
		Show();
		yield return new WaitForSeconds( duration );
		Hide();
	}
}
