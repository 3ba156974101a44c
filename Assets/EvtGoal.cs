using UnityEngine;

public class EvtGoal : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	public void SetVisible( Defines.STPlayer stPlayer )
	{
		AMisc.PlayAni( gameObject );
	}
}
