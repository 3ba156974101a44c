/*
 * Places a shot marker 60 units above the shooter by mapping his position through the ball
 * camera's screen space into the play camera's world, then plays the marker's animation.
 */
using UnityEngine;

public class EvtShoot : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}

	public void SetVisible(PlayerManager stMPlayer)
	{
		Vector3 vSrc = MPGame._cameraBall.WorldToScreenPoint(stMPlayer.goPlayer.transform.position);
		Vector3 vDest = MPGame._cameraPlay.ScreenToWorldPoint(vSrc);
		gameObject.transform.localPosition = new Vector3(vDest.x, vDest.y+60, -1);
		AMisc.PlayAni(gameObject);
	}
}
