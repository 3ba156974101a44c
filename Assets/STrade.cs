/*
 * Scene controller that switches between a trade list page and a lazily created InTrade page by
 * sliding them horizontally. Its setters fill price and match-probability tables. Awake publishes
 * the instance in _this. The status bar state is mirrored into TradeList, whose per-frame Update
 * keeps the bar up or down.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// just scene
/// </summary>
public class STrade : GameScene
{
	public static STrade _this;
	public InTrade        _stInTrade;
	public TradeList      _stTradeList;
	//시세 설정
	public List<TradePrice> _listPrice;
	public struct TradePrice
	{
		public int Potential;
		public int Fund;
		public int DPoint;
	}
	//매치 확률 설정
	public List<TradeMProbability> _listMProbability;
	public struct TradeMProbability
	{
		public int Materialtype;
		public int Attribute;
		public int Probability;
	}

	//false = Tradelist , true = Intrade
	public bool PageState = false;


	public STrade()
	{
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	// start
	public override void Start()
	{
		base.Start();
		SMainMenu._this._scrStatusBar.Down();
	}

	// awake
	public override void Awake()
	{
		base.Awake();
		_this = this;
	}

	// update
	public override void Update()
	{
	}

	// touch up
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
			case 5920: //트레이드
				//트레이드 Up
				PageState = true;
				// TradeList.Update reapplies the bar position every frame from this flag, so the
				// flag, and not only the Up() call below, keeps the bar raised.
				TradeList._this._StatusBarState = true;
				//인트레이드가 없으면 생성
				if (null == _stInTrade)
				{
					//miscgame.cs 에 있는 함수를 미리 호출하여 인트레이드의 선수가 로딩되지 않았을 경우를 대비함
					AMisc.Progress(true, true, -1);   //로딩바 출력
					// Only the first press builds InTrade; later presses reactivate the same
					// object and attach it again as a sub scene.
					_stInTrade = InTrade.InstantiatePrefab(this.gameObject);
					//인트레이드의 선수 리스트를 셋팅
					_stInTrade.SetPlayerList();
				}
				//인트레이드 있음
				else
				{
					_stInTrade.gameObject.SetActive(true);
					_stInTrade.SetSubScene(this.gameObject);
				}
				_stTradeList.gameObject.transform.localPosition = new Vector3(-1300, _stTradeList.gameObject.transform.position.y, _stTradeList.gameObject.transform.position.z);
				_stInTrade.gameObject.transform.localPosition = new Vector3(0, _stInTrade.gameObject.transform.position.y, _stInTrade.gameObject.transform.position.z);
				SMainMenu._this._scrStatusBar.Up();
				break;

			case 8000: //트레이드 리스트
				//트레이드 Down
				if (PageState)
				{
					// Runs only after tag 5920 has set PageState, so _stInTrade exists here. Any
					// iTween running on this object is stopped before its x is reset to 0.
					PageState = false;
					iTween.Stop(gameObject);
					this.gameObject.transform.position = new Vector3(0, this.gameObject.transform.position.y, this.gameObject.transform.position.z);

					_stTradeList.gameObject.transform.localPosition = new Vector3(0, _stTradeList.gameObject.transform.position.y, _stTradeList.gameObject.transform.position.z);
					_stInTrade.gameObject.transform.localPosition = new Vector3(1500, _stInTrade.gameObject.transform.position.y, _stInTrade.gameObject.transform.position.z);
					TradeList._this._StatusBarState = false;
					SMainMenu._this._scrStatusBar.Down();
				}
				break;
		}
	}



	/// <summary>
	/// Each call appends one entry, and duplicates are kept; the list must already exist.
	/// </summary>
	public void SetPriceList(int Potential,int Fund,int DPoint)
	{
		TradePrice Price = new TradePrice();

		Price.Potential = Potential;
		Price.Fund = Fund;
		Price.DPoint = DPoint;
		_listPrice.Add(Price);
	}
	public void SetMProbability(int Materialtype,int Attribut,int Probability)
	{
		TradeMProbability Matchup = new TradeMProbability();

		//아이템 종류
		Matchup.Materialtype = Materialtype;
		//아이템 속성 1:일반 2:골드 3:호화
		Matchup.Attribute = Attribut;
		//확률
		Matchup.Probability = Probability;
		
		_listMProbability.Add(Matchup);
	}
}
