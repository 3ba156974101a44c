/*
 * Plays the level-up effect. Start spawns the front and back layers. Update then adds one star per
 * level, taken from the selected player's iCostLevel, spreading them over about one second. After
 * a pause it fires the update delegate, and one second later it fires the end delegate once.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardEffectLevelUp : CardEffectBase
{
	private GameObject			_goEffectLevelUp;
	private GameObject			_goEffectLevelUpBack;

	private int _iLevelMax;
	private int _iLevelCrt;
	private List<GameObject> _listEffectStar = new List<GameObject>();

	/// <summary>
	/// Per-star interval; Start divides this one-second total by the level count, so 4 levels give
	/// 0.25 s per star.
	/// </summary>
	private float _fTimeStar = 1f;
	private bool _bUpdate = true;
	private bool _bEnd = false;

	void Destroy()
	{
		if(null != _goEffectLevelUp)
		{
			Destroy(_goEffectLevelUp);
			_goEffectLevelUp = null;
		}
		
		if(null != _goEffectLevelUpBack)
		{
			Destroy(_goEffectLevelUpBack);
			_goEffectLevelUpBack = null;
		}

		for(int i=0; i<_listEffectStar.Count; i++)
		{
			Destroy(_listEffectStar[i]);
		}

		_listEffectStar.Clear();
	}

	// Use this for initialization
	void Start()
	{
		_iLevelMax = SCard._this._stSelectPlayer.iCostLevel;
		_iLevelCrt = 0;

		// With a level count of zero this becomes infinite but is never used: Update skips the
		// star branch and goes straight to the pause after the first 0.1 s.
		_fTimeStar /= _iLevelMax;

		_fTime = 0.1f;

		// 배경
		_goEffectLevelUpBack = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardup/LVup_Back")));
		_goEffectLevelUpBack.transform.name = "EffectLevelUpBack";
		_goEffectLevelUpBack.transform.parent = gameObject.transform;
		_goEffectLevelUpBack.transform.localPosition = new Vector3(-75f, 12f, -50f);
		// 전경
		_goEffectLevelUp = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardup/LVup_Front")));
		_goEffectLevelUp.transform.name = "EffectLevelUp";
		_goEffectLevelUp.transform.parent = gameObject.transform;
		_goEffectLevelUp.transform.localPosition = new Vector3(-75f, 12f, -50f);
	}

	// Update is called once per frame
	void Update()
	{
		if(_iLevelCrt<_iLevelMax)
		{
			_fTime -= Time.deltaTime;
			if(0f >= _fTime)
			{
				// 별
				GameObject goEffectLevelUpStar = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardup/LVup_Star")));
				goEffectLevelUpStar.transform.name = "EffectLevelUp" + _iLevelCrt;
				goEffectLevelUpStar.transform.parent = gameObject.transform;
				// Stars line up 10.7 units apart from left to right: star 0 sits at x -152.5 and
				// star 3 at -120.4.
				goEffectLevelUpStar.transform.localPosition = new Vector3(-152.5f+(10.7f*_iLevelCrt), -28f, 0f);
				_listEffectStar.Add(goEffectLevelUpStar);

				_iLevelCrt++;
				// Adding rather than setting keeps the frame overshoot, so the stars together take
				// close to one second.
				_fTime += _fTimeStar;
			}
		}
		else if(_iLevelCrt==_iLevelMax)
		{
			_fTime -= Time.deltaTime;
			if(0f >= _fTime)
			{
				// Moving _iLevelCrt past the maximum sends later frames to the final branch, which
				// waits 0.8 s before firing the update delegate.
				_iLevelCrt++;
				_fTime += 0.8f;
			}
		}
		else
		{
			_fTime -= Time.deltaTime;
			if(_bUpdate)
			{
				if(0f >= _fTime)
				{
					// 버튼 나타남

					if(null != _delEffectUpdate)
						_delEffectUpdate();

					_fTime += 1f;
					_bUpdate = false;
				}
			}
			else
			{
				// _bEnd limits the end delegate to a single call, since Update keeps running and
				// counting down afterwards.
				if(!_bEnd && 0f >= _fTime)
				{
					_bEnd = true;
					if(null != _delEffectEnd)
						_delEffectEnd();
				}
			}
		}
	}
}
