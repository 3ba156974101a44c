using UnityEngine;

public class GameScene : BaseScene
{	
	public override void Awake()
	{
		base.Awake();
		if(_loginNet != null)
			_loginNet.SetScene(this);
		// Enables touch on this scene, then parents it under the shared root at the origin (the root itself stays a root).
		gameObject.GetComponent<T3BaseTouchListener>().bActivity = true;
		if (gameObject != _goRoot)
			T3BaseObject.SetParent(gameObject, _goRoot, Vector3.zero);
	}
}
