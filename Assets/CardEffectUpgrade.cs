/*
 * Spawns a back and a front upgrade effect prefab as children of this object and fires the
 * inherited update callback once at start. After that it counts the inherited timer down each
 * frame and fires the end callback once the 1.6 second time has run out.
 */
using UnityEngine;

//--------------------------------------------------------------
/// <summary>
/// 강화 효과.
/// </summary>
public class CardEffectUpgrade : CardEffectBase
{
	//--------------------------------------------------------------
	GameObject	_goEffectCardUp = null;
	GameObject	_goEffectCardUpBack = null;

	//--------------------------------------------------------------
	void Destroy()
	{
		// Each spawned object is destroyed and its field is nulled, so a second call finds nothing
		// to destroy.
		if(null != _goEffectCardUp)
		{
			MonoBehaviour.Destroy(_goEffectCardUp);
			_goEffectCardUp = null;
		}

		if(null != _goEffectCardUpBack)
		{
			MonoBehaviour.Destroy(_goEffectCardUpBack);
			_goEffectCardUpBack = null;
		}
	}

	//--------------------------------------------------------------
	void Start()
	{
		// The countdown starts here, so the effect's length is set by this value rather than by
		// the prefabs.
		_fTime = 1.6f;

		_goEffectCardUpBack = Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardup/Up_Back", new object[0]))) as GameObject;
		_goEffectCardUpBack.transform.name = "EffectCardUpBack";
		_goEffectCardUpBack.transform.parent = gameObject.transform;
		_goEffectCardUpBack.transform.localPosition = new Vector3(-98, 17, 250);

		_goEffectCardUp = Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardup/Up_Front", new object[0]))) as GameObject;
		_goEffectCardUp.transform.name = "EffectCardUp";
		_goEffectCardUp.transform.parent = gameObject.transform;
		_goEffectCardUp.transform.localPosition = new Vector3(-101, 17, 300);

		if(null != _delEffectUpdate)
			_delEffectUpdate();
	}

	//--------------------------------------------------------------
	void Update()
	{
		// The end callback is fired on every frame where the timer is at or below zero, not just
		// on the first.
		_fTime -= Time.deltaTime;
		if(0.0f >= _fTime)
		{
			if(null != _delEffectEnd)
				_delEffectEnd();
		}
	}
}
