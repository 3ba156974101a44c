/*
 * MonoBehaviour base that supplies overridable Awake and Start hooks and static helpers to
 * reparent one GameObject under another, optionally setting its local position and scale.
 */
using UnityEngine;


public class T3BaseObject : MonoBehaviour {

	public T3BaseObject()
	{
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
	}

	public static void SetParent( GameObject goChild, GameObject goParent )
	{
		goChild.transform.parent = goParent.transform;
	}

	/// <summary>
	/// Besides placing the child, this overload resets its local scale to one, discarding any scale
	/// it had before reparenting.
	/// </summary>
	public static void SetParent( GameObject goChild, GameObject goParent, Vector3 vec3Pos )
	{
		goChild.transform.parent = goParent.transform;
		goChild.transform.localPosition = vec3Pos;
		goChild.transform.localScale = Vector3.one;
	}

	public static void SetParent( GameObject goChild, GameObject goParent, Vector3 vec3Pos, Vector3 vec3Scale )
	{
		goChild.transform.parent = goParent.transform;
		goChild.transform.localPosition = vec3Pos;
		goChild.transform.localScale = vec3Scale;
	}
}
