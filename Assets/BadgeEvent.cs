/*
 * Spawns a named badge from a resource prefab under a parent at a local position, and can move it
 * later.
 */
using UnityEngine;

public class BadgeEvent : MonoBehaviour
{
	public BadgeEvent() : base () {}

	public static BadgeEvent InstantiatePrefab(GameObject goParent, string strName, Vector3 vec3Pos)
	{
		// Returns null if an active object already has this name.
		if(null != GameObject.Find(strName))
			return null;

		GameObject	go = (GameObject)Instantiate(Resources.Load("Prefab/Home/BadgeEvent"));
		go.name = strName;
		
		// ! : setting
		T3BaseObject.SetParent(go, goParent, vec3Pos);
		
		return go.GetComponent<BadgeEvent>();
	}
	
	public void SetPostion(Vector3 vec3Pos)
	{
		transform.localPosition = vec3Pos;
	}

}
