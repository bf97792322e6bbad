/*
 * Plays the popout or click sound through static calls, using the SoundManager that woke last.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

	public AudioSource popout, click;
	
	private static SoundManager instance;
	
	void Awake ()
	{
		instance = this;
	}
	
	public static void PlayPopout()
	{
		instance.popout.Play();
	}
	
	public static void PlayClick()
	{
		instance.click.Play();
	}
}
