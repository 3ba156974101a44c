/*
 * Popup that asks the cache service for a best-eleven list, parses the binary reply into player
 * records, and lays out up to eleven player badges on a field beside a rotating card that shows
 * the selected player. The flow is InstantiatePrefab, then PreStart, which parks the field and
 * card off screen and sends the request. The response handler fills _listBest and calls TweenIn,
 * and when the tween completes the badges are built. Touching a badge moves the selection
 * highlight and loads that player onto the card. On tween-out, the bottom menu of the first open
 * scene among SRank, SRegular and SCup is shown again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SBest11 : PopupScene {
	/// <summary>
	/// One parsed entry: average, team, round count, the player, and two team-colour arrays whose
	/// values are later added into the player's enchant stats.
	/// </summary>
	private class STBest11 {
		public float fAverage;
		public string strTeamName;
		public int iTeamID;
		public int iRoundCount;
		public Defines.STPlayer stPlayer = new Defines.STPlayer();
		public int[] aiTeamColor_A = new int[24];
		public int[] aiTeamColor_B = new int[24];
	}

	/// <summary>
	/// Set in Awake; while it is non-null, InstantiatePrefab returns null instead of opening
	/// another copy.
	/// </summary>
	public static SBest11 _this;
	/// <summary>
	/// Prefabs are loaded from Resources on first use and kept in static fields for later
	/// instances.
	/// </summary>
	private static GameObject _goPrefab;
	private static GameObject _goPrefabPlayer;
	private static GameObject _goPrefabSubPlayer;

	public GameObject _goCard;
	public GameObject _goField;
	public CardPlayerRotation _scrCardPlayerRotation;
	private SquadPlayer _scrSquadPlayer;
	private List<STBest11> _listBest;
	/// <summary>
	/// Static so InstantiatePrefab can store it before the instance exists; the response handlers
	/// read it to choose the field image.
	/// </summary>
	private static Defines.E_LINEUP _eLineUp;
	/// <summary>
	/// Local x, y for the eleven badge slots: two at y 220, four at 90, four at -40 and one centred
	/// at -170; row i of the array is list entry i.
	/// </summary>
	private float[,] _afPos = new float[,] { { -85.0f, 220.0f }, { 85.0f, 220.0f }, { -230.0f, 90.0f }, { -85.0f, 90.0f }, { 85.0f, 90.0f }, { 230.0f, 90.0f }, { -230.0f, -40.0f }, { -85.0f, -40.0f }, { 85.0f, -40.0f }, { 230.0f, -40.0f }, { 0.0f, -170.0f } };
	private bool _bCardFront = true;
	/// <summary>
	/// Returns null and creates nothing while SPlayerRank or another SBest11 is open. aParam goes
	/// to PreStart, and Request then reads its first two entries as boxed ints.
	/// </summary>
	public static SBest11 InstantiatePrefab(GameObject goParent, Defines.E_LINEUP eLineUp, params object[] aParam) {
		if (null != SPlayerRank._this)
			return null;
		if (null != _this)
			return null;
		
		if (null == _goPrefab) {
			_goPrefab = (GameObject)Resources.Load("Prefab/League/SBest11");
		}
		
		_eLineUp = eLineUp;
		
		SBest11 script = (SBest11)SMainMenu._this.AddSubScene(goParent, _goPrefab);
		script.SetPreStartParams(aParam);
		return script;
	}
	
	public override void Awake() {
		base.Awake();
		
		_this = this;

		_listBest = new List<STBest11>();
	}
	
	protected override void PreStart(object[] aoParam) {
		base.PreStart(aoParam);
		
		// Parks the field 700 below and the card 300 above their rest height, so TweenIn can slide
		// both to y 0.
		_goField.transform.localPosition = new Vector3(_goField.transform.localPosition.x, -700.0f, _goField.transform.localPosition.z);
		_goCard.transform.localPosition = new Vector3(_goCard.transform.localPosition.x, 300.0f, _goCard.transform.localPosition.z);
		
		Request(1, aoParam);
	}
	
	public override void Request(int iRequestState, params object[] aParam) {
		base.Request(iRequestState, aParam);
		
		// The progress indicator stays on until a response handler or OnTweenInComplete turns it
		// off.
		AMisc.Progress(true);

        BaseScene._loginNet._kProxyCache.RequestBest11_2(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1]);
	}
	
	/// <summary>
	/// Builds one SquadPlayer badge per entry, capped at eleven to match the _afPos slots. Badges
	/// are named p0, p1 and so on, so SetNamePop can find them. Each badge gets a SubBest11Player
	/// child showing the team name and match count.
	/// </summary>
	private void InitPlayerData() {
		if (null == _goPrefabPlayer) {
			_goPrefabPlayer = (GameObject)Resources.Load("Prefab/Squad/SquadPlayer");
			_goPrefabSubPlayer = (GameObject)Resources.Load("Prefab/League/SubBest11Player");
		}

		if (0 < _listBest.Count) {
			for (int i = 0; i < Mathf.Min(11, _listBest.Count); i++) {
                GameObject goPrefabPlayer = (GameObject)Instantiate(_goPrefabPlayer);
                goPrefabPlayer.name =   "p" + i;
				T3BaseObject.SetParent(goPrefabPlayer, _goField, new Vector3(_afPos[i, 0], _afPos[i, 1], -0.1f));

                GameObject goPrefabSubPlayer = (GameObject)Instantiate(_goPrefabSubPlayer);
                goPrefabSubPlayer.name = "sub";
                T3BaseObject.SetParent(goPrefabSubPlayer, goPrefabPlayer, new Vector3(0.0f, 0.0f, -0.1f)); 
				
				goPrefabSubPlayer.GetComponent<SubBest11Player>().Set(_listBest[i].strTeamName, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("MATCH_COUNT")), _listBest[i].iRoundCount.ToString()));
				
				SquadPlayer scr = goPrefabPlayer.GetComponent<SquadPlayer>();
				scr.SetPlayer(goPrefabPlayer.name, _listBest[i].stPlayer);
				// The list index stored here is what OnTouchUp reads back to pick the player.
				scr._button._obj = i;
			}
			
			// Entry 0 starts selected and is shown on the card.
			int iSelectIndex = 0;
			SetNamePop(iSelectIndex);
			
			_scrCardPlayerRotation.SetPlayer(_listBest[iSelectIndex].stPlayer, "SBest11/Card", false);
		}
	}

	/// <summary>
	/// The card's front and back buttons flip it. A badge touch, normal or selected, moves the
	/// highlight and reloads the card after Init.
	/// </summary>
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit) {
		switch (button.iTag) {
		case (int)Defines.E_BUTTON.SQUAD_CARD_FRONT:
			_scrCardPlayerRotation.Rotation(false);
			break;
		case (int)Defines.E_BUTTON.SQUAD_CARD_BACK:
			_scrCardPlayerRotation.Rotation(true);
			break;
		case (int)Defines.E_BUTTON.SQUAD_PLAYER_NORMAL:
		case (int)Defines.E_BUTTON.SQUAD_PLAYER_SELECT:
			int iSelectIndex = (int)button._obj;
			
			SetNamePop(iSelectIndex);

			_scrCardPlayerRotation.Init();
			_scrCardPlayerRotation.SetPlayer(_listBest[iSelectIndex].stPlayer, "SBest11/Card", false);
			break;
		}
	}
	
	/// <summary>
	/// Tweens the card rotation's Y to 0 over 0.1 seconds.
	/// </summary>
	private void MoveInCard() {
		_scrCardPlayerRotation.TweenY(0.0f, 0.1f);
	}
	
	/// <summary>
	/// Hides the previous badge's select sprite, then finds the badge named p plus the index and
	/// shows its select sprite, keeping it for the next call.
	/// </summary>
	private void SetNamePop(int iSelectIndex) {
		if (null != _scrSquadPlayer)
			_scrSquadPlayer._atlas_Select.gameObject.SetActive(false);
		
		_scrSquadPlayer = GameObject.Find(string.Format("p{0}", iSelectIndex)).GetComponent<SquadPlayer>();
		_scrSquadPlayer._atlas_Select.gameObject.SetActive(true);
	}

	/// <summary>
	/// Both parts restart from their off-screen positions and slide to local y 0 in 0.2 seconds;
	/// only the card's tween calls OnTweenInComplete, passing true.
	/// </summary>
	public override void TweenIn(GameObject goParent) {
		_goField.transform.localPosition = new Vector3(_goField.transform.localPosition.x, -700.0f, _goField.transform.localPosition.z);
		iTween.MoveTo(_goField, iTween.Hash("y", 0, "islocal", true, "easeType", iTween.EaseType.easeInQuart, "time", 0.2f));
		
		_goCard.transform.localPosition = new Vector3(_goCard.transform.localPosition.x, 300.0f, _goCard.transform.localPosition.z);
		iTween.MoveTo(_goCard, iTween.Hash("y", 0, "islocal", true, "easeType", iTween.EaseType.easeInQuart, "time", 0.2f,
		                                   "oncompletetarget", gameObject, "oncomplete", "OnTweenInComplete", "oncompleteparams", true));
	}
	
	/// <summary>
	/// Reverse of TweenIn: the field drops to -700 and the card rises to 300, and the card's tween
	/// ends in OnTweenOutComplete.
	/// </summary>
	public override void TweenOut(GameObject goParent, bool bDestroy = true) {
		_goField.transform.localPosition = new Vector3(_goField.transform.localPosition.x, 0.0f, _goField.transform.localPosition.z);
		iTween.MoveTo(_goField, iTween.Hash("y", -700, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.2f));
		
		_goCard.transform.localPosition = new Vector3(_goCard.transform.localPosition.x, 0.0f, _goCard.transform.localPosition.z);
		iTween.MoveTo(_goCard, iTween.Hash("y", 300, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.2f,
		                                   "oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", true));
	}

	/// <summary>
	/// Any exception while building badges is caught, so the progress indicator is still turned
	/// off.
	/// </summary>
	public override void OnTweenInComplete(bool bChild) {
		try {
			InitPlayerData();
		} catch(Exception) {
		}
		
		AMisc.Progress(false);
	}
	
	/// <summary>
	/// Shows the bottom menu of the first open scene among SRank, SRegular and SCup, then finishes
	/// through the base class.
	/// </summary>
	public override void OnTweenOutComplete(bool bDestroy) {
		if (null != SRank._this)
			SRank._this.BottomMenu(true); //BottomMenu 보이게 하기
		else if (null != SRegular._this)
			SRegular._this.BottomMenu(true); //BottomMenu 보이게 하기
		else if (null != SCup._this)
			SCup._this.BottomMenu(true); //BottomMenu 보이게 하기
		
		base.OnTweenOutComplete(bDestroy);
	}
	
	/// <summary>
	/// An empty buffer shows a NO_MATCH_DATA toast for 3 seconds and backs out of the scene.
	/// Otherwise each entry is read field by field in a fixed order, so one field of the wrong
	/// width shifts every read after it.
	/// </summary>
	public void ResponseBest11(int nGamesId, int nGamesType, int nLenStatInfo, byte[] pszStatInfo) {
		AMisc.Progress(false);
		
		if (0 == nLenStatInfo) {
			BaseScene.Toast( StringData.GetStringFromGameText( T3Lua.GetString("NO_MATCH_DATA") ), 3.0f );
			SMainMenu._this.BackScene(true, false);
			return;
		}
		
		CIn cin = new CIn();
		cin.SetBuffer(pszStatInfo);

		// The entry count is a single byte, so at most 255 entries are parsed.
		for(int i = 0, nCount = cin.ReadByte() ; i < nCount ; ++i) {
			STBest11 st11 = new STBest11();
			st11.fAverage = cin.ReadFloat();
			st11.iRoundCount = cin.ReadInt();
			// The team name is prefixed by an int length.
			st11.strTeamName = cin.ReadString(cin.ReadInt());
			st11.iTeamID = cin.ReadInt();
			st11.stPlayer.ui64PlayerID = cin.ReadUint64();
			st11.stPlayer.iLicenseNumber = cin.ReadInt();
			st11.stPlayer.iCostLevel = cin.ReadByte();
			st11.stPlayer.iMaxCostLevel = cin.ReadByte();
			st11.stPlayer.eBestPosAbType = (Defines.E_PLAYER_POS_AB)cin.ReadByte();
			st11.stPlayer.iAge = cin.ReadByte();
			st11.stPlayer.iHeight = cin.ReadByte();
            st11.stPlayer.iWeight = cin.ReadByte();
			st11.stPlayer.ePlayerNationID = (Defines.E_NATION)cin.ReadShort();
			st11.stPlayer.byPlayingClubID = cin.ReadByte();
			st11.stPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)cin.ReadByte();
			st11.stPlayer.iNationality = cin.ReadShort();
			st11.stPlayer.iResID = cin.ReadInt();
			// Health is not in the reply and is always set to 100.
			st11.stPlayer.iHealth = 100;

			AMiscGame.SetPlayerStat(st11.stPlayer.eBestPosAbType, ref st11.stPlayer.aiAbValues, ref cin);
			AMiscGame.SetPlayerPosition(ref st11.stPlayer.afPosAbValues, ref cin);
			
			AMiscGame.SetPlayerStat(st11.stPlayer.eBestPosAbType, ref st11.stPlayer.aiAbValuesEnchant, ref cin);
			// Level is the sum of the first four enchant values, minus 6 once the sum reaches 6: a
			// sum of 9 gives 3, and a sum of 5 stays 5.
			int iEnchantSum = st11.stPlayer.aiAbValuesEnchant[0] + st11.stPlayer.aiAbValuesEnchant[1] + st11.stPlayer.aiAbValuesEnchant[2] + st11.stPlayer.aiAbValuesEnchant[3];
			st11.stPlayer.iEnchantLevel = ((6 <= iEnchantSum) ? (iEnchantSum - 6) : iEnchantSum);
			
			AMiscGame.SetPlayerStat(st11.stPlayer.eBestPosAbType, ref st11.aiTeamColor_A, ref cin);
			AMiscGame.SetPlayerStat(st11.stPlayer.eBestPosAbType, ref st11.aiTeamColor_B, ref cin);
			
			// Team-colour bonuses are added after the enchant level is taken, so they never change
			// iEnchantLevel.
			for (int n = 0; n < (int)Defines.E_ABILITY.COUNT; ++n)
				st11.stPlayer.aiAbValuesEnchant[n] = st11.stPlayer.aiAbValuesEnchant[n] + st11.aiTeamColor_A[n] + st11.aiTeamColor_B[n];
			
			// An int count is followed by that many evaluation bytes.
			int iCount = cin.ReadInt();
			for (int n = 0; n < iCount; ++n)
				st11.stPlayer.aiEvaluation[n] = (int)cin.ReadByte();
			
			_listBest.Add(st11);
		}
		
		// Only the FREE lineup switches the field to the blue image; other lineups keep the
		// prefab's field.
		switch (_eLineUp) {
		case Defines.E_LINEUP.FREE: {
			exSprite background = _goField.GetComponent<exSprite>();
			if (background.useAtlas == false)
				AMisc.SetImage(_goField, "Images/League/best11/field_blue", false);
			else
				AMisc.SetAtlasImage(background, "field_blue");
		} break;
		}
		
		// Slides the popup in after parsing; the badges are built only when this tween completes.
		TweenIn(this.gameObject.transform.parent.gameObject);
	}


	/// <summary>
	/// Parses exactly like ResponseBest11, but also backs out with the NO_MATCH_DATA toast when the
	/// buffer is non-empty yet declares zero players.
	/// </summary>
	public void ResponseBest11_2(int nGamesId, int nGamesType, int nLenStatInfo, byte[] pszStatInfo) {
		AMisc.Progress(false);
		
		if (0 == nLenStatInfo) {
			BaseScene.Toast( StringData.GetStringFromGameText( T3Lua.GetString("NO_MATCH_DATA") ), 3.0f );
			SMainMenu._this.BackScene(true, false);
			return;
		}
		
		CIn cin = new CIn();
		cin.SetBuffer(pszStatInfo);

	    int iPlayerCount = cin.ReadByte();
        if( 0 == iPlayerCount) {
            BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("NO_MATCH_DATA")), 3.0f);
	        SMainMenu._this.BackScene(true, false);
            return;
        }

        for( int i = 0; i < iPlayerCount; ++i ) {
            STBest11 st11 = new STBest11();
			st11.fAverage = cin.ReadFloat();
			st11.iRoundCount = cin.ReadInt();
			st11.strTeamName = cin.ReadString(cin.ReadInt());
			st11.iTeamID = cin.ReadInt();
			st11.stPlayer.ui64PlayerID = cin.ReadUint64();
			st11.stPlayer.iLicenseNumber = cin.ReadInt();
			st11.stPlayer.iCostLevel = cin.ReadByte();
			st11.stPlayer.iMaxCostLevel = cin.ReadByte();
			st11.stPlayer.eBestPosAbType = (Defines.E_PLAYER_POS_AB)cin.ReadByte();
			st11.stPlayer.iAge = cin.ReadByte();
			st11.stPlayer.iHeight = cin.ReadByte();
            st11.stPlayer.iWeight = cin.ReadByte();
			st11.stPlayer.ePlayerNationID = (Defines.E_NATION)cin.ReadShort();
			st11.stPlayer.byPlayingClubID = cin.ReadByte();
			st11.stPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)cin.ReadByte();
			st11.stPlayer.iNationality = cin.ReadShort();
			st11.stPlayer.iResID = cin.ReadInt();
			st11.stPlayer.iHealth = 100;

			AMiscGame.SetPlayerStat(st11.stPlayer.eBestPosAbType, ref st11.stPlayer.aiAbValues, ref cin);
			AMiscGame.SetPlayerPosition(ref st11.stPlayer.afPosAbValues, ref cin);
			
			AMiscGame.SetPlayerStat(st11.stPlayer.eBestPosAbType, ref st11.stPlayer.aiAbValuesEnchant, ref cin);
			int iEnchantSum = st11.stPlayer.aiAbValuesEnchant[0] + st11.stPlayer.aiAbValuesEnchant[1] + st11.stPlayer.aiAbValuesEnchant[2] + st11.stPlayer.aiAbValuesEnchant[3];
			st11.stPlayer.iEnchantLevel = ((6 <= iEnchantSum) ? (iEnchantSum - 6) : iEnchantSum);
			
			AMiscGame.SetPlayerStat(st11.stPlayer.eBestPosAbType, ref st11.aiTeamColor_A, ref cin);
			AMiscGame.SetPlayerStat(st11.stPlayer.eBestPosAbType, ref st11.aiTeamColor_B, ref cin);
			
			for (int n = 0; n < (int)Defines.E_ABILITY.COUNT; ++n)
				st11.stPlayer.aiAbValuesEnchant[n] = st11.stPlayer.aiAbValuesEnchant[n] + st11.aiTeamColor_A[n] + st11.aiTeamColor_B[n];
			
			int iCount = cin.ReadInt();
			for (int n = 0; n < iCount; ++n)
				st11.stPlayer.aiEvaluation[n] = (int)cin.ReadByte();
			
			_listBest.Add(st11);
		}
		
		switch (_eLineUp) {
		case Defines.E_LINEUP.FREE: {
			exSprite background = _goField.GetComponent<exSprite>();
			if (background.useAtlas == false)
				AMisc.SetImage(_goField, "Images/League/best11/field_blue", false);
			else
				AMisc.SetAtlasImage(background, "field_blue");
		} break;
		}
		
		TweenIn(this.gameObject.transform.parent.gameObject);
	}
}
