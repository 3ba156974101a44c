/*
 * Runs the card fusion menu for the card in _stPlayer, with an enhancement tab and a transcendence
 * tab that each build a list of material cards. SetItemGroupList and SetStuffList filter the
 * team's players, pair them into rows in _listCardMenuFusion, and pass that list to the adapter by
 * reference, selecting the first row's left player in _stPlayerSelect when the list is not empty.
 * Tapping a row button moves the selection, Action shows the selected card in an overlay, Response
 * rebuilds the list, hides the panels and schedules PowerUpPlayerOut, and End puts the hidden
 * panels back. Awake must run first, because every list build calls into the adapter it creates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class CardMenuFusion : CardMenu
{
	/// <summary>
	/// Slides between local x 0 (shown) and x 500 (out of the way), opposite to _goPowerUpItem,
	/// which moves between x 500 and x 50.
	/// </summary>
	public GameObject	_goPowerUpPlayer;
	public GameObject	_goPowerUpItem;
	public CardMenuFusionItem _scrCardMenuFusionItem;
	
	/// <summary>
	/// One row of the material list: the left player is required because the constructor writes to
	/// it unconditionally, and the right player is null on the last row when the count is odd.
	/// </summary>
	public class STCardMenuFusion
	{
		public Defines.STPlayer			_stPlayerLeft;
		public Defines.STPlayer			_stPlayerRight;
		
		public CardMenuPowerupList		_scrCardMenuPowerupList;
		/// <summary>
		/// Clears both selection flags, so a freshly rebuilt list starts with nothing selected
		/// until the caller marks one.
		/// </summary>
		public STCardMenuFusion(Defines.STPlayer stPlayerL, Defines.STPlayer stPlayerR)
		{
			_stPlayerLeft	= stPlayerL;
			_stPlayerLeft.bSelected = false;
			_stPlayerRight	= stPlayerR;
			
			if ( stPlayerR != null )
				_stPlayerRight.bSelected = false;
		}
	}
	/// <summary>
	/// Rebuilt in place by both list builders and shared with the adapter, which holds this same
	/// list object.
	/// </summary>
	private List<STCardMenuFusion> _listCardMenuFusion;
	private EfficedentAdapter _adapter;
	public T3ListViewShuttleVertical _listView;
	
	public T3DynamicFont	_dfontFusionNone;
	public T3DynamicFont	_dfontFusionItemNone;
	
	//강화
	public T3BaseButton			_btnFusionUse;
	public exSprite				_sprFusionDP;
	public T3DynamicFont		_dfontFusionDP;
	public exSprite				_sprFusionFP;
	public T3DynamicFont		_dfontFusionFP;
	public GameObject       	_goFusionRate;
	public T3DynamicFont		_dfontFusionRateCard;
	public T3DynamicFont		_dfontFusionRateItem;
	public exSprite				_sprFusionRateItemIcon;
	
	public exSprite				_sprTransItemIcon;
	
	public T3BaseButton			_btnBottom;
	public T3DynamicFont		_dfontBottom;
	
	public GameObject			_goCardMenuFusionPowerUpPlayer;
	public GameObject			_goCardMenuFusionPowerUpPlayerPlayer;
	public T3BaseButton			_btnCardMenuFusion;
	public exSprite				_sprCardMenuFusionPlayer;
	public exSprite				_sprCardMenuFusionTopNation;
	public exSprite				_sprCardMenuFusionTopPosition;
	public T3DynamicFont		_dfontCardMenuFusionName;
	public exSprite				_sprCardMenuFusionLevel;
	public exSprite				_sprCardMenuFusionLevelStar;
	public exSprite				_sprCardMenuFusionPotenStar;
	public exSprite				_sprCardMenuFusionExp;
	public T3DynamicFont		_dfontCardMenuFusionExp;
	public exSprite				_sprCardMenuFusionSelect;
	public exSprite				_sprCardMenuFusionBottom;
	public exSprite				_sprCardMenuFusionEnchant;
	public exSprite				_sprCardMenuFusionEnchantLevel;
	
	public T3DynamicFont		_dfontPowerupUpgrade;
	public T3DynamicFont		_dfontPowerupEnchantRate;
	public T3DynamicFont		_dfontPowerupItemSlot;
	public T3DynamicFont		_dfontPowerupItemUse;
	public T3DynamicFont		_dfontTranscendence;
	public T3DynamicFont		_dfontTransitem;
	
	public GameObject			_goFusionBonusRate;
	public T3DynamicFont		_dfontPowerupEnchantBonusRate;
	public T3DynamicFont		_dfontPowerupEnchantBonusBonus;
	
	private CardMenuFusionRate	_scrCardMenuFusionRate;
	
	/// <summary>
	/// Material card that Action shows; set to the first row's left player after a non-empty
	/// rebuild, or to the tapped player by tag 5910.
	/// </summary>
	private Defines.STPlayer 	_stPlayerSelect;
	
	/// <summary>
	/// Dark colour for disabled costs and unselected marks; _ColorP is opaque white, _ColorC is
	/// fully transparent and hides sprites, and _ColorB is the dark grey used for the overlay
	/// card's bottom.
	/// </summary>
	private Color				_ColorM			= new Color(0.1f, 0.1f, 0.1f, 1.0f);
	private Color				_ColorP			= new Color(1.0f, 1.0f, 1.0f, 1.0f);
	private Color				_ColorC			= new Color(1.0f, 1.0f, 1.0f, 0.0f);
	private Color				_ColorB			= new Color(0.2f, 0.2f, 0.2f, 1.0f);
	
	/// <summary>
	/// Set for the duration of the 5910 tap handler and cleared at its end; SetItemGroupList also
	/// clears it.
	/// </summary>
	private bool 				_bTouchLock;
	
	/// <summary>
	/// Points at the most recently awakened instance; it is never cleared here.
	/// </summary>
	public static CardMenuFusion	_this	= null;
	public override void Awake ()
	{
		base.Awake();
		
		_this	= this;
		
		// The adapter must be attached before any list build, because both builders call
		// _adapter.SetData.
		_adapter	= new EfficedentAdapter();
		_listView.SetAdapter(_adapter);
		
		MakeNeedPowerupSheet();
		_scrCardMenuFusionItem.Init();
	}
	
	public override void Start ()
	{
		base.Start();
		
		_bTouchLock = false;
		// Unity's == null treats destroyed objects as null, so an effect already removed by
		// EffectCoroutine is skipped here.
		if (null != _goEffectBonus)
			Object.DestroyObject(_goEffectBonus);
	}
	
	public override void Update ()
	{
		// While the item script reports _bNotitem, the bottom button's alpha pulses; otherwise it
		// is forced back to fully opaque.
		if (_scrCardMenuFusionItem._bNotitem)
			ItemBottonShow();
		else
		{
			_ColorAlpha.a = 1.0f;
			_btnBottom.sprite.color = _ColorAlpha;
		}
			
	}
	
	public override void OnDestroy ()
	{
		base.OnDestroy();
		
		Object.DestroyImmediate(_goEffectBonus);
	}
	
	/// <summary>
	/// Shared alpha state of the bottom button pulse; _bbotton true means the alpha is falling.
	/// </summary>
	private Color 			_ColorAlpha 	= new Color(1.0f, 1.0f, 1.0f, 1.0f);
	private bool 			_bbotton 		= true;
	private float			_fTimeTick;
	/// <summary>
	/// Effect spawned by PowerUpPlayerOut; EffectCoroutine destroys it after one second, and
	/// MoveOut, Start and OnDestroy remove it earlier if it still exists.
	/// </summary>
	private GameObject      _goEffectBonus;
	
	#region Powerup Need
	/// <summary>
	/// One row of the PlayerEnchant table, with columns 0 to 4 mapped in field order.
	/// </summary>
	public class STNeedPowerupSheet
	{
		public int		_iIndex;
		public int		_iEnchantLevel;
		public int		_iPlayerLevel;
		public int		_iFPointNeed;
		public int		_iDPointNeed;
	}
	private List<STNeedPowerupSheet>	_listNeedPowerupSheet;
	
	/// <summary>
	/// Reads the table only once; rows are fetched with 1-based indexes from 1 to
	/// PlayerEnchant_count, so a count of zero leaves the list empty and every lookup returns zero
	/// costs.
	/// </summary>
	private void MakeNeedPowerupSheet()
	{
		if ( null == _listNeedPowerupSheet )
		{
			_listNeedPowerupSheet = new List<STNeedPowerupSheet>();
			
			int	iCount	= T3Lua.GetInt("PlayerEnchant_count");
			for ( int iIndex = 1; iIndex <= iCount; ++iIndex )
			{
				STNeedPowerupSheet	stNeedPowerupSheet	= new STNeedPowerupSheet();
				
				stNeedPowerupSheet._iIndex			= T3Lua.GetInt("PlayerEnchant", iIndex, 0);
				stNeedPowerupSheet._iEnchantLevel	= T3Lua.GetInt("PlayerEnchant", iIndex, 1);
				stNeedPowerupSheet._iPlayerLevel	= T3Lua.GetInt("PlayerEnchant", iIndex, 2);
				stNeedPowerupSheet._iFPointNeed		= T3Lua.GetInt("PlayerEnchant", iIndex, 3);
				stNeedPowerupSheet._iDPointNeed		= T3Lua.GetInt("PlayerEnchant", iIndex, 4);
				
				_listNeedPowerupSheet.Add(stNeedPowerupSheet);
			}
		}
	}
	
	/// <summary>
	/// Linear search for the first row matching both levels; with no match both costs become 0. For
	/// example, SetItemGroupList asks for enchant level 3 and player level 8 when the card is at
	/// enchant 2 with max cost level 8.
	/// </summary>
	private void GetNeedPowerupSheet(int iEnchantLevel, int iPlayerLevel, ref int iFPointNeed, ref int iDPointNeed)
	{
		if ( null == _listNeedPowerupSheet )
			MakeNeedPowerupSheet();
			  
		STNeedPowerupSheet	stNeedPowerupSheet	= _listNeedPowerupSheet.Find( (element) =>  
		{
			if ( iEnchantLevel == element._iEnchantLevel && iPlayerLevel == element._iPlayerLevel )
				return true;
			
			return false;
		});
		
		if ( null != stNeedPowerupSheet )
		{
			iFPointNeed	= stNeedPowerupSheet._iFPointNeed;
			iDPointNeed	= stNeedPowerupSheet._iDPointNeed;
			return ;
		}
		
		iFPointNeed	= 0;
		iDPointNeed	= 0;
		
		return ;
	}
	#endregion Powerup Need
	#region Menu
   	/// <summary>
   	/// Resets both panels to their starting x positions and labels, then picks the tab: a card with
   	/// max cost level 10 that is not all-star opens on transcendence, any other card opens on
   	/// enhancement.
   	/// </summary>
   	public override void MoveIn(Defines.STPlayer stPlayer)
	{
		base.MoveIn(stPlayer);
		
		_btnBottom.iTag	= 5913;
		
		_goPowerUpPlayer.transform.localPosition = new Vector3(0.0f, _goPowerUpPlayer.transform.localPosition.y, _goPowerUpPlayer.transform.localPosition.z);
		_goPowerUpItem.transform.localPosition	 = new Vector3(500.0f, _goPowerUpItem.transform.localPosition.y, _goPowerUpItem.transform.localPosition.z);
		
		AMiscGame.SetGameText(_dfontBottom, 656);
		
		AMiscGame.SetGameText(_dfontTab1, 399);			// 강화
		AMiscGame.SetGameText(_dfontTab2, 7002);		// 초월
		
		AMiscGame.SetGameText(_dfontPowerupUpgrade, 384);
		AMiscGame.SetGameText(_dfontPowerupEnchantRate, 385);
		AMiscGame.SetGameText(_dfontPowerupItemSlot, 386);
		AMiscGame.SetGameText(_dfontPowerupItemUse, 391);
			
		AMiscGame.SetGameText(_dfontPowerupEnchantBonusRate, 1701);
		// Integer division by 100 truncates, so a bonus of 250 shows as "+2%".
		AMisc.SetTextDynamic(_dfontPowerupEnchantBonusBonus, string.Format("+{0}%", stPlayer.iBonusEnchant / 100));
		
		int iTranscendenceItemCount = SharedData.stTranscendenceData.iItemCount;
		
		string strSetTextItemNone1 = string.Empty;
		string strSetTextItemNone2 = string.Empty;
		
		
		if(StringData.dicGameText.ContainsKey(7004) == true)
		{
			strSetTextItemNone1 = StringData.dicGameText[7004].GetDesc();
		}
		
		if(StringData.dicGameText.ContainsKey(7005) == true)
		{
			strSetTextItemNone2 = StringData.dicGameText[7005].GetDesc();
		}
		_dfontTranscendence.gameObject.SetActive(false);
		// The first line comes from text 7004, the second from text 7005, and the last line shows
		// the required item count; a missing key leaves its line empty.
		AMisc.SetTextDynamic(_dfontTranscendence, string.Format(strSetTextItemNone1 + "\n\n" + strSetTextItemNone2 + "\n{0}", iTranscendenceItemCount));
		
		if( _stPlayer.iMaxCostLevel		== 10
		&&	_stPlayer.ePlayerCardGrade	!= Defines.E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER )
		{
			_btnTab1.SetCollide(false);				//강화
			_btnTab1.SetChecked(false);
			_btnTab2.SetCollide(true);			//초월
			_btnTab2.SetChecked(true);
			
			StartToTranscendence();
			
			_dfontTranscendence.gameObject.SetActive(true);
			
			_scrCardMenuFusionItem.SetTranscendenceItemGroupList();
			
			_sprFusionRateItemIcon.gameObject.SetActive(false);
			_sprTransItemIcon.gameObject.SetActive(true);
			AMisc.SetTextDynamic(_dfontTransitem, CardMenuFusionItem._this._TransitemCount.ToString());
				
		}
		else 
		{

				// All-star cards cannot open the transcendence tab.
				if(_stPlayer.ePlayerCardGrade == Defines.E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER)
				{
					_btnTab2.SetCollide(false);
				}
				else
				{
					_btnTab2.SetCollide(true);			//초월
				}

				_scrCardMenuFusionItem.ItemGroupListSelect(null);
			
				_btnTab1.SetCollide(true);		//강화
				_btnTab1.SetChecked(true);
				_btnTab2.SetChecked(false);
				
				_sprFusionRateItemIcon.gameObject.SetActive(true);
				_sprTransItemIcon.gameObject.SetActive(false);
				
			    // ReSetFont moves this label to y 0 for transcendence, so the enhancement layout
			    // moves it back to y 25.
			    _dfontPowerupEnchantBonusRate.transform.localPosition = new Vector3(0.0f, 25.0f, -1.0f);
		}

	}
	
	private void MoveInTweenEnd()
	{
		AMiscGame.SetGameText(_dfontBottom, 656);
		_btnBottom.iTag	= 5913;
	}
	
	public override void MoveOut()
	{
		if (_goEffectBonus != null)
		{
			Object.DestroyImmediate(_goEffectBonus);
			_goEffectBonus = null;
		}
		
		// Removing the iTween component stops pending tweens on this object, including the timer
		// that Response sets to call PowerUpPlayerOut.
		iTween	itweenCom	= gameObject.GetComponent<iTween>();
		
		if ( null != itweenCom )
			Destroy(itweenCom);
			
		base.MoveOut();
	}
    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
		switch( button.iTag )
		{
			// A row cell button was tapped; SetCell stored the player on the button, and the right
			// button of an odd last row carries null, so the null check skips it.
			case( 5910 ):
				if ( _bTouchLock == false )
				{
					_bTouchLock	= true;
					
					_stPlayerSelect	= (Defines.STPlayer)button._obj;
					if ( _stPlayerSelect != null )
					{
						AMisc.SetTextDynamic(_dfontFusionRateCard, string.Format("{0}%", _stPlayerSelect.fRate));
						// Returns the rate panels to the y values that End also restores, undoing
						// the 800 offset set by Response.
						_goFusionRate.transform.localPosition = new Vector3(_goFusionRate.transform.localPosition.x, -70.0f, _goFusionRate.transform.localPosition.z);
						_goFusionBonusRate.transform.localPosition = new Vector3(_goFusionBonusRate.transform.localPosition.x, 200.0f, _goFusionBonusRate.transform.localPosition.z);
						
						int	iSelectIndex	= 0;
						// Compares player IDs across both sides of every row, so only entries with
						// the tapped ID stay selected.
						for( int iIndex = 0; iIndex < _listCardMenuFusion.Count; ++iIndex)
						{
							if ( _listCardMenuFusion[iIndex]._stPlayerLeft.ui64PlayerID == _stPlayerSelect.ui64PlayerID )
							{
								iSelectIndex	= iIndex;
								_listCardMenuFusion[iIndex]._stPlayerLeft.bSelected = true;
							}
							else
								_listCardMenuFusion[iIndex]._stPlayerLeft.bSelected = false;
							
							
							if ( _listCardMenuFusion[iIndex]._stPlayerRight != null )
							{
								if ( _listCardMenuFusion[iIndex]._stPlayerRight.ui64PlayerID == _stPlayerSelect.ui64PlayerID )
								{
									iSelectIndex	= iIndex;
									
									_listCardMenuFusion[iIndex]._stPlayerRight.bSelected = true;
								}
								else
									_listCardMenuFusion[iIndex]._stPlayerRight.bSelected = false;
							}
							
						}
						_adapter.SetData(_listCardMenuFusion);
						_adapter.notifyDataSetChanged(false);
					}
					_bTouchLock	= false;
				}
				break;
			
			// The bottom button toggles between tags 5913 and 5914: with an item chosen, 5913 only
			// clears the choice; without one, it opens the item list and slides the player panel
			// to x 500 and the item panel to x 50 over 0.4 s after a 0.1 s delay.
			case( 5913 ):
				if ( _scrCardMenuFusionItem._stItemGroupListSelect != null )
				{
					_scrCardMenuFusionItem.ItemGroupListSelect(null);
					AMiscGame.SetGameText(_dfontBottom, 656);
				}
				else 
				{
					_scrCardMenuFusionItem.SetItemGroupList();
					AMiscGame.SetGameText(_dfontBottom, 258);
					_btnBottom.iTag	= 5914;
					
					iTween.MoveTo(_goPowerUpPlayer,
						iTween.Hash("x", 500.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f)
					);
					
					iTween.MoveTo(_goPowerUpItem,
						iTween.Hash("x", 50.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f)
					);
				}
				break;

			// Slides the panels back to their MoveIn positions and restores tag 5913; if an item
			// is still chosen, the label switches to text 657.
			case( 5914 ):
				{
					AMiscGame.SetGameText(_dfontBottom, 656);
					_btnBottom.iTag	= 5913;
					
					iTween.MoveTo(_goPowerUpPlayer,
						iTween.Hash("x", 0.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f)
					);
					
					iTween.MoveTo(_goPowerUpItem,
						iTween.Hash("x", 500.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f)
					);
				
					if ( _scrCardMenuFusionItem._stItemGroupListSelect != null )
						AMiscGame.SetGameText(_dfontBottom, 657);
				}
				break;
		
			case( 5915 ):
				{
					Defines.STItemGroupList	stItemGroupList	= (Defines.STItemGroupList)button._obj;
				}
				break;
	
			// Enhancement tab. SetRate runs before the rebuild, and SetItemGroupList then rewrites
			// the rate text from the first row of the rebuilt list.
			case( 5916 ):
				_btnTab1.SetChecked(true);
				_btnTab2.SetChecked(false);
				
				_btnFusionUse.iTag	= 5921;
				_btnBottom.SetCollide(true);

				SetRate();
				
				AMiscGame.SetGameText(_dfontPowerupEnchantRate, 385);
				AMiscGame.SetGameText(_dfontPowerupEnchantBonusRate, 1701);
				_dfontPowerupEnchantBonusRate.transform.localPosition = new Vector3(0.0f, 25.0f, -1.0f);
				AMisc.SetTextDynamic(_dfontFusionRateItem, "+0%");
				
				SetItemGroupList();
				_scrCardMenuFusionItem.ItemGroupListSelect(null);
				_dfontTranscendence.gameObject.SetActive(false);
				_dfontTransitem.gameObject.SetActive(false);
				_btnBottom.gameObject.SetActive(true);
				_sprFusionRateItemIcon.gameObject.SetActive(true);
				
				_sprTransItemIcon.gameObject.SetActive(false);
				
				
				break;
							
			// Transcendence tab: the panels slide back, the bottom button is disabled and hidden,
			// and SetStuffList must run before ReSetFont, which then replaces the rate labels with
			// the transcendence texts.
			case( 5917 ):
				_btnTab1.SetChecked(false);
				_btnTab2.SetChecked(true);
				
				_btnFusionUse.iTag	= 5922;
				_btnBottom.iTag = 5913;

				iTween.MoveTo(_goPowerUpPlayer,
					iTween.Hash("x", 0.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f)
				);
				
				iTween.MoveTo(_goPowerUpItem,
					iTween.Hash("x", 500.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f)
				);
				
				_btnBottom.SetCollide(false);
				
				SetStuffList();
				ReSetFont();
				
				_dfontTranscendence.gameObject.SetActive(true);
				_dfontTransitem.gameObject.SetActive(true);
				_btnBottom.gameObject.SetActive(false);
				_scrCardMenuFusionItem.SetTranscendenceItemGroupList();
				
				_sprFusionRateItemIcon.gameObject.SetActive(false);
				_sprTransItemIcon.gameObject.SetActive(true);
				AMisc.SetTextDynamic(_dfontTransitem, CardMenuFusionItem._this._TransitemCount.ToString());

				break;
		}
	}
	
	/// <summary>
	/// Sets up the transcendence layout the same way as tag 5917 but leaves the tab buttons and
	/// panel positions alone; MoveIn calls it after choosing the tab itself.
	/// </summary>
	public void StartToTranscendence()
	{
		{
			_btnFusionUse.iTag	= 5922;
			_btnBottom.SetCollide(false);
				
			SetStuffList();
			ReSetFont();
			_dfontTranscendence.gameObject.SetActive(true);
			_dfontTransitem.gameObject.SetActive(true);
			_btnBottom.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Builds the transcendence list from other players with both format indexes at 100 and max
	/// cost level 10, sorted by the fRate values already stored on them (highest first), then by
	/// grade.
	/// </summary>
	private void SetStuffList()
	{
		if ( _listCardMenuFusion == null )
		{
			_listCardMenuFusion	= new List<STCardMenuFusion>();
		}
		_listCardMenuFusion.Clear();
		List<Defines.STPlayer>	listPlayer	= SharedData.stTeamInfo.listPlayer
																.Where(row => row.ui64PlayerID != _stPlayer.ui64PlayerID)
																.Where(row => (row.iTeamFormatIdx1 == 100 && row.iTeamFormatIdx2	== 100))
															   .Where(row => row.iMaxCostLevel == 10)
															   .OrderByDescending(row => row.fRate)
															   .ThenBy(row => row.ePlayerCardGrade)
															   .ToList();
		int iPriceFund	=  SharedData.stTranscendenceData.iPriceFund;
		int iPriceDPoint = SharedData.stTranscendenceData.iPriceDPoint;
		
		int	iNum	= listPlayer.Count();
		int iIndex	= 0;

		// C# evaluates arguments left to right, so the two increments take consecutive players; 5
		// players give rows (0,1), (2,3) and (4,null).
		while( iIndex < iNum )
		{
			if ( iNum - iIndex == 1 )
				_listCardMenuFusion.Add( new STCardMenuFusion( listPlayer[iIndex++], null ) );
			else
				_listCardMenuFusion.Add( new STCardMenuFusion( listPlayer[iIndex++], listPlayer[iIndex++] ) );
		}
		
		// The fusion button is disabled when there is no candidate, the card is below max cost
		// level 10, or too few transcendence items are owned; only the first two cases also empty
		// the list and show text 7003, while an item shortage alone keeps the list and paints the
		// item count red.
		if(listPlayer.Count == 0|| _stPlayer.iMaxCostLevel < 10 
		   || CardMenuFusionItem._this._TransitemCount < SharedData.stTranscendenceData.iItemCount )
		{
				if(listPlayer.Count == 0 || _stPlayer.iMaxCostLevel < 10)
				{
					_listCardMenuFusion.Clear();
					
					if(StringData.dicGameText.ContainsKey(7003) == true)
					{
						AMisc.SetTextDynamic(_dfontFusionNone, StringData.dicGameText[7003].GetDesc());
					}
				}
				
				_btnFusionUse.SetChecked(true);
				_btnFusionUse.SetCollide(false);
				_btnFusionUse.SetImage("card_growth_stat_m", "card_growth_stat_m", "");
				_dfontTransitem._Color = Color.red;
		}
		else
		{
			_btnFusionUse.SetChecked(false);
			_btnFusionUse.SetCollide(true);
			_btnFusionUse.SetImage("card_powerup_bt_n", "card_powerup_bt_p", "");
			
			AMisc.SetTextDynamic(_dfontFusionNone, string.Empty);
			
		}

		if ( 0 != _listCardMenuFusion.Count )
		{
			_stPlayerSelect	= _listCardMenuFusion[0]._stPlayerLeft;
			_stPlayerSelect.bSelected = true;
		}
				
		
		// Costs come from the shared transcendence data, formatted with "n0" as whole numbers with
		// group separators.
		AMisc.SetTextDynamic(_dfontFusionDP,	iPriceDPoint.ToString("n0"));
		AMisc.SetTextDynamic(_dfontFusionFP, iPriceFund.ToString("n0"));
		
		
		
		_adapter.SetData(_listCardMenuFusion);
		_adapter.notifyDataSetChanged(true);
	}
	
    /// <summary>
    /// Switches the labels to the transcendence layout: text 7000 at y 0, the rate and bonus
    /// numbers hidden, and the rate caption set to text 7001 followed by a fixed "100%".
    /// </summary>
    private void ReSetFont()
    {
        if (StringData.dicGameText.ContainsKey(7000) == true)
        {
            AMisc.SetTextDynamic(_dfontPowerupEnchantBonusRate, StringData.dicGameText[7000].GetDesc());
        }

        _dfontPowerupEnchantBonusRate.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
      
        _dfontFusionRateCard.gameObject.SetActive(false);
        _dfontFusionRateItem.gameObject.SetActive(false);
        _dfontPowerupEnchantBonusBonus.gameObject.SetActive(false);
        
        if(StringData.dicGameText.ContainsKey(7001) == true)
        {
            AMisc.SetTextDynamic(_dfontPowerupEnchantRate, StringData.dicGameText[7001].GetDesc() + "\n100%");
        }
    }

	/// <summary>
	/// Shows the stored rate with the default float format, so 100 shows "100%" and 37.5 shows
	/// "37.5%"; with no selection it shows "0%".
	/// </summary>
	public void SetRate()
	{
		_dfontFusionRateCard.gameObject.SetActive(true);
		
		AMiscGame.SetGameText(_dfontBottom, 656);
		if ( _stPlayerSelect != null )
		{
			AMisc.SetTextDynamic(_dfontFusionRateCard, string.Format("{0}%", _stPlayerSelect.fRate));
		}
		else
			AMisc.SetTextDynamic(_dfontFusionRateCard, "0%");
	}

	public override void Action()
	{
		PowerUpPlayerIn(_stPlayerSelect);
	}
	
	/// <summary>
	/// iTween calls PowerUpPlayerOut by name when the 3.5 s timer finishes; meanwhile the rate
	/// panels and bottom button move to y 800 and the fusion button and list are hidden until End
	/// restores them.
	/// </summary>
	public override void Response()
	{
		SetItemGroupList();
		
		iTween.UpdateTime(gameObject,
						  iTween.Hash("time", 3.5f,
										"oncompletetarget",	gameObject,
										"oncomplete", "PowerUpPlayerOut")
                         );
		
		_goFusionRate.transform.localPosition = new Vector3(_goFusionRate.transform.localPosition.x, 800.0f, _goFusionRate.transform.localPosition.z);
		_goFusionBonusRate.transform.localPosition = new Vector3(_goFusionBonusRate.transform.localPosition.x, 800.0f, _goFusionBonusRate.transform.localPosition.z);
		_btnBottom.transform.localPosition = new Vector3(_btnBottom.transform.localPosition.x, 800.0f, _btnBottom.transform.localPosition.z);
		
		_scrCardMenuFusionItem.ItemGroupListSelect(null);
		
		_btnFusionUse.gameObject.SetActive(false);
		_listView.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Enhancement list: other players with both format indexes at 100 and the same max cost level
	/// as the card; for an all-star card, only all-star candidates are kept.
	/// </summary>
	public override void SetItemGroupList()
	{
		_btnFusionUse.iTag	= 5921;
		_btnBottom.SetCollide(true);
		
		_dfontTranscendence.gameObject.SetActive(false);
		_dfontTransitem.gameObject.SetActive(false);
		_btnBottom.gameObject.SetActive(true);
		_dfontFusionRateItem.gameObject.SetActive(true);
		_dfontFusionRateCard.gameObject.SetActive(true);
		_dfontPowerupEnchantBonusBonus.gameObject.SetActive(true);

		_bTouchLock = false;
		
		if (null != SCard._this)
		{
			AMisc.SetTextDynamic(SCard._this._dfontPlayerCount, string.Format("{0}", SharedData.stTeamInfo.listPlayer.Count));
		}
		
		AMiscGame.SetGameText(_dfontPowerupEnchantBonusRate, 1701);
		AMisc.SetTextDynamic(_dfontPowerupEnchantBonusBonus, string.Format("+{0}%", _stPlayer.iBonusEnchant / 100));

		if ( null == _listCardMenuFusion )
		{
			_listCardMenuFusion	= new List<STCardMenuFusion>();
		}
		_listCardMenuFusion.Clear();
		
		List<Defines.STPlayer> list = new List<Defines.STPlayer>();
		if(_stPlayer.ePlayerCardGrade == Defines.E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER)
		{
			list = SharedData.stTeamInfo.listPlayer
				.Where(row => row.ui64PlayerID != _stPlayer.ui64PlayerID)
				.Where(row => (row.iTeamFormatIdx1 == 100 && row.iTeamFormatIdx2	== 100))
				.Where(row => (row.iTeamFormatIdx2 == 100))
				.Where(row => row.iMaxCostLevel == _stPlayer.iMaxCostLevel)
				.Where(row => (row.ePlayerCardGrade == Defines.E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER))
				.ToList();
			
			list = list	.Where(row => row.iLicenseNumber == _stPlayer.iLicenseNumber || row.iMaxCostLevel == _stPlayer.iMaxCostLevel)
						.ToList();
		}
		else
		{
			list = SharedData.stTeamInfo.listPlayer
				.Where(row => row.ui64PlayerID != _stPlayer.ui64PlayerID)
				.Where(row => (row.iTeamFormatIdx1 == 100 && row.iTeamFormatIdx2	== 100))
				.Where(row => row.iMaxCostLevel == _stPlayer.iMaxCostLevel)
				.ToList();
			
			list = list	.Where(row => row.iLicenseNumber == _stPlayer.iLicenseNumber || row.iMaxCostLevel == _stPlayer.iMaxCostLevel)
						.ToList();
		}
		
		
		if ( null == _scrCardMenuFusionRate )
			_scrCardMenuFusionRate = new CardMenuFusionRate();
		
		// A candidate with the same license number gets a rate of 100; any other gets
		// GetFusionRate(max cost level, the card's enchant level + 1, the candidate's enchant
		// level), where rare grades count as enchant level 6. For example, a card at enchant 2
		// with a rare candidate gives GetFusionRate(maxCost, 3, 6).
		for ( int iIndex = 0; iIndex < list.Count; ++iIndex )
		{
			if ( list[iIndex].iLicenseNumber == _stPlayer.iLicenseNumber )
				list[iIndex].fRate	= 100.0f;
			else
			{
				int	iPlayerEnchantLevel		= _stPlayer.iEnchantLevel + 1;
				int	iInputPlayerEnchantLevel= list[iIndex].iEnchantLevel;
				switch (list[iIndex].ePlayerCardGrade)
				{
				case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
				case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
					iInputPlayerEnchantLevel	= 6;
					break;
				default:
					break;
				}
				// The rate is written onto the shared player objects, so SetStuffList later sorts
				// by these same stored values.
				list[iIndex].fRate	= _scrCardMenuFusionRate.GetFusionRate(_stPlayer.iMaxCostLevel, 
														iPlayerEnchantLevel,
														iInputPlayerEnchantLevel);
			}
		}
		
		// Sorts highest rate first; List.Sort does not keep the original order of equal rates.
		list.Sort( 
			delegate(Defines.STPlayer a,Defines.STPlayer b) 
			{ 
				float fRateA = a.fRate;
				float fRateB = b.fRate;
				return fRateB.CompareTo(fRateA);
			} 
		);

		int	iNum	= list.Count();
		int iListIndex	= 0;
		while( iListIndex < iNum )
		{
			if ( iNum - iListIndex == 1 )
				_listCardMenuFusion.Add( new STCardMenuFusion( list[iListIndex++], null ) );
			else
				_listCardMenuFusion.Add( new STCardMenuFusion( list[iListIndex++], list[iListIndex++] ) );
		}
		
		// With no candidate, the fusion button is disabled, explanation texts fill the empty-list
		// label, and costs and rates show zero in the dark colour.
		if ( 0 == _listCardMenuFusion.Count() )
		{
			_btnFusionUse.SetChecked(true);
			_btnFusionUse.SetCollide(false);
			_btnFusionUse.SetImage("card_growth_stat_m", "card_growth_stat_m", "");
			
			if(_stPlayer.ePlayerCardGrade == Defines.E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER)
			{		
				if(StringData.dicGameText.ContainsKey(671) == true)
				{
					AMisc.SetTextDynamic(_dfontFusionNone, StringData.dicGameText[671].GetDesc() + "\n" + StringData.dicGameText[404].GetDesc() + "\n" + StringData.dicGameText[406].GetDesc());
				}
			}
			else
			{
				if(StringData.dicGameText.ContainsKey(403) == true)
				{
					AMisc.SetTextDynamic(_dfontFusionNone, StringData.dicGameText[403].GetDesc() + "\n" + StringData.dicGameText[404].GetDesc() + "\n" + StringData.dicGameText[405].GetDesc() + "\n" + StringData.dicGameText[406].GetDesc());
				}
			}
			
			AMisc.SetTextDynamic(_dfontFusionItemNone, string.Empty);
			
			AMisc.SetTextDynamic(_dfontFusionDP, "0", _ColorM);
			AMisc.SetTextDynamic(_dfontFusionFP, "0", _ColorM);
			AMisc.SetTextDynamic(_dfontFusionRateCard, "0%");
			AMisc.SetTextDynamic(_dfontFusionRateItem, "+0%");
			
			_sprFusionDP.color = _ColorM;
			_sprFusionDP.Commit();
			_sprFusionFP.color = _ColorM;
			_sprFusionFP.Commit();
		}
		else
		{
			_btnFusionUse.SetChecked(false);
			_btnFusionUse.SetCollide(true);
			_btnFusionUse.SetImage("card_powerup_bt_n", "card_powerup_bt_p", "");
			
			AMisc.SetTextDynamic(_dfontFusionNone, string.Empty);
			AMisc.SetTextDynamic(_dfontFusionItemNone, string.Empty);
			
			// Defaults the selection to the top-rated candidate and prices the next enchant level
			// from the sheet at the card's max cost level.
			_stPlayerSelect	= _listCardMenuFusion[0]._stPlayerLeft;
			_stPlayerSelect.bSelected = true;
			AMisc.SetTextDynamic(_dfontFusionRateCard, string.Format("{0}%", _stPlayerSelect.fRate));
			AMisc.SetTextDynamic(_dfontFusionRateItem,  "+0%");


			int	iFpoint	= 0;
			int iDpoint	= 0;
			GetNeedPowerupSheet(_stPlayer.iEnchantLevel+1, _stPlayer.iMaxCostLevel, ref iFpoint, ref iDpoint);

			AMisc.SetTextDynamic(_dfontFusionDP, iDpoint.ToString("n0"), _ColorP);	// 덱포인트 소모
			AMisc.SetTextDynamic(_dfontFusionFP, iFpoint.ToString("n0"), _ColorP);	// 펀드 소모
			
			_sprFusionDP.color = _ColorP;
			_sprFusionDP.Commit();
			_sprFusionFP.color = _ColorP;
			_sprFusionFP.Commit();
		}
		
		_adapter.SetData(_listCardMenuFusion);
		_adapter.notifyDataSetChanged(true);
		
	}
	
	public Defines.STPlayer GetSelectPlayer()
	{
		return _stPlayerSelect;
	}
	
	public Defines.STPlayer GetSTPlayer()
	{
		return _stPlayer;
	}

	/// <summary>
	/// Returns the first inventory entry of the chosen item group, or null when no group is chosen.
	/// </summary>
	public Defines.STInven GetSelectInven()
	{
		if ( _scrCardMenuFusionItem._stItemGroupListSelect != null )
			return _scrCardMenuFusionItem._stItemGroupListSelect._listInven[0];
		
		return null;
	}
	
	/// <summary>
	/// Fills the overlay card with stPlayer and moves it to the centre; nothing changes when
	/// stPlayer is null.
	/// </summary>
	private void PowerUpPlayerIn(Defines.STPlayer stPlayer)
	{
		if( stPlayer != null )
		{
            AMiscGame.SetGameText(_dfontPowerupEnchantBonusRate, 1701);
            AMisc.SetTextDynamic(_dfontPowerupEnchantBonusBonus, string.Format("+{0}%", stPlayer.iBonusEnchant / 100));

			_goCardMenuFusionPowerUpPlayer.transform.localPosition = new Vector3(0.0f, 0.0f, _goCardMenuFusionPowerUpPlayer.transform.localPosition.z);

			switch( stPlayer.ePlayerCardGrade )
			{
			case( Defines.E_CARDGRADE.E_CARDGRADE_RARE ):
			case( Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE ):
				_btnCardMenuFusion.SetImage("card_front_bg_rare", "card_front_bg_rare");
				break;
				
			case( Defines.E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER ):
				_btnCardMenuFusion.SetImage("card_front_AllStar", "card_front_AllStar");
				break;
				
			default:
				// Cards at max cost level 6 or above use a background named after their level (8
				// gives "card_front_bg8"); lower levels share "card_front_bg5". The enchant badge
				// is set only on this default branch.
				if ( stPlayer.iMaxCostLevel >= 6 )
				{
					string	strImageName	= string.Format("card_front_bg{0}", stPlayer.iMaxCostLevel);
					_btnCardMenuFusion.SetImage(strImageName, strImageName);
				}
				else
				{
					_btnCardMenuFusion.SetImage("card_front_bg5", "card_front_bg5");
				}
				
				if ( 0 < stPlayer.iEnchantLevel )
				{
					AMisc.SetAtlasImage(_sprCardMenuFusionEnchant, "atlas_enchant_bg");
					AMisc.SetAtlasImage(_sprCardMenuFusionEnchantLevel, string.Format("atlas_enchant_{0}", stPlayer.iEnchantLevel));
				}
				else
				{
					AMisc.SetImage(_sprCardMenuFusionEnchant, AMiscGame._texTrans, false);
					AMisc.SetImage(_sprCardMenuFusionEnchantLevel, AMiscGame._texTrans, false);
				}
				break;
			}
			AMisc.SetPhotoByWeb(_sprCardMenuFusionPlayer.gameObject, "rs" + stPlayer.iResID);
			AMiscGame.SetNation(_sprCardMenuFusionTopNation, stPlayer);
			AMisc.SetAtlasImage(_sprCardMenuFusionTopPosition, string.Format("atlas_position_{0}", stPlayer.GetPosAbName()));
			AMisc.SetTextDynamic(_dfontCardMenuFusionName, stPlayer.GetPlayerName());
			AMisc.SetAtlasImage(_sprCardMenuFusionLevel, string.Format("atlas_level_{0:00}", stPlayer.iCostLevel));
			// Star bars are clipped to level times 10 percent, so cost level 7 shows 70% of the
			// 274-wide strip.
			AMisc.SetClip(_sprCardMenuFusionLevelStar,	new Vector2(274.0f, 30.0f), new Vector2(stPlayer.iCostLevel * 100.0f / 10.0f, 100.0f));
			AMisc.SetClip(_sprCardMenuFusionPotenStar,	new Vector2(274.0f, 30.0f), new Vector2(stPlayer.iMaxCostLevel * 100.0f / 10.0f, 100.0f));
			
			float	fExp	= stPlayer.GetLevelExp();
			AMisc.SetClip(_sprCardMenuFusionExp, new Vector2(105.0f, 5.0f), new Vector2(fExp * 100.0f, 100.0f));
			// The percentage is truncated, so an exp fraction of 0.456 shows "45%".
			AMisc.SetTextDynamic(_dfontCardMenuFusionExp, string.Format("{0}%", (int)(fExp * 100)));
			
			if(stPlayer.bSelected == true)
				_sprCardMenuFusionSelect.color = _ColorP;
			else
				_sprCardMenuFusionSelect.color = _ColorM;
			
			_sprCardMenuFusionSelect.Commit();
		
			_btnCardMenuFusion.SetCollide(true);
			_sprCardMenuFusionBottom.color = _ColorB;
			_sprCardMenuFusionBottom.Commit();
		}
	}
	
	/// <summary>
	/// Clears the overlay card and makes it untouchable again, then refreshes the bonus text; when
	/// the card has a bonus, it spawns the bonus effect under this object at local (60, 200, -100).
	/// </summary>
	private void PowerUpPlayerOut()
	{
		_btnCardMenuFusion.SetImage("Images/Common/transparence", "Images/Common/transparence");
		AMisc.SetImage(_sprCardMenuFusionPlayer, AMiscGame._texTrans, false);
		AMisc.SetImage(_sprCardMenuFusionTopNation, AMiscGame._texTrans, false);
		AMisc.SetImage(_sprCardMenuFusionTopPosition, AMiscGame._texTrans, false);
		AMisc.SetTextDynamic(_dfontCardMenuFusionName, string.Empty);
		AMisc.SetImage(_sprCardMenuFusionLevel, AMiscGame._texTrans, false);
		AMisc.SetClip(_sprCardMenuFusionLevelStar, new Vector2(274.0f, 30.0f), new Vector2(0, 100.0f));
		AMisc.SetClip(_sprCardMenuFusionPotenStar, new Vector2(274.0f, 30.0f), new Vector2(0, 100.0f));
		AMisc.SetImage(_sprCardMenuFusionExp, AMiscGame._texTrans, false);
		AMisc.SetTextDynamic(_dfontCardMenuFusionExp, string.Empty);
		
		_sprCardMenuFusionSelect.color = _ColorC;
		_sprCardMenuFusionSelect.Commit();
	
		_btnCardMenuFusion.SetCollide(false);
		_sprCardMenuFusionBottom.color = _ColorC;
		_sprCardMenuFusionBottom.Commit();
        
        AMiscGame.SetGameText(_dfontPowerupEnchantBonusRate, 1701);
        AMisc.SetTextDynamic(_dfontPowerupEnchantBonusBonus, string.Format("+{0}%", _stPlayer.iBonusEnchant / 100));
        
        if (_stPlayer.iBonusEnchant > 0)
        {
            _goEffectBonus = EffectPlay("Effect/Prefab/Cardup/Front_Failbonus");
            _goEffectBonus.transform.name = "EffectBonus";
            _goEffectBonus.transform.parent = gameObject.transform;
            _goEffectBonus.transform.localPosition = new Vector3(60f, 200f, -100f);
        }
	}
	
	/// <summary>
	/// Error codes 1 and 2 do the same thing: the overlay moves to y 800 and the inner card returns
	/// to x 0; other codes are ignored.
	/// </summary>
	public override void Error(int iError)
	{
		switch ( iError )
		{
		case ( 1 ):
			_goCardMenuFusionPowerUpPlayer.transform.localPosition = new Vector3(0.0f, 800.0f, _goCardMenuFusionPowerUpPlayer.transform.localPosition.z);
			_goCardMenuFusionPowerUpPlayerPlayer.transform.localPosition = new Vector3(0.0f, _goCardMenuFusionPowerUpPlayerPlayer.transform.localPosition.y, _goCardMenuFusionPowerUpPlayerPlayer.transform.localPosition.z);
			break;
		case ( 2 ):
			_goCardMenuFusionPowerUpPlayer.transform.localPosition = new Vector3(0.0f, 800.0f, _goCardMenuFusionPowerUpPlayer.transform.localPosition.z);
			
			_goCardMenuFusionPowerUpPlayerPlayer.transform.localPosition = new Vector3(0.0f, _goCardMenuFusionPowerUpPlayerPlayer.transform.localPosition.y, _goCardMenuFusionPowerUpPlayerPlayer.transform.localPosition.z);
			break;
		}
	}
	#endregion Menu

	/// <summary>
	/// Undoes the offsets set by Response and PowerUpPlayerIn by returning each panel to its normal
	/// position, shows the button and list again, and refreshes the card view; the back action is
	/// forwarded only for rare, star player rare and all-star cards.
	/// </summary>
	public override void End(bool bBackAction)
	{
		if ( null != _goCardMenuFusionPowerUpPlayer )
			_goCardMenuFusionPowerUpPlayer.transform.localPosition = new Vector3(0.0f, 800.0f, _goCardMenuFusionPowerUpPlayer.transform.localPosition.z);
		
		if ( null != _goCardMenuFusionPowerUpPlayerPlayer )
			_goCardMenuFusionPowerUpPlayerPlayer.transform.localPosition = new Vector3(0.0f, _goCardMenuFusionPowerUpPlayerPlayer.transform.localPosition.y, _goCardMenuFusionPowerUpPlayerPlayer.transform.localPosition.z);
		
		if ( null != _goFusionRate )
			_goFusionRate.transform.localPosition = new Vector3(_goFusionRate.transform.localPosition.x, -70.0f, _goFusionRate.transform.localPosition.z);
	
		if ( null != _goFusionBonusRate )
			_goFusionBonusRate.transform.localPosition = new Vector3(_goFusionBonusRate.transform.localPosition.x, 200.0f, _goFusionBonusRate.transform.localPosition.z);
		
		if ( null != _btnBottom )
			_btnBottom.transform.localPosition = new Vector3(_btnBottom.transform.localPosition.x, -170.0f, _btnBottom.transform.localPosition.z);
		
		if ( null != _btnFusionUse )
			_btnFusionUse.gameObject.SetActive(true);
		
		if ( null != _listView )
			_listView.gameObject.SetActive(true);
		
		if ( null != SCard._this )
			SCard._this.UpdateCard();
		
		switch( _stPlayer.ePlayerCardGrade )
		{
			case( Defines.E_CARDGRADE.E_CARDGRADE_RARE ):
			case( Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE ):
			case( Defines.E_CARDGRADE.E_CARDGRADE_ALLSTARPLAYER ):
				if ( true == bBackAction ) 
				{
					if ( null != SCard._this )
						SCard._this.CardMenuBackAction();
				}
				break;
		}
	}
	#region Change ScrollTo 3 D
	/// <summary>
	/// At each step of at least 0.01 s, the alpha moves by the elapsed time, about one unit per
	/// second: alpha 1.0 with a 0.016 s step becomes 0.984. The direction flips once the alpha
	/// leaves the 0 to 1 range.
	/// </summary>
	protected void ItemBottonShow()
	{
		_fTimeTick += Time.deltaTime;
		if(_fTimeTick >= 0.01f)
		{
			if(_bbotton == false)
			{
				_ColorAlpha.a += _fTimeTick;
				_fTimeTick = 0.0f;
				
				_btnBottom.sprite.color = _ColorAlpha;
			}
			else
			{
				_ColorAlpha.a -= _fTimeTick;
				
				_fTimeTick = 0.0f;
				
				_btnBottom.sprite.color = _ColorAlpha;
			}
		}
		
		if(_ColorAlpha.a < 0.0f)
			_bbotton = false;
		else if(_ColorAlpha.a > 1.0f)
			_bbotton = true;
	}
	
	/// <summary>
	/// Instantiates the resource, strips the "(Clone)" suffix, parents it under this object at its
	/// prefab local position, and destroys it after one second.
	/// </summary>
	protected GameObject EffectPlay(string strPath)
	{
		GameObject	go	= (GameObject)GameObject.Instantiate(Resources.Load(strPath));
		go.name = go.name.Replace("(Clone)", string.Empty);
		Vector3 pos = go.transform.localPosition;
		SetParent( go, gameObject, pos);
		
		StartCoroutine(EffectCoroutine(go));
		
		return go;
	}
	
	IEnumerator EffectCoroutine(GameObject go)
	{
		yield return new WaitForSeconds(1.0f);
		
		GameObject.DestroyObject(go);
	}
	#endregion Change ScrollTo 3 D
}
