using UnityEngine;

public class GameScene : BaseScene
{	
	public override void Awake()
	{
		base.Awake();
		if(_loginNet != null)
			_loginNet.SetScene(this);
		// Enables touch on this scene, then parents it under the shared root at the origin.
		gameObject.GetComponent<T3BaseTouchListener>().bActivity = true;
		T3BaseObject.SetParent(gameObject, _goRoot, Vector3.zero);
	}
}
