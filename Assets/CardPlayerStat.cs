/*
 * Fills one player card's stat panel: name, flag, position icon, category and sub-stat labels with
 * base values and red "+bonus" text, and two hexagon graphs, one of base totals and one of base
 * plus bonus. Either SetPlayerStat overload builds a base table from aiAbValues and a bonus table
 * from enchant values, positive evaluation entries and team-colour effects, then hands both to the
 * same text and graph setters. Stat labels come from game text parsed once by InitStatString and
 * cached. Base values shown last are kept in _dicStat, so a later call for the same player ID can
 * flash _sprEffect beside the first stat that changed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardPlayerStat : MonoBehaviour {
	/// <summary>
	/// Flag sprite, set either to a web-loaded flag or to AMiscGame._texTrans.
	/// </summary>
	public exSprite _sprCountry;
	public exSprite _sprPosition;
	public T3DynamicFont _dfontPlayerName;
	/// <summary>
	/// Highlight sprite placed beside one stat value for one second; it is hidden at the start of
	/// every SetPlayerStat call.
	/// </summary>
	public exSprite _sprEffect;
	
	/// <summary>
	/// Category rows, indexed by the int value of E_PLAYER_AB_TYPE_CATEGORY; the setters skip any
	/// index past the end of the list.
	/// </summary>
	public List<T3DynamicFont> _listCategoryKey;
	public List<T3DynamicFont> _listCategoryValue;
	/// <summary>
	/// Sub-stat rows, indexed by the int value of E_PLAYER_AB_TYPE; goalkeeper stats are written
	/// into the DEF_* slots.
	/// </summary>
	public List<T3DynamicFont> _listStatKey;
	public List<T3DynamicFont> _listStatValue;
	/// <summary>
	/// Base-value graph, drawn with the bonus graph below it; both get six values in the order OFF,
	/// TEC, GK, DEF, MEN, PHY.
	/// </summary>
	public HexGraph _hexGraph;
	public HexGraph _hexGraphPlus;
	/// <summary>
	/// Graph label texts; SetGraph writes indexes 0 to 5, so the list needs at least six entries.
	/// </summary>
	public List<T3DynamicFont> _listGraph;
	
	/// <summary>
	/// Base values from the last call, keyed 0 to 23, used to detect which stat changed on the next
	/// call for the same player.
	/// </summary>
	public Dictionary<int, int> _dicStat;
	
	/// <summary>
	/// ID of the player whose values are held in _dicStat; a different ID discards them so no
	/// effect plays when switching players.
	/// </summary>
	private ulong _ui64EffectPlayerID;
	/// <summary>
	/// Stat index to highlight, or -1 when none is pending.
	/// </summary>
	private int _iEffectIndex = -1;
	
	/// <summary>
	/// Label caches filled by InitStatString: category names keyed by category, and sub-stat names
	/// keyed by stat type.
	/// </summary>
	private Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, string> _dicStatStringMain;
	private Dictionary<Defines.E_PLAYER_AB_TYPE, string> _dicStatStringSub;
	
	/// <summary>
	/// Lineup variant: the team-colour bonus comes from the player's own per-lineup arrays. Expects
	/// aiAbValues and aiAbValuesEnchant to have at least 24 entries and aiEvaluation at least 12.
	/// </summary>
	public void SetPlayerStat( Defines.STPlayer stPlayer, Defines.E_LINEUP eLineup ) {
		if( null != _sprEffect ) {
			_sprEffect.gameObject.SetActive(false);
		}
		// A new player ID drops the stored values, so the comparison further down is skipped for
		// this call.
		if( _ui64EffectPlayerID != stPlayer.ui64PlayerID ) {
			_ui64EffectPlayerID = stPlayer.ui64PlayerID;
			_dicStat = null;
		}
		
		// ID 0 also clears the stored values, so a card with no player never takes part in change
		// detection.
		if( stPlayer.ui64PlayerID == 0 ) {
			_dicStat = null;
		}
		
		AMisc.SetTextDynamic(_dfontPlayerName,stPlayer.GetPlayerName());
		// These two license numbers always get _texTrans instead of a nation flag.
		if(stPlayer.iLicenseNumber == 100001 || stPlayer.iLicenseNumber == 100002)
		{
			AMisc.SetImage(_sprCountry,AMiscGame._texTrans,false);
		}else{
			int iCountryIdx = (int)stPlayer.ePlayerNationID;
			// Only the listed nations load a web image named "clubinfo_nation_" plus the enum's
			// int value from the "flag" group; any other nation falls back to _texTrans.
			switch(iCountryIdx)
			{
			case (int)Defines.E_COUNTRY.KOREA:
			case (int)Defines.E_COUNTRY.JAPAN:
			case (int)Defines.E_COUNTRY.ENGLAND:
			case (int)Defines.E_COUNTRY.France:
			case (int)Defines.E_COUNTRY.SPAIN:
			case (int)Defines.E_COUNTRY.GERMANY:
			case (int)Defines.E_COUNTRY.AMERICA:
			case (int)Defines.E_COUNTRY.CHINA:
			case (int)Defines.E_COUNTRY.NETHERLANDS:
			case (int)Defines.E_COUNTRY.PORTUGAL:
			
			case (int)Defines.E_COUNTRY.NATION_KOREA:
			case (int)Defines.E_COUNTRY.NATION_JAPAN:
				AMisc.SetImageByWeb(_sprCountry.gameObject,"clubinfo_nation_"+iCountryIdx, "flag");
				break;
			default:
				AMisc.SetImage(_sprCountry,AMiscGame._texTrans,false);
				break;
			}
		}
		
		// Atlas sprite name is the position abbreviation lower-cased and appended to
		// "card_position_".
		AMisc.SetAtlasImage(_sprPosition, "card_position_" + stPlayer.GetPosAbName().ToLower() );
		
		// Base table: one entry for each stat type 0 to 23, cast from the array index.
		var dicStat = new Dictionary<Defines.E_PLAYER_AB_TYPE,int>();
		for( int i = 0 ; i < 24 ; i++ ) {
			dicStat[(Defines.E_PLAYER_AB_TYPE)i] = stPlayer.aiAbValues[i];
		}
		
		// Bonus table starts from the enchant values and has the same 24 keys, so later += lines
		// only succeed for stat types 0 to 23.
		var dicStatPlus = new Dictionary<Defines.E_PLAYER_AB_TYPE,int>();
		for( int i = 0 ; i < 24 ; i++ ) {
			dicStatPlus[(Defines.E_PLAYER_AB_TYPE)i] = stPlayer.aiAbValuesEnchant[i];
		}
		
		// aiEvaluation is read as four triples; the second item of each is a stat type and the
		// third an amount. Only positive amounts are added. For example, triple {x, 5, 3} adds 3
		// to stat 5's bonus. A stat type outside 0 to 23 would throw KeyNotFoundException.
		for( int i = 0 ; i < 4 ; i++ ) {
			int iIdx = i*3;
			if( 0 < stPlayer.aiEvaluation[iIdx+2] ) {
				dicStatPlus[(Defines.E_PLAYER_AB_TYPE)(stPlayer.aiEvaluation[iIdx+1])] += stPlayer.aiEvaluation[iIdx+2];
			}
		}
		
		// LEAGUE and FREE each add one team-colour array unless their format index equals 100; any
		// other lineup adds no team-colour bonus.
		switch (eLineup) {
		case Defines.E_LINEUP.LEAGUE:
			if( stPlayer.iTeamFormatIdx1 != 100 ) {
				for( int i = 0 ; i < 24 ; i++ ) {
					dicStatPlus[(Defines.E_PLAYER_AB_TYPE)i] += stPlayer.aiAbValuesLeagueTeamColor[i];
				}
			}
			break;
		case Defines.E_LINEUP.FREE:
			if( stPlayer.iTeamFormatIdx2 != 100 ) {
				for( int i = 0 ; i < 24 ; i++ ) {
					dicStatPlus[(Defines.E_PLAYER_AB_TYPE)i] += stPlayer.aiAbValuesFreeTeamColor[i];
				}
			}
			break;
		default:
			break;
		}
		
		// Labels must be cached before the setters below read _dicStatStringMain and
		// _dicStatStringSub.
		InitStatString();
		
		// Writes OFF, PHY, TEC and MEN rows; the DEF slots are filled next by the goalkeeper or
		// field-player setter, depending on eBestPosAbType.
		SetStat(dicStat,dicStatPlus);
		if( stPlayer.eBestPosAbType == Defines.E_PLAYER_POS_AB.GK )
		{
			//set goalkeper string
			SetStatGK(dicStat,dicStatPlus);
		}else{
			//set field string
			SetStatDef(dicStat,dicStatPlus);
		}
		// The graph uses all six categories whatever the best position, including both GK and DEF
		// totals.
		SetGraph(dicStat,dicStatPlus);
		
		// effect check
		if( null != _dicStat && 0 < _dicStat.Count ) {
			// Finds the first stat, in index order, whose new base value differs from the stored
			// one. For example, stored stat 2 was 50 and is now 52, so index 2 is chosen even if
			// stat 7 also changed. When _dicStat is null or empty this block is skipped and
			// _iEffectIndex keeps its current value.
			_iEffectIndex = -1;
			for( int i = 0 ; i < 24 ; i++ ) {
				if( _dicStat[i] != stPlayer.aiAbValues[i] ) {
					_iEffectIndex = i;
					break;
				}
			}
		}
		
		// The stored values are replaced only after the comparison, so the next call compares
		// against this call's values.
		if( null == _dicStat ) {
			_dicStat = new Dictionary<int, int>();
		}
		for( int i = 0 ; i < 24 ; i++ ) {
			_dicStat[i] = stPlayer.aiAbValues[i];
		}
		
		// SetStatEffect shows the highlight, or hides it again when the index has no matching
		// value row.
		if( -1 != _iEffectIndex ) {
			SetStatEffect();
		}
	}
	
	/// <summary>
	/// Team-colour variant: the bonus comes from two team-colour data sheets looked up by ID rather
	/// than from the player's arrays. Unlike the lineup variant, player ID 0 does not clear the
	/// stored values.
	/// </summary>
	public void SetPlayerStat( Defines.STPlayer stPlayer, int iTeamColor1, int iTeamColor2 ) {
		if( null != _sprEffect ) {
			_sprEffect.gameObject.SetActive(false);
		}
		if( _ui64EffectPlayerID != stPlayer.ui64PlayerID ) {
			_ui64EffectPlayerID = stPlayer.ui64PlayerID;
			_dicStat = null;
		}
		
		AMisc.SetTextDynamic(_dfontPlayerName,stPlayer.GetPlayerName());
		if(stPlayer.iLicenseNumber == 100001 || stPlayer.iLicenseNumber == 100002)
		{
			AMisc.SetImage(_sprCountry,AMiscGame._texTrans,false);
		}else{
			int iCountryIdx = (int)stPlayer.ePlayerNationID;
			switch(iCountryIdx)
			{
			case (int)Defines.E_COUNTRY.KOREA:
			case (int)Defines.E_COUNTRY.JAPAN:
			case (int)Defines.E_COUNTRY.ENGLAND:
			case (int)Defines.E_COUNTRY.France:
			case (int)Defines.E_COUNTRY.SPAIN:
			case (int)Defines.E_COUNTRY.GERMANY:
			case (int)Defines.E_COUNTRY.AMERICA:
			case (int)Defines.E_COUNTRY.CHINA:
			case (int)Defines.E_COUNTRY.NETHERLANDS:
			case (int)Defines.E_COUNTRY.PORTUGAL:
			case (int)Defines.E_COUNTRY.NATION_KOREA:
			case (int)Defines.E_COUNTRY.NATION_JAPAN:
				AMisc.SetImageByWeb(_sprCountry.gameObject,"clubinfo_nation_"+iCountryIdx, "flag");
				break;
			default:
				AMisc.SetImage(_sprCountry,AMiscGame._texTrans,false);
				break;
			}
		}
		
		AMisc.SetAtlasImage(_sprPosition, "card_position_" + stPlayer.GetPosAbName().ToLower() );
		
		var dicStat = new Dictionary<Defines.E_PLAYER_AB_TYPE,int>();
		for (int i = 0; i < 24; i++) {
			dicStat[(Defines.E_PLAYER_AB_TYPE)i] = stPlayer.aiAbValues[i];
		}
		
		var dicStatPlus = new Dictionary<Defines.E_PLAYER_AB_TYPE,int>();
		for (int i = 0; i < 24; i++) {
			dicStatPlus[(Defines.E_PLAYER_AB_TYPE)i] = stPlayer.aiAbValuesEnchant[i];
		}
		
		// Same evaluation triples as the lineup variant: stat type in the second item and a
		// positive amount in the third.
		for (int i = 0; i < 4; i++) {
			int iIdx = i * 3;
			if (0 < stPlayer.aiEvaluation[iIdx + 2]) {
				dicStatPlus[(Defines.E_PLAYER_AB_TYPE)(stPlayer.aiEvaluation[iIdx + 1])] += stPlayer.aiEvaluation[iIdx + 2];
			}
		}
		
		// Sheets come from the TeamColorScript singleton; a null sheet for either ID adds nothing.
		TeamColorData.STTeamColorDataSheet teamColorData1 = CalvavexVMInterface.TeamColorScript.Instance.scrTeamColorData.GetTeamColorDataSheet(iTeamColor1);
		
		// The sheet's _dicEffectSub must hold every stat type 0 to 23, or the indexer throws.
		if (teamColorData1 != null) {
			for (int i = 0; i < 24; i++) {
				dicStatPlus[(Defines.E_PLAYER_AB_TYPE)i] += teamColorData1._dicEffectSub[(Defines.E_PLAYER_AB_TYPE)i];
			}
		}
		
		TeamColorData.STTeamColorDataSheet teamColorData2 = CalvavexVMInterface.TeamColorScript.Instance.scrTeamColorData.GetTeamColorDataSheet(iTeamColor2);
		
		if (teamColorData2 != null) {
			for (int i = 0; i < 24; i++) {
				dicStatPlus[(Defines.E_PLAYER_AB_TYPE)i] += teamColorData2._dicEffectSub[(Defines.E_PLAYER_AB_TYPE)i];
			}
		}
		
		InitStatString();
		
		SetStat(dicStat,dicStatPlus);
		if (stPlayer.eBestPosAbType == Defines.E_PLAYER_POS_AB.GK) {
			//set goalkeper string
			SetStatGK(dicStat,dicStatPlus);
		} else {
			//set field string
			SetStatDef(dicStat,dicStatPlus);
		}
		SetGraph(dicStat,dicStatPlus);
		
		// effect check
		if( null != _dicStat && 0 < _dicStat.Count ) {
			// Same first-changed-stat search as the lineup variant, then the stored values are
			// refreshed.
			_iEffectIndex = -1;
			for (int i = 0; i < 24; i++) {
				if (_dicStat[i] != stPlayer.aiAbValues[i]) {
					_iEffectIndex = i;
					break;
				}
			}
		}
		
		if (null == _dicStat) {
			_dicStat = new Dictionary<int, int>();
		}
		for (int i = 0; i < 24; i++) {
			_dicStat[i] = stPlayer.aiAbValues[i];
		}
		
		// Highlight the changed stat, if one was found.
		if (-1 != _iEffectIndex) {
			SetStatEffect();
		}
	}
	
	#region graph set func
	/// <summary>
	/// Shows or hides both graphs together without redrawing them.
	/// </summary>
	public void SetGraph( bool bActive ) {
		_hexGraph.gameObject.SetActive( bActive );
		_hexGraphPlus.gameObject.SetActive( bActive );
	}
	
	/// <summary>
	/// Writes the OFF, PHY, TEC and MEN category rows, each with the sum of its four sub-stats,
	/// followed by those sub-stat rows. For example, OFF base values 10, 12, 8 and 15 show as 45
	/// with the summed OFF bonus.
	/// </summary>
	void SetStat( Dictionary<Defines.E_PLAYER_AB_TYPE,int> dicStat, Dictionary<Defines.E_PLAYER_AB_TYPE,int> dicStatPlus ) {
		SetStat(Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF,Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF,dicStat[Defines.E_PLAYER_AB_TYPE.OFF_SHOOT]+dicStat[Defines.E_PLAYER_AB_TYPE.OFF_PASS]+dicStat[Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL]+dicStat[Defines.E_PLAYER_AB_TYPE.OFF_FINISH],dicStatPlus[Defines.E_PLAYER_AB_TYPE.OFF_SHOOT]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.OFF_PASS]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.OFF_FINISH]);
		SetStat(Defines.E_PLAYER_AB_TYPE.OFF_SHOOT,Defines.E_PLAYER_AB_TYPE.OFF_SHOOT,dicStat[Defines.E_PLAYER_AB_TYPE.OFF_SHOOT],dicStatPlus[Defines.E_PLAYER_AB_TYPE.OFF_SHOOT]);
		SetStat(Defines.E_PLAYER_AB_TYPE.OFF_PASS,Defines.E_PLAYER_AB_TYPE.OFF_PASS,dicStat[Defines.E_PLAYER_AB_TYPE.OFF_PASS],dicStatPlus[Defines.E_PLAYER_AB_TYPE.OFF_PASS]);
		SetStat(Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL,Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL,dicStat[Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL],dicStatPlus[Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL]);
		SetStat(Defines.E_PLAYER_AB_TYPE.OFF_FINISH,Defines.E_PLAYER_AB_TYPE.OFF_FINISH,dicStat[Defines.E_PLAYER_AB_TYPE.OFF_FINISH],dicStatPlus[Defines.E_PLAYER_AB_TYPE.OFF_FINISH]);
		
		SetStat(Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY,Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY,dicStat[Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY]+dicStat[Defines.E_PLAYER_AB_TYPE.PHY_AGILITY]+dicStat[Defines.E_PLAYER_AB_TYPE.PHY_STAMINA]+dicStat[Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH],dicStatPlus[Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.PHY_AGILITY]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.PHY_STAMINA]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH]);
		SetStat(Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY,Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY,dicStat[Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY],dicStatPlus[Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY]);
		SetStat(Defines.E_PLAYER_AB_TYPE.PHY_AGILITY,Defines.E_PLAYER_AB_TYPE.PHY_AGILITY,dicStat[Defines.E_PLAYER_AB_TYPE.PHY_AGILITY],dicStatPlus[Defines.E_PLAYER_AB_TYPE.PHY_AGILITY]);
		SetStat(Defines.E_PLAYER_AB_TYPE.PHY_STAMINA,Defines.E_PLAYER_AB_TYPE.PHY_STAMINA,dicStat[Defines.E_PLAYER_AB_TYPE.PHY_STAMINA],dicStatPlus[Defines.E_PLAYER_AB_TYPE.PHY_STAMINA]);
		SetStat(Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH,Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH,dicStat[Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH],dicStatPlus[Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH]);
		
		SetStat(Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC,Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC,dicStat[Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE]+dicStat[Defines.E_PLAYER_AB_TYPE.TEC_HEADING]+dicStat[Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE]+dicStat[Defines.E_PLAYER_AB_TYPE.TEC_CROSS],dicStatPlus[Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.TEC_HEADING]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.TEC_CROSS]);
		SetStat(Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE,Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE,dicStat[Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE],dicStatPlus[Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE]);
		SetStat(Defines.E_PLAYER_AB_TYPE.TEC_HEADING,Defines.E_PLAYER_AB_TYPE.TEC_HEADING,dicStat[Defines.E_PLAYER_AB_TYPE.TEC_HEADING],dicStatPlus[Defines.E_PLAYER_AB_TYPE.TEC_HEADING]);
		SetStat(Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE,Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE,dicStat[Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE],dicStatPlus[Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE]);
		SetStat(Defines.E_PLAYER_AB_TYPE.TEC_CROSS,Defines.E_PLAYER_AB_TYPE.TEC_CROSS,dicStat[Defines.E_PLAYER_AB_TYPE.TEC_CROSS],dicStatPlus[Defines.E_PLAYER_AB_TYPE.TEC_CROSS]);
		
		SetStat(Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN,Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN,dicStat[Defines.E_PLAYER_AB_TYPE.MEN_DECISION]+dicStat[Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION]+dicStat[Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION]+dicStat[Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP],dicStatPlus[Defines.E_PLAYER_AB_TYPE.MEN_DECISION]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP]);
		SetStat(Defines.E_PLAYER_AB_TYPE.MEN_DECISION,Defines.E_PLAYER_AB_TYPE.MEN_DECISION,dicStat[Defines.E_PLAYER_AB_TYPE.MEN_DECISION],dicStatPlus[Defines.E_PLAYER_AB_TYPE.MEN_DECISION]);
		SetStat(Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION,Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION,dicStat[Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION],dicStatPlus[Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION]);
		SetStat(Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION,Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION,dicStat[Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION],dicStatPlus[Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION]);
		SetStat(Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP,Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP,dicStat[Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP],dicStatPlus[Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP]);
	}
	
	/// <summary>
	/// Field-player version of the DEF block: the DEF category and the four DEF sub-stats, each in
	/// its own slot with its own label.
	/// </summary>
	void SetStatDef( Dictionary<Defines.E_PLAYER_AB_TYPE,int> dicStat, Dictionary<Defines.E_PLAYER_AB_TYPE,int> dicStatPlus ) {
		SetStat(Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF,Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF,dicStat[Defines.E_PLAYER_AB_TYPE.DEF_TACKLE]+dicStat[Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING]+dicStat[Defines.E_PLAYER_AB_TYPE.DEF_MARKING]+dicStat[Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION],dicStatPlus[Defines.E_PLAYER_AB_TYPE.DEF_TACKLE]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.DEF_MARKING]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION]);
		SetStat(Defines.E_PLAYER_AB_TYPE.DEF_TACKLE,Defines.E_PLAYER_AB_TYPE.DEF_TACKLE,dicStat[Defines.E_PLAYER_AB_TYPE.DEF_TACKLE],dicStatPlus[Defines.E_PLAYER_AB_TYPE.DEF_TACKLE]);
		SetStat(Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING,Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING,dicStat[Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING],dicStatPlus[Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING]);
		SetStat(Defines.E_PLAYER_AB_TYPE.DEF_MARKING,Defines.E_PLAYER_AB_TYPE.DEF_MARKING,dicStat[Defines.E_PLAYER_AB_TYPE.DEF_MARKING],dicStatPlus[Defines.E_PLAYER_AB_TYPE.DEF_MARKING]);
		SetStat(Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION,Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION,dicStat[Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION],dicStatPlus[Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION]);
	}
	
	/// <summary>
	/// Goalkeeper version: the GK total and GK sub-stats are written into the DEF slots with GK
	/// labels, so the same four rows show goalkeeper values. For example, GK_REFLEX's value lands
	/// in the DEF_MARKING row.
	/// </summary>
	void SetStatGK( Dictionary<Defines.E_PLAYER_AB_TYPE,int> dicStat, Dictionary<Defines.E_PLAYER_AB_TYPE,int> dicStatPlus ) {
		SetStat(Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF,Defines.E_PLAYER_AB_TYPE_CATEGORY.GK,dicStat[Defines.E_PLAYER_AB_TYPE.GK_HANDLING]+dicStat[Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION]+dicStat[Defines.E_PLAYER_AB_TYPE.GK_REFLEX]+dicStat[Defines.E_PLAYER_AB_TYPE.GK_GOALKICK],dicStatPlus[Defines.E_PLAYER_AB_TYPE.GK_HANDLING]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.GK_REFLEX]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.GK_GOALKICK]);
		SetStat(Defines.E_PLAYER_AB_TYPE.DEF_TACKLE,Defines.E_PLAYER_AB_TYPE.GK_HANDLING,dicStat[Defines.E_PLAYER_AB_TYPE.GK_HANDLING],dicStatPlus[Defines.E_PLAYER_AB_TYPE.GK_HANDLING]);
		SetStat(Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING,Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION,dicStat[Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION],dicStatPlus[Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION]);
		SetStat(Defines.E_PLAYER_AB_TYPE.DEF_MARKING,Defines.E_PLAYER_AB_TYPE.GK_REFLEX,dicStat[Defines.E_PLAYER_AB_TYPE.GK_REFLEX],dicStatPlus[Defines.E_PLAYER_AB_TYPE.GK_REFLEX]);
		SetStat(Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION,Defines.E_PLAYER_AB_TYPE.GK_GOALKICK,dicStat[Defines.E_PLAYER_AB_TYPE.GK_GOALKICK],dicStatPlus[Defines.E_PLAYER_AB_TYPE.GK_GOALKICK]);
	}
	
	/// <summary>
	/// eIndex picks the row and eString picks the label, which lets one category's slot show
	/// another's text. The label is written only if the row exists and the label is cached; the
	/// value needs only the row. For example, 45 and 6 become "45&lt;c:ff0000&gt;(+6)&lt;/c&gt;".
	/// </summary>
	void SetStat( Defines.E_PLAYER_AB_TYPE_CATEGORY eIndex, Defines.E_PLAYER_AB_TYPE_CATEGORY eString, int iVaule, int iVaulePlus ) {
		int iIndex = (int)eIndex;
		if( _listCategoryKey.Count > iIndex && _dicStatStringMain.ContainsKey(eString) ) {
			AMisc.SetTextDynamic(_listCategoryKey[iIndex],_dicStatStringMain[eString]);
		}
		if( _listCategoryValue.Count > iIndex ) {
			AMisc.SetTextDynamic(_listCategoryValue[iIndex],string.Format("{0}<c:ff0000>(+{1})</c>",iVaule,iVaulePlus));
		}
	}
	
	/// <summary>
	/// Same as the category setter but for sub-stat rows: eIndex chooses the row and eString the
	/// label.
	/// </summary>
	void SetStat( Defines.E_PLAYER_AB_TYPE eIndex, Defines.E_PLAYER_AB_TYPE eString, int iVaule, int iVaulePlus ) {
		int iIndex = (int)eIndex;
		if( _listStatKey.Count > iIndex && _dicStatStringSub.ContainsKey(eString) ) {
			AMisc.SetTextDynamic(_listStatKey[iIndex],_dicStatStringSub[eString]);
		}
		if( _listStatValue.Count > iIndex ) {
			AMisc.SetTextDynamic(_listStatValue[iIndex],string.Format("{0}<c:ff0000>(+{1})</c>",iVaule,iVaulePlus));
		}
	}
	
	/// <summary>
	/// Sums each category's four base and four bonus values, draws both graphs, and writes one
	/// label per category.
	/// </summary>
	void SetGraph( Dictionary<Defines.E_PLAYER_AB_TYPE,int> dicStat, Dictionary<Defines.E_PLAYER_AB_TYPE,int> dicStatPlus) {
		int iOff = dicStat[Defines.E_PLAYER_AB_TYPE.OFF_SHOOT]+dicStat[Defines.E_PLAYER_AB_TYPE.OFF_PASS]+dicStat[Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL]+dicStat[Defines.E_PLAYER_AB_TYPE.OFF_FINISH];
		int iOffPlus = dicStatPlus[Defines.E_PLAYER_AB_TYPE.OFF_SHOOT]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.OFF_PASS]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.OFF_FINISH];
		int iPhy = dicStat[Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY]+dicStat[Defines.E_PLAYER_AB_TYPE.PHY_AGILITY]+dicStat[Defines.E_PLAYER_AB_TYPE.PHY_STAMINA]+dicStat[Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH];
		int iPhyPlus = dicStatPlus[Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.PHY_AGILITY]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.PHY_STAMINA]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH];
		int iTec = dicStat[Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE]+dicStat[Defines.E_PLAYER_AB_TYPE.TEC_HEADING]+dicStat[Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE]+dicStat[Defines.E_PLAYER_AB_TYPE.TEC_CROSS];
		int iTecPlus = dicStatPlus[Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.TEC_HEADING]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.TEC_CROSS];
		int iMen = dicStat[Defines.E_PLAYER_AB_TYPE.MEN_DECISION]+dicStat[Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION]+dicStat[Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION]+dicStat[Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP];
		int iMenPlus = dicStatPlus[Defines.E_PLAYER_AB_TYPE.MEN_DECISION]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP];
		int iDef = dicStat[Defines.E_PLAYER_AB_TYPE.DEF_TACKLE]+dicStat[Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING]+dicStat[Defines.E_PLAYER_AB_TYPE.DEF_MARKING]+dicStat[Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION];
		int iDefPlus = dicStatPlus[Defines.E_PLAYER_AB_TYPE.DEF_TACKLE]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.DEF_MARKING]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION];
		int iGk = dicStat[Defines.E_PLAYER_AB_TYPE.GK_HANDLING]+dicStat[Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION]+dicStat[Defines.E_PLAYER_AB_TYPE.GK_REFLEX]+dicStat[Defines.E_PLAYER_AB_TYPE.GK_GOALKICK];
		int iGkPlus = dicStatPlus[Defines.E_PLAYER_AB_TYPE.GK_HANDLING]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.GK_REFLEX]+dicStatPlus[Defines.E_PLAYER_AB_TYPE.GK_GOALKICK];
		
		// Point order OFF, TEC, GK, DEF, MEN, PHY; the plus graph uses the same order so the two
		// shapes line up.
		int[] piLine = {iOff,iTec,iGk,iDef,iMen,iPhy};
		_hexGraph.gameObject.SetActive( true );
		// Init runs before each Set, so every call redraws both graphs and also turns them on even
		// if SetGraph(false) hid them.
		_hexGraph.Init();
		_hexGraph.Set( piLine );
		
		// Each plus point is base plus bonus, e.g. OFF 45 with bonus 6 plots 51, while the base
		// graph plots 45.
		int[] piLinePlus = {iOff+iOffPlus,iTec+iTecPlus,iGk+iGkPlus,iDef+iDefPlus,iMen+iMenPlus,iPhy+iPhyPlus};
		_hexGraphPlus.gameObject.SetActive( true );
		_hexGraphPlus.Init();
		_hexGraphPlus.Set( piLinePlus );
		
		// Label slots are not in point order: OFF 0, DEF 1, PHY 2, TEC 3, MEN 4, GK 5. Each label
		// is the category name, a newline, then the base value and the red bonus.
		AMisc.SetTextDynamic(_listGraph[0],string.Format("{0}\n{1}<c:ff0000>+{2}</c>",_dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF],iOff,iOffPlus));
		AMisc.SetTextDynamic(_listGraph[3],string.Format("{0}\n{1}<c:ff0000>+{2}</c>",_dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC],iTec,iTecPlus));
		AMisc.SetTextDynamic(_listGraph[5],string.Format("{0}\n{1}<c:ff0000>+{2}</c>",_dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK],iGk,iGkPlus));
		AMisc.SetTextDynamic(_listGraph[1],string.Format("{0}\n{1}<c:ff0000>+{2}</c>",_dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF],iDef,iDefPlus));
		AMisc.SetTextDynamic(_listGraph[4],string.Format("{0}\n{1}<c:ff0000>+{2}</c>",_dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN],iMen,iMenPlus));
		AMisc.SetTextDynamic(_listGraph[2],string.Format("{0}\n{1}<c:ff0000>+{2}</c>",_dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY],iPhy,iPhyPlus));
	}
	
	/// <summary>
	/// Fills both label caches once; a non-null _dicStatStringMain means they are done, so later
	/// calls do nothing.
	/// </summary>
	void InitStatString(){
		if(null == _dicStatStringMain){
			_dicStatStringMain = new Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, string>();
			_dicStatStringSub = new Dictionary<Defines.E_PLAYER_AB_TYPE, string>();
			
			// Each game text is split on '(' and ')': the part before the first bracket is the
			// category name and the part inside is the sub-stat name. For example, "A(B)" gives
			// "A", "B" and "". Every text used needs a bracket, or reading strList[1] throws
			// IndexOutOfRangeException.
			string[] strList = AMiscGame.GetGameText(5017).Split('(',')');
			_dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] = strList[0];
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.OFF_SHOOT] = strList[1];
			
			strList = AMiscGame.GetGameText(5018).Split('(',')');
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.OFF_PASS] = strList[1];
			
			strList = AMiscGame.GetGameText(5019).Split('(',')');
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL] = strList[1];
			
			strList = AMiscGame.GetGameText(5020).Split('(',')');
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.OFF_FINISH] = strList[1];
			
			strList = AMiscGame.GetGameText(5025).Split('(',')');
			_dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] = strList[0];
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY] = strList[1];
			
			strList = AMiscGame.GetGameText(5026).Split('(',')');
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.PHY_AGILITY] = strList[1];
			
			strList = AMiscGame.GetGameText(5027).Split('(',')');
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.PHY_STAMINA] = strList[1];
			
			strList = AMiscGame.GetGameText(5028).Split('(',')');
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH] = strList[1];
			
			// Text IDs are not in stat order here: TEC reads 5022, 5024, 5021 and 5023 for
			// DRIBBLE, HEADING, TECHNIQUE and CROSS.
			strList = AMiscGame.GetGameText(5022).Split('(',')');
			_dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] = strList[0];
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE] = strList[1];
			
			strList = AMiscGame.GetGameText(5024).Split('(',')');
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.TEC_HEADING] = strList[1];
			
			strList = AMiscGame.GetGameText(5021).Split('(',')');
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE] = strList[1];
			
			strList = AMiscGame.GetGameText(5023).Split('(',')');
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.TEC_CROSS] = strList[1];
			
			strList = AMiscGame.GetGameText(5029).Split('(',')');
			_dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] = strList[0];
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.MEN_DECISION] = strList[1];
			
			strList = AMiscGame.GetGameText(5030).Split('(',')');
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION] = strList[1];
			
			strList = AMiscGame.GetGameText(5031).Split('(',')');
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION] = strList[1];

			strList = AMiscGame.GetGameText(5032).Split('(',')');
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP] = strList[1];


			// DEF also reads its IDs out of order, starting at 5035 for the category name and
			// TACKLE.
			strList = AMiscGame.GetGameText(5035).Split('(',')');
			_dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] = strList[0];
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.DEF_TACKLE] = strList[1];
			
			strList = AMiscGame.GetGameText(5034).Split('(',')');
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING] = strList[1];
			
			strList = AMiscGame.GetGameText(5033).Split('(',')');
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.DEF_MARKING] = strList[1];

			strList = AMiscGame.GetGameText(5036).Split('(',')');
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION] = strList[1];

			
			// GK labels are cached here too, though SetStatGK writes them into the DEF slots.
			strList = AMiscGame.GetGameText(5037).Split('(',')');
			_dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] = strList[0];
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.GK_HANDLING] = strList[1];
			
			strList = AMiscGame.GetGameText(5039).Split('(',')');
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION] = strList[1];
			
			strList = AMiscGame.GetGameText(5038).Split('(',')');
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.GK_REFLEX] = strList[1];
			
			strList = AMiscGame.GetGameText(5040).Split('(',')');
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.GK_GOALKICK] = strList[1];
		}
	}
	#endregion
	
	#region stat effect set func
	/// <summary>
	/// Moves the highlight next to the value row for _iEffectIndex and hides it after one second;
	/// if the index has no row, it ends the effect at once.
	/// </summary>
	public void SetStatEffect() {
		int iIndex = _iEffectIndex;
		// Indexes 20 and above are shifted down by 16, e.g. 21 becomes row 5, so those stats point
		// at rows in the DEF range, where SetStatGK writes goalkeeper values.
		if( 20 <= iIndex ) {
			iIndex -= 16;
		}
		if( 0 <= iIndex && iIndex < _listStatValue.Count ) {
			_sprEffect.gameObject.SetActive( true );
			// Placed 34 units left of the value text and 1 unit lower on z, at the same height.
			_sprEffect.gameObject.transform.position = new Vector3( _listStatValue[iIndex].gameObject.transform.position.x-34,_listStatValue[iIndex].gameObject.transform.position.y,_listStatValue[iIndex].gameObject.transform.position.z-1 );
			// Cancelling first means repeated changes restart the one-second timer instead of
			// queuing several hide calls.
			CancelInvoke("SetStatEffectEnd");
			Invoke("SetStatEffectEnd",1f);
		} else {
			SetStatEffectEnd();
		}
	}
	
	/// <summary>
	/// Hides the highlight and clears the pending index, so no stale highlight carries into a later
	/// check.
	/// </summary>
	void SetStatEffectEnd() {
		_sprEffect.gameObject.SetActive(false);
		_iEffectIndex = -1;
	}
	#endregion
}
