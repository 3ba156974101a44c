/*
 * Relays render events to the delegate held in the argument array's first slot.
 */
using UnityEngine;
using System;

public class CardTC : MonoBehaviour
{
	#region ST Data
	public Defines.STPlayer _stPlayer;
	#endregion

	void OnUpdateRender(System.Object[] obj)
	{
		Defines.TweenRender stTweenRender = (Defines.TweenRender)obj [0];
		stTweenRender (obj);
	}
}
