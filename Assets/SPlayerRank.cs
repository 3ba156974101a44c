/*
 * Popup that asks the server for player rankings, parses the reply into a goal list and an assist
 * list, and lays out up to ten cells for each on the left and right bodies. InstantiatePrefab
 * loads the prefabs once and creates the scene, Awake registers _this and creates the lists, and
 * PreStart sets the titles, parks both bodies off screen and sends the request.
 * ResponsePlayersRank fills the lists from the byte buffer, builds the cells and slides the bodies
 * in. Touching a cell shows that player on a card frame, and TweenOut slides everything away
 * before handing the bottom menu back to whichever parent scene is open.
 */
using System;
using Defines;
using UnityEngine;
using System.Collections.Generic;

public class SPlayerRank : PopupScene
{
	/// <summary>
	/// Set in Awake; while it is non-null, InstantiatePrefab refuses to create another instance.
	/// </summary>
	public static SPlayerRank _this = null;
	
	/// <summary>
	/// Loaded on the first InstantiatePrefab call and kept across instances; _goCell is the
	/// template that InitPlayerData clones for each cell.
	/// </summary>
	static GameObject _goPrefab = null;
	static GameObject _goCell = null;
	
	public GameObject _goCardFrame = null;
	public GameObject _goCard = null;
	public GameObject _goBodyL = null;
	public GameObject _goBodyR = null;
		
	public T3DynamicFont _fontTitleL = null;
	public T3DynamicFont _fontTitleR = null;
	
	/// <summary>
	/// Filled only by ResponsePlayersRank, in the order the records appear in the buffer.
	/// </summary>
	List<STRanker> _listGoal = null;
	List<STRanker> _listAssist = null;
	
	bool _bCardFront = true;
	
	public CardPlayerRotation _scrCardPlayerRotation = null;
	
	/// <summary>
	/// Returns null without creating anything when this popup or SBest11 is already open. aParam
	/// goes through SetPreStartParams to PreStart, which passes it to Request, so it must start
	/// with two ints.
	/// </summary>
	public static SPlayerRank InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		if ( null != _this )
		{
			return null;
		}
		else if ( null != SBest11._this )
		{
			return null;
		}
		
		if ( null == _goPrefab )
		{
			_goPrefab = Resources.Load("Prefab/League/SPlayerRank") as GameObject;
			
			_goCell = Resources.Load("Prefab/League/CellPlayerRank") as GameObject;
		}
		
		SPlayerRank scr = SMainMenu._this.AddSubScene(goParent, _goPrefab) as SPlayerRank;
		
		scr.SetPreStartParams(aParam);
		
		return scr;
	}
	
	public override void Awake()
	{
		base.Awake();
		
		_this = this;
		
		_bCardFront = true;
		
		_listGoal = new List<STRanker>();
		_listAssist = new List<STRanker>();
	}	
	
	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);
		
		AMisc.SetTextDynamic(_fontTitleL, StringData.GetStringFromGameText(T3Lua.GetString("PLAYER_RANK", 1)));
		AMisc.SetTextDynamic(_fontTitleR, StringData.GetStringFromGameText(T3Lua.GetString("PLAYER_RANK", 2)));
		
		// The bodies start at x -830 and 830 so that TweenIn can later slide them to -270 and 270
		// once the data arrives.
		_goBodyL.transform.localPosition = new Vector3(-830.0f, _goBodyL.transform.localPosition.y, _goBodyL.transform.localPosition.z);
		_goBodyR.transform.localPosition = new Vector3(830.0f, _goBodyR.transform.localPosition.y, _goBodyR.transform.localPosition.z);
		
		_goCardFrame.SetActive(false);
		
		Request(1,  aoParam);
	}
	
	/// <summary>
	/// Shows the progress indicator, which stays until ResponsePlayersRank hides it. aParam[0] and
	/// aParam[1] are unboxed as ints, so any other boxed type throws InvalidCastException.
	/// </summary>
	public override void Request(int iRequestState, params object[] aParam)
	{
		base.Request(iRequestState, aParam);
			
		AMisc.Progress(true, true);
		
		BaseScene._loginNet._kProxyCache.RequestPlayersRank(E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1]);
	}
	
	/// <summary>
	/// Builds at most ten cells per list; any further rankers are parsed but never shown.
	/// </summary>
	void InitPlayerData()
	{
		int iCount = 0;
		for (int i = 0; i < Mathf.Min(10, _listGoal.Count); i ++)
		{
			iCount = i + 1;
			
			GameObject prefab = Instantiate(_goCell) as GameObject;
			
			prefab.name = "pg" + i.ToString();
			prefab.transform.parent = _goBodyL.transform;
			// Cells fill two columns of five, with i / 5 picking the column and i % 5 the row; for
			// example, i = 7 gives x = -134 + 267 = 133 and y = -69 - 2 * 107 = -283.
			prefab.transform.transform.localPosition = new Vector3(-134.0f + (i / 5) * 267.0f, -69 - ((i % 5) * 107), -2.0f);
			
			prefab.GetComponent<CellPlayerRank>().Set(CellPlayerRank.E_TYPE.GOAL, _listGoal[i], iCount);
			
			// The path is built from the name assigned just above, so the renaming has to happen
			// before this lookup.
			T3BaseButton button = GameObject.Find(prefab.name + "/btn").GetComponent<T3BaseButton>();
			// The tag routes taps on this cell to OnTouchUp, and _obj carries the ranker that
			// OnTouchUp casts back.
			button.iTag = (int)E_BUTTON_TAG.CELL_PLAYER;
			button._obj = _listGoal[i];
			
			// The child is looked up by one-based rank, so the first goal cell needs a child named
			// g1.
			GameObject go = prefab.transform.FindChild("g" + iCount).gameObject;
			SquadPlayer sp = go.GetComponent<SquadPlayer>();
			
			sp.SetPlayer(go.name, _listGoal[i].stPlayer);
			sp._button.gameObject.SetActive(false);
		}
		
		iCount = 0;
		for (int i = 0; i < Mathf.Min(10, _listAssist.Count); i ++)
		{
			iCount = i + 1;
			
			GameObject prefab = Instantiate(_goCell) as GameObject;
			
			prefab.name = "pa" + i.ToString();
			prefab.transform.parent = _goBodyR.transform;
			prefab.transform.transform.localPosition = new Vector3(-134.0f + (i / 5) * 267.0f, -69 - ((i % 5) * 107), -2.0f);
			
			prefab.GetComponent<CellPlayerRank>().Set(CellPlayerRank.E_TYPE.ASSIST, _listAssist[i], iCount);
			
			T3BaseButton button = GameObject.Find(prefab.name + "/btn").GetComponent<T3BaseButton>();
			// Assist cells use CELL_PLAYER_POPUP, which OnTouchUp handles with the same steps as
			// CELL_PLAYER.
			button.iTag = (int)E_BUTTON_TAG.CELL_PLAYER_POPUP;
			button._obj = _listAssist[i];
			
			GameObject go = prefab.transform.FindChild("a" + iCount).gameObject;
			SquadPlayer sp = go.GetComponent<SquadPlayer>();
			
			sp.SetPlayer(go.name, _listAssist[i].stPlayer);
			sp._button.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The card back and front tags flip the shown card. The close tag moves the card to y 250,
	/// resets the rotation and hides the frame.
	/// </summary>
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch(button.iTag)
		{
			case (int)E_BUTTON_TAG.SHOP_CARD_BACK:
				_scrCardPlayerRotation.Rotation(false);
				break;
				
			case (int)E_BUTTON_TAG.SHOP_CARD_FRONT:
				_scrCardPlayerRotation.Rotation(true);
				break;
				
			case (int)E_BUTTON_TAG.SHOP_CARD_CLOSE:
				_scrCardPlayerRotation.MoveY(250.0f);
				_scrCardPlayerRotation.Init();
				_goCardFrame.SetActive(false);
				break;
				
			case (int)E_BUTTON_TAG.CELL_PLAYER:
			{
				// The frame is shown first, and the card slides in 0.4 seconds later through
				// MoveInCard; a null ranker leaves the frame shown with no player set.
				_goCardFrame.SetActive(true);
				
				STRanker stRanker = (STRanker)button._obj;
				if (null != stRanker)
				{
					_scrCardPlayerRotation.SetPlayer(stRanker.stPlayer, "CardFrame/Card", false, null, null);
					
					Invoke("MoveInCard", 0.4f);
				}
			}
				break;
			
			case (int)E_BUTTON_TAG.CELL_PLAYER_POPUP:
			{	
				_goCardFrame.SetActive(true);
				
				STRanker stRanker = (STRanker)button._obj;
				if (null != stRanker)
				{
					_scrCardPlayerRotation.SetPlayer(stRanker.stPlayer, "CardFrame/Card", false, null, null);
					
					Invoke("MoveInCard", 0.4f);
				}
			}
				break;	
		}
	}
	
	void MoveInCard()
	{
		_scrCardPlayerRotation.TweenY(0.0f, 0.1f);
	}
	
	/// <summary>
	/// Named as the completion callback of the card tween in TweenOut; it hides the frame once the
	/// card has moved away.
	/// </summary>
	void OnTweenCardOut()
	{
		_goCardFrame.SetActive(false);
	}
	
	/// <summary>
	/// Both bodies snap to their off-screen x first, so the slide always starts from the same
	/// place. Only the right body's tween reports completion, which reaches OnTweenInComplete and
	/// hides the progress indicator.
	/// </summary>
	public override void TweenIn(GameObject goParent)
	{
		_goBodyL.transform.localPosition = new Vector3(-830.0f, _goBodyL.transform.localPosition.y, _goBodyL.transform.localPosition.z);
		iTween.MoveTo(_goBodyL, iTween.Hash("x", -270.0f, "islocal", true, "easeType", iTween.EaseType.easeInQuart, "time", 0.2f));
		
		_goBodyR.transform.localPosition = new Vector3(830.0f, _goBodyR.transform.localPosition.y, _goBodyR.transform.localPosition.z);
		iTween.MoveTo(_goBodyR, iTween.Hash("x", 270.0f, "islocal", true, "easeType", iTween.EaseType.easeInQuart, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnTweenInComplete", "oncompleteparams", true));
	}
	
	public override void TweenOut(GameObject goParent, bool bDestroy = true)
	{	
		// An open card is moved down to y -250 alongside the departing bodies, and its frame is
		// hidden when that tween ends.
		if (_goCardFrame.activeSelf)
		{	
			iTween.MoveTo(_goCard, iTween.Hash("y", -250, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnTweenCardOut", "oncompleteparams", true));
		}
		
		iTween.MoveTo(_goBodyL, iTween.Hash("x", -830.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.2f));
		iTween.MoveTo(_goBodyR, iTween.Hash("x", 830.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", true));	
	}
	
	public override void OnTweenInComplete(bool bChild)
	{
		AMisc.Progress(false, true);
	}
	
	/// <summary>
	/// Checks SRank, SRegular and SCup in that order and re-enables the bottom menu of the first
	/// one found, then runs the base handling with bDestroy.
	/// </summary>
	public override void OnTweenOutComplete(bool bDestroy)
	{
		if(null != SRank._this)
		{
			SRank._this.BottomMenu(true);
		}
		else if(null != SRegular._this)
		{
			SRegular._this.BottomMenu(true);
		}
		else if(null != SCup._this)
		{
			SCup._this.BottomMenu(true);
		}
		
		base.OnTweenOutComplete(bDestroy);
	}
	
	/// <summary>
	/// One parsed ranking record: points, round count, team name and id, the player data, and two
	/// 24-entry team color arrays that are added into the player's enchant values.
	/// </summary>
	public class STRanker
	{
		public int iPoint 						= 0;
		public int iRoundCount					= 0;
		
		public string strTeamName				= null;
		
		public int iTeamID						= 0;
		
		public STPlayer stPlayer				= new STPlayer();
		public int[] aiTeamColor_A				= new int[24];
		public int[] aiTeamColor_B				= new int[24];
		
	}
	
	/// <summary>
	/// Expects a one-byte count followed by that many goal records, then a one-byte count followed
	/// by that many assist records, read by identical code. Each count is a single byte, so a list
	/// holds at most 255 records. An empty buffer shows a toast and destroys the popup instead.
	/// </summary>
	public void ResponsePlayersRank(int nGamesType, int nGamesLevel, int nLenStatInfo, byte[] pszStatInfo)
	{
		AMisc.Progress(false, true);
		
		if (0 == nLenStatInfo)
		{
			BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("NO_MATCH_DATA")), 3.0f);
			Destroy(gameObject);
			return;
		}
		
		CIn kIn = new CIn();
		kIn.SetBuffer(pszStatInfo);
		
		int iCount = kIn.ReadByte();
		for(int i = 0; i < iCount; i ++)
		{
			STRanker stRanker = new STRanker();
			
			stRanker.iPoint = kIn.ReadInt();
			stRanker.iRoundCount = kIn.ReadInt();
			
			// The name is stored with an int length prefix, which is passed to ReadString.
			int nLengthNickName = kIn.ReadInt();
			stRanker.strTeamName = kIn.ReadString(nLengthNickName);
			
			stRanker.iTeamID = kIn.ReadInt();
			
			stRanker.stPlayer.ui64PlayerID = kIn.ReadUint64();
			stRanker.stPlayer.iLicenseNumber = kIn.ReadInt();
			stRanker.stPlayer.iCostLevel = kIn.ReadByte();
			stRanker.stPlayer.iMaxCostLevel = kIn.ReadByte();
			stRanker.stPlayer.eBestPosAbType = (E_PLAYER_POS_AB)kIn.ReadByte();
			stRanker.stPlayer.iAge = kIn.ReadByte();
			stRanker.stPlayer.iHeight = kIn.ReadByte();
			stRanker.stPlayer.iWeight = kIn.ReadByte();
			stRanker.stPlayer.ePlayerNationID = (E_NATION)kIn.ReadShort();
			stRanker.stPlayer.byPlayingClubID = kIn.ReadByte();
			stRanker.stPlayer.ePlayerCardGrade = (E_CARDGRADE)kIn.ReadByte();
			stRanker.stPlayer.iNationality = kIn.ReadShort();
			stRanker.stPlayer.iResID = kIn.ReadInt();
			// Health is not part of the record and is set to 100 for every ranker.
			stRanker.stPlayer.iHealth = 100;
			
			// These calls consume the stream in order, so they must keep this sequence for later
			// fields to stay aligned.
			AMiscGame.SetPlayerStat(stRanker.stPlayer.eBestPosAbType, ref stRanker.stPlayer.aiAbValues, ref kIn);
			AMiscGame.SetPlayerPosition(ref stRanker.stPlayer.afPosAbValues, ref kIn);
			AMiscGame.SetPlayerStat(stRanker.stPlayer.eBestPosAbType, ref stRanker.stPlayer.aiAbValuesEnchant, ref kIn);
			
			// The enchant level comes from the first four enchant values, before team colors are
			// added; a sum of 8 gives level 2, while a sum of 4 stays 4.
			int iEnchantSum = stRanker.stPlayer.aiAbValuesEnchant[0] + stRanker.stPlayer.aiAbValuesEnchant[1]
				+ stRanker.stPlayer.aiAbValuesEnchant[2] + stRanker.stPlayer.aiAbValuesEnchant[3];
						
			if (6 <= iEnchantSum)
			{
				stRanker.stPlayer.iEnchantLevel = iEnchantSum - 6;
			}
			else
			{
				stRanker.stPlayer.iEnchantLevel = iEnchantSum;
			}
						
			AMiscGame.SetPlayerStat(stRanker.stPlayer.eBestPosAbType, ref stRanker.aiTeamColor_A, ref kIn);
			AMiscGame.SetPlayerStat(stRanker.stPlayer.eBestPosAbType, ref stRanker.aiTeamColor_B, ref kIn);	
						
			// Each of the 24 enchant values gains the matching team color A and B values; for
			// example, 3 + 1 + 2 gives 6.
			for (int j = 0; j < 24; j++)
			{
				stRanker.stPlayer.aiAbValuesEnchant[j] += stRanker.aiTeamColor_A[j] + stRanker.aiTeamColor_B[j];
			}
						
			// All nSize bytes are consumed, and those beyond aiEvaluation.Length are read and
			// dropped so the next record starts at the right offset.
			int nSize = kIn.ReadInt();
			for (int j = 0; j < nSize; ++j)
			{
				if (j < stRanker.stPlayer.aiEvaluation.Length)
				{
					stRanker.stPlayer.aiEvaluation[j] = kIn.ReadByte();
				}
				else
				{
					kIn.ReadByte();
				}
			}
			
			_listGoal.Add(stRanker);
		}
		
		// The second count, read right after the last goal record, starts the assist block.
		iCount = kIn.ReadByte();
		for(int i = 0; i < iCount; i ++)
		{
			STRanker stRanker = new STRanker();
			
			stRanker.iPoint = kIn.ReadInt();
			stRanker.iRoundCount = kIn.ReadInt();
			
			int nLengthNickName = kIn.ReadInt();
			stRanker.strTeamName = kIn.ReadString(nLengthNickName);
			
			stRanker.iTeamID = kIn.ReadInt();
			
			stRanker.stPlayer.ui64PlayerID = kIn.ReadUint64();
			stRanker.stPlayer.iLicenseNumber = kIn.ReadInt();
			stRanker.stPlayer.iCostLevel = kIn.ReadByte();
			stRanker.stPlayer.iMaxCostLevel = kIn.ReadByte();
			stRanker.stPlayer.eBestPosAbType = (E_PLAYER_POS_AB)kIn.ReadByte();
			stRanker.stPlayer.iAge = kIn.ReadByte();
			stRanker.stPlayer.iHeight = kIn.ReadByte();
			stRanker.stPlayer.iWeight = kIn.ReadByte();
			stRanker.stPlayer.ePlayerNationID = (E_NATION)kIn.ReadShort();
			stRanker.stPlayer.byPlayingClubID = kIn.ReadByte();
			stRanker.stPlayer.ePlayerCardGrade = (E_CARDGRADE)kIn.ReadByte();
			stRanker.stPlayer.iNationality = kIn.ReadShort();
			stRanker.stPlayer.iResID = kIn.ReadInt();
			stRanker.stPlayer.iHealth = 100;
			
			AMiscGame.SetPlayerStat(stRanker.stPlayer.eBestPosAbType, ref stRanker.stPlayer.aiAbValues, ref kIn);
			AMiscGame.SetPlayerPosition(ref stRanker.stPlayer.afPosAbValues, ref kIn);
			AMiscGame.SetPlayerStat(stRanker.stPlayer.eBestPosAbType, ref stRanker.stPlayer.aiAbValuesEnchant, ref kIn);
			
			int iEnchantSum = stRanker.stPlayer.aiAbValuesEnchant[0] + stRanker.stPlayer.aiAbValuesEnchant[1]
				+ stRanker.stPlayer.aiAbValuesEnchant[2] + stRanker.stPlayer.aiAbValuesEnchant[3];
						
			if (6 <= iEnchantSum)
			{
				stRanker.stPlayer.iEnchantLevel = iEnchantSum - 6;
			}
			else
			{
				stRanker.stPlayer.iEnchantLevel = iEnchantSum;
			}
						
			AMiscGame.SetPlayerStat(stRanker.stPlayer.eBestPosAbType, ref stRanker.aiTeamColor_A, ref kIn);
			AMiscGame.SetPlayerStat(stRanker.stPlayer.eBestPosAbType, ref stRanker.aiTeamColor_B, ref kIn);	
						
			for (int j = 0; j < 24; j++)
			{
				stRanker.stPlayer.aiAbValuesEnchant[j] += stRanker.aiTeamColor_A[j] + stRanker.aiTeamColor_B[j];
			}
						
			int nSize = kIn.ReadInt();
			for (int j = 0; j < nSize; ++j)
			{
				if (j < stRanker.stPlayer.aiEvaluation.Length)
				{
					stRanker.stPlayer.aiEvaluation[j] = kIn.ReadByte();
				}
				else
				{
					kIn.ReadByte();
				}
			}
			
			_listAssist.Add(stRanker);
		}
		
		// Any exception while building cells is swallowed here, so TweenIn still runs and the
		// bodies slide in.
		try
		{
			InitPlayerData();
		}
		catch
		{
		}
		
		TweenIn(gameObject.transform.parent.gameObject);
	}
}
