/*
 * Plays the successful power-up sequence on a card. Start spawns the opening effects and tweens
 * the card object set through SetEffectMoveGo. Update then runs a four-phase timer: it replaces
 * the second upgrade effect with front, back and silver success effects, fires the update
 * delegate, and finally destroys the spawned effects and fires the end delegate. The phases last
 * 0.2, 2.7, 1 and 2 seconds, about 5.9 seconds in all. Without a card object the sequence ends at
 * once.
 */
using UnityEngine;

public class CardEffectPowerUp : CardEffectBase
{
	// Player
	private GameObject		_goEffectPowerUp01;
	private GameObject		_goEffectPowerUp02;
	private GameObject		_goEffectPowerUpPlayer;
	private GameObject		_goEffectPowerUpSuccess;
	private GameObject		_goEffectPowerUpSuccessBack;
	private GameObject		_goEffectPowerUpSilver;

	/// <summary>
	/// Current phase of the Update timer, 1 to 4 once Start has run with a card object.
	/// </summary>
	private int _iStep;
	/// <summary>
	/// Public, so other code can clear it to halt the timer; once it is false, Update does nothing.
	/// </summary>
	public bool _bPowerUp = true;

	/// <summary>
	/// Removes every effect this class spawns; it runs when phase 4 ends and on the no-card path.
	/// </summary>
	void Destroty()
	{
		DestroyImmediate(_goEffectPowerUp01);
		DestroyImmediate(_goEffectPowerUp02);
		DestroyImmediate(_goEffectPowerUpPlayer);
		DestroyImmediate(_goEffectPowerUpSuccess);
		DestroyImmediate(_goEffectPowerUpSuccessBack);
		DestroyImmediate(_goEffectPowerUpSilver);
	}

	// Use this for initialization
	void Start()
	{
		EffectCardJoin();
	}

	private void EffectCardJoin()
	{
		if(null != _goMove)
		{
			_iStep = 1;
			_fTime = 0.2f;

			// Player Effect
			_goEffectPowerUp01 = EffectPlay("Effect/Prefab/Cardup/C_Upgrade01");
			_goEffectPowerUp01.transform.name = "EffectPowerUp01";
			_goEffectPowerUp01.transform.parent = gameObject.transform;
			_goEffectPowerUp01.transform.localPosition = new Vector3(-100f, 0f, -30f);
			// Item
			_goEffectPowerUpPlayer = EffectPlay("Effect/Prefab/Cardup/C_UpgradeItem");
			_goEffectPowerUpPlayer.transform.name = "EffectPowerUpItem";
			_goEffectPowerUpPlayer.transform.parent = gameObject.transform;
			// The item is placed in world space, 5 above the card object on y and 5 lower on z,
			// while the other effects use local offsets.
			_goEffectPowerUpPlayer.transform.position = new Vector3(_goMove.transform.position.x, _goMove.transform.position.y+5f, _goMove.transform.position.z-5f);
			
			_goMove.transform.localScale = new Vector3(1.7f, 1.7f, 1f);
			
			// Sets the card camera to depth 9, the same value CardEffectPosition restores when it
			// finishes.
			SCard._this._cameraCard.depth = 9f;
			
			// Tween new Item    
			_goEffectPowerUp02 = EffectPlay("Effect/Prefab/Cardup/C_Upgrade02");
			_goEffectPowerUp02.transform.name = "EffectPowerUp02";
			_goEffectPowerUp02.transform.parent = gameObject.transform;
			_goEffectPowerUp02.transform.localPosition = new Vector3(-80f, 10f, -100f);
			
			// EffectFadeIn is reached only through this tween's oncomplete string, so it must keep
			// its name. The fade-in and the exit together end about 1.5 s after Start.
			iTween.FadeTo(_goMove, iTween.Hash(	"alpha", 1f,
				"time", 0.1f,
				"oncompletetarget", gameObject,
				"oncomplete", "EffectFadeIn"
			));
		}
		else
		{	// 업그레이드 불가능
			// With no card object the sequence ends here, firing the end delegate but never the
			// update delegate.
			Destroty();
			
			// 애니메이션 종료
			if(null != _delEffectEnd)
				_delEffectEnd();
			
			_bPowerUp = false;
		}
	}
	
	/// <summary>
	/// After a 0.4 s delay, fades the card to transparent and moves both the card and the item by
	/// -200 on x over one second.
	/// </summary>
	private void EffectFadeIn()
	{
		float fDelay = 0.4f;
		float fTime = 1f;
		float fMove = -200f;
		iTween.EaseType type1 = iTween.EaseType.easeOutSine;
		iTween.EaseType type2 = iTween.EaseType.easeOutSine;
		
		iTween.FadeTo(_goMove, iTween.Hash(	"alpha", 0f,
		                                   "easeType", type1,
		                                   "delay", fDelay,
		                                   "time", fTime
		                                   ));
		
		iTween.MoveBy(_goMove, iTween.Hash(  "x", fMove,
		                                   "easeType", type2,
		                                   "delay", fDelay,
		                                   "time", fTime
		                                   ));
		
		// 업그레이드 플레이어 퇴장
		iTween.MoveBy(_goEffectPowerUpPlayer.gameObject, iTween.Hash( "x", fMove,
		                                                             "easeType", type2,
		                                                             "delay", fDelay,
		                                                             "time", fTime
		                                                             ));
	}

	private void EffectPowerUp()
	{
		_iStep = 2;
		_fTime = 2.7f;
	}

	/// <summary>
	/// Entered when phase 2 ends, 2.9 s after Start. The second upgrade effect is removed at once
	/// so the success effects replace it.
	/// </summary>
	private void EffectCard()
	{
		_iStep = 3;
		_fTime = 1f;

		// Player Effect
		DestroyImmediate(_goEffectPowerUp02);

        // 상위 효과
        _goEffectPowerUpSuccess = EffectPlay("Effect/Prefab/Cardup/C_UpgradeFront");
        _goEffectPowerUpSuccess.transform.name = "EffectPowerUpSuccess";
        _goEffectPowerUpSuccess.transform.parent = gameObject.transform;
		_goEffectPowerUpSuccess.transform.localPosition = new Vector3(-114f, 16f, 250f);
        
        _goEffectPowerUpSuccessBack = EffectPlay("Effect/Prefab/Cardup/C_UpgradeBack");
        _goEffectPowerUpSuccessBack.transform.name = "EffectPowerUpSuccessBack";
        _goEffectPowerUpSuccessBack.transform.parent = gameObject.transform;
        _goEffectPowerUpSuccessBack.transform.localPosition = new Vector3(-114f, 16f, 250f);
        
        _goEffectPowerUpSilver = EffectPlay("Effect/Prefab/Cardup/C_UpgradeSilver");
        _goEffectPowerUpSilver.transform.name = "EffectPowerUpSilver";
        _goEffectPowerUpSilver.transform.parent = gameObject.transform;
		// The silver effect uses its own offset, at z -150 against the 250 of the success layers.
		_goEffectPowerUpSilver.transform.localPosition = new Vector3(-42f, -37f, -150f);
	}

	// Update is called once per frame
	void Update()
	{
		if(_bPowerUp)
		{
			if(_iStep==1)
			{
				// Each phase change sets _fTime afresh, so time left over from the frame that
				// crossed zero is discarded.
				_fTime -= Time.deltaTime;
				if(0f >= _fTime)
				{
					EffectPowerUp();
				}
	      }
	      else if(_iStep==2)
			{
				_fTime -= Time.deltaTime;
				if(0f >= _fTime)
				{
					EffectCard();
				}
			}
			else if(_iStep==3)
			{
				_fTime -= Time.deltaTime;
				if(0f>= _fTime)
				{
					_iStep = 4;
					_fTime = 2f;
					
					// The update delegate fires as phase 4 begins, 2 s before the end delegate.
					if(null != _delEffectUpdate) _delEffectUpdate();
				}
			}
			else if(_iStep==4)
			{
				_fTime -= Time.deltaTime;
				if(0f >= _fTime)
				{
	        		Destroty();
	        		
					// 애니메이션 종료
					if(null != _delEffectEnd) _delEffectEnd();
					
					_bPowerUp = false;
				}
			}
		}
	}
}
