/*
 * Plays the rare upgrade sequence on a card that is an all-star version. Start spawns the opening
 * effects and tweens the card object passed in through SetEffectMoveGo. Update then runs a
 * four-phase timer: it spawns the all-star front and back effects, fires the update delegate, and
 * finally destroys every spawned effect and fires the end delegate. The phases last 0.2, 2.7, 3
 * and 2 seconds, so the end delegate fires about 7.9 seconds after Start. The card object must be
 * set before Start runs; without it the sequence ends at once.
 */
using UnityEngine;

public class CardEffectAllStar : CardEffectBase
{
	// Player
	private GameObject		_goEffectPowerUp01;
	private GameObject		_goEffectPowerUp02;
	private GameObject		_goEffectPowerUpPlayer;
	private GameObject		_goEffectRare;
	private GameObject		_goEffectRareBack;

	/// <summary>
	/// Current phase of the Update timer, 1 to 4 once Start has run with a card object; each phase
	/// counts _fTime down to zero before moving on.
	/// </summary>
	private int _iStep;
	/// <summary>
	/// Cleared when the sequence ends, which stops Update from doing any further work.
	/// </summary>
	private bool _bPowerUp = true;

	/// <summary>
	/// Removes every effect this class spawns; it runs when phase 4 ends, and also on the no-card
	/// path, before anything has been spawned.
	/// </summary>
	void Destroty()
	{
		DestroyImmediate(_goEffectPowerUp01);
		DestroyImmediate(_goEffectPowerUp02);
		DestroyImmediate(_goEffectPowerUpPlayer);
		DestroyImmediate(_goEffectRare);
		DestroyImmediate(_goEffectRareBack);
	}

	// Use this for initialization
	void Start()
	{
		EffectCardJoin();
	}

	private void EffectCardJoin()
	{
        if (null != _goMove)
        {
            _iStep = 1;
            // Phase 1 is a 0.2 s wait; the tweens started below run on their own clocks alongside
            // it.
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
			
			SCard._this._cameraCard.depth = 9f;
			
			// Tween new Item    
			_goEffectPowerUp02 = EffectPlay("Effect/Prefab/Cardup/C_Upgrade02");
			_goEffectPowerUp02.transform.name = "EffectPowerUp02";
			_goEffectPowerUp02.transform.parent = gameObject.transform;
			_goEffectPowerUp02.transform.localPosition = new Vector3(-80f, 10f, -100f);
			
			// EffectFadeIn is reached only through this tween's oncomplete, by name, so it must
			// keep that name. The 0.1 s fade-in plus the 0.4 s delay and 1 s exit finish about 1.5
			// s after Start, well before phase 2 ends at 2.9 s.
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
	/// Runs when the fade-in finishes. After a 0.4 s delay it fades the card to transparent and
	/// moves both the card and the item by -200 on x over one second, so they leave together.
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

	private void EffectCard()
	{
		_iStep = 3;
		_fTime = 3f;

        // Player Effect
        _goEffectRare = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardup/AllStarPlayer_card")));
        _goEffectRare.transform.name = "EffectAllStar";
        _goEffectRare.transform.parent = gameObject.transform;
        _goEffectRare.transform.localPosition = new Vector3(-108f, 14f, 200f);
        _goEffectRareBack = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardup/Rare_Back")));
        _goEffectRareBack.transform.name = "EffectAllStarBack";
        _goEffectRareBack.transform.parent = gameObject.transform;
        _goEffectRareBack.transform.localPosition = new Vector3(-108f, 14f, 200f);
    }

	// Update is called once per frame
	void Update()
	{
		if(_bPowerUp)
		{
			if(_iStep==1)
			{
				// Each phase change sets _fTime afresh rather than adding to it, so time left over
				// from the frame that crossed zero is discarded.
				_fTime -= Time.deltaTime;
				if(0f >= _fTime)
				{
					EffectPowerUp();
				}
			}
			else if(_iStep == 2)
			{
				_fTime -= Time.deltaTime;
				if(0f >= _fTime)
				{
                    EffectCard();
				}
			}
			else if(_iStep == 3)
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
			else if(_iStep == 4)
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
