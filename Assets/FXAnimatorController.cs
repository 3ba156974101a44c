/*
 * Start runs as a coroutine. It finds the animators under two named children and the
 * TouchTheScreen object, and hides that object. After waiting ten seconds, it disables all of
 * those animators, which freezes their effects.
 */
using UnityEngine;
using System.Collections;

public class FXAnimatorController : MonoBehaviour {

	private Animator[] lightAnimator;
	private Animator[] titleAnimator;
	private GameObject touchScreen;
	
	// Use this for initialization
	IEnumerator Start ()
	{
		lightAnimator = transform.Find("light_00").GetComponentsInChildren<Animator>();
		titleAnimator = transform.Find("FX_Title_light_01").GetComponentsInChildren<Animator>();
		touchScreen = transform.Find("TouchTheScreen").gameObject;
		
		touchScreen.SetActive(false);
		yield return new WaitForSeconds(10.0f);
		
		foreach(Animator anim in lightAnimator)
		{
			anim.enabled = false;
		}

		foreach(Animator anim in titleAnimator)
		{
			anim.enabled = false;
		}	
	}
}
