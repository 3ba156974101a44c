/*
 * Visible only logs its name and does not change the intro state.
 */
using UnityEngine;

public class Intro30PatchVersion 
{
	public Intro30PatchVersion()
	{
		
	}

	public static void Visible( SIntro intro )
	{
		Debug2.Log("Intro30PatchVersion");
	}
}
