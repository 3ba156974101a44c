// The game's string tables: localized texts read from the Lua data (T3Lua) into the Defines records, per language.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Defines;

namespace DynamicData
{
	/// <summary>
	/// Every table is a Lua global holding rows 1.._count; a row holds the id at [0] and the
	/// record's values from [1] in the record's field order. Text tables are named after the
	/// current language, e.g. GameText_ENG with GameText_ENG_count.
	/// </summary>
	public class StringData
	{
		// Intro40Patch sets _bProcessLoading and _bStartLoading; SRoot.Update then calls LoadEach
		// and waits for _bCompleteLoading.
		public static bool	_bStartLoading		= false;
		public static bool	_bProcessLoading	= false;
		public static bool	_bCompleteLoading	= false;
		public static bool	_bShowLanguagePopup	= false;
		public static int	_iCurrLoading		= 0;

		// Loaded by LoadInstall, before the patch, for the intro screens.
		public static Dictionary<int, STNetworkMsg>		dicNetworkMsg		= new Dictionary<int, STNetworkMsg>();

		// Loaded by LoadEach, one table a frame.
		public static Dictionary<int, STGameText>		dicGameText			= new Dictionary<int, STGameText>();
		public static Dictionary<int, ATransactionDescData.STTransactionDescData>	dicErrorInfo	= new Dictionary<int, ATransactionDescData.STTransactionDescData>();
		public static Dictionary<int, STPopupMsg>		dicPopupMsg			= new Dictionary<int, STPopupMsg>();
		public static Dictionary<int, STItemInfo>		dicItemInfo			= new Dictionary<int, STItemInfo>();
		public static Dictionary<int, STLicensePlayer>	dicLicensePlayer	= new Dictionary<int, STLicensePlayer>();
		public static Dictionary<int, STPlayingNation>	dicPlayingNation	= new Dictionary<int, STPlayingNation>();
		public static Dictionary<int, STQuestString>	dicQuestString		= new Dictionary<int, STQuestString>();
		public static Dictionary<int, STFcmmQuest>		dicFcmmQuest		= new Dictionary<int, STFcmmQuest>();
		public static Dictionary<int, STMissionMsg>		dicMissionMsg		= new Dictionary<int, STMissionMsg>();
		public static Dictionary<int, STTutorial>		dicTutorial			= new Dictionary<int, STTutorial>();
		public static Dictionary<int, STUIMap>			dicUIMap			= new Dictionary<int, STUIMap>();
		public static Dictionary<int, STTeamColor>		dicTeamColor		= new Dictionary<int, STTeamColor>();
		public static Dictionary<int, STAdviceText>		dicAdviceText		= new Dictionary<int, STAdviceText>();
		static Dictionary<int, STBroadcastMsg>			dicBroadcastMsg		= new Dictionary<int, STBroadcastMsg>();

		const int LOAD_COUNT	= 14;

		/// <summary>
		/// Takes the saved language, else the device's where the game has texts in it; with neither, the
		/// intro asks for one (ENG until then).
		/// </summary>
		public static void Init()
		{
			int iLanguage	= PlayerPrefs.GetInt("LANGUAGE", -1);
			if( iLanguage < 0 )
			{
				iLanguage	= DeviceLanguage();
			}
			_bShowLanguagePopup	= iLanguage < 0;
			if( !_bShowLanguagePopup )
			{
				SharedData.SetCurrLanguage( (LanguageType)iLanguage );
			}
		}

		// The languages the intro's language popup offers.
		static int DeviceLanguage()
		{
			switch( Application.systemLanguage )
			{
			case SystemLanguage.Japanese:	return (int)LanguageType.JAP;
			case SystemLanguage.English:	return (int)LanguageType.ENG;
			case SystemLanguage.Thai:		return (int)LanguageType.THAI;
			case SystemLanguage.Indonesian:	return (int)LanguageType.INNI;
			default:						return -1;
			}
		}

		public static void ClearInstall()
		{
			dicNetworkMsg.Clear();
		}

		public static void LoadInstall()
		{
			Read( dicNetworkMsg, Lang("NetworkMsg"), (t, i) => new STNetworkMsg { iIndex = T3Lua.GetInt(t, i, 0), abyDesc = T3Lua.GetByteArray(t, i, 1) } );
		}

		/// <summary>
		/// Loads the tables from iStep on, one a frame, then sets _bCompleteLoading.
		/// </summary>
		public static void LoadEach(int iStep)
		{
			SRoot._this.StartCoroutine( LoadSteps(iStep) );
		}

		static IEnumerator LoadSteps(int iStep)
		{
			for( _iCurrLoading = iStep; _iCurrLoading < LOAD_COUNT; _iCurrLoading++ )
			{
				Load( _iCurrLoading );
				yield return null;
			}
			_bCompleteLoading	= true;
		}

		public static void ChangeLanguage(LanguageType eLanguage)
		{
			SharedData.SetCurrLanguage( eLanguage );
			ClearInstall();
			LoadInstall();
			for( int i = 0; i < LOAD_COUNT; i++ )
			{
				Load( i );
			}
		}

		/// <summary>
		/// strKey is a game text id as text (what T3Lua.GetString gives for a screen's text);
		/// a key that names no text comes back as it is.
		/// </summary>
		public static string GetStringFromGameText(string strKey)
		{
			int iKey;
			if( int.TryParse(strKey, out iKey) && dicGameText.ContainsKey(iKey) )
			{
				return dicGameText[iKey].GetDesc();
			}
			return strKey;
		}

		public static string GetStringFromBroadcastMsg(string strKey)
		{
			int iKey;
			if( int.TryParse(strKey, out iKey) && dicBroadcastMsg.ContainsKey(iKey) )
			{
				return dicBroadcastMsg[iKey].GetMsg();
			}
			return strKey;
		}

		static void Load(int iStep)
		{
			switch( iStep )
			{
			case 0:		Read( dicGameText, Lang("GameText"), (t, i) => new STGameText { iIndex = T3Lua.GetInt(t, i, 0), abyDesc = T3Lua.GetByteArray(t, i, 1) } );	break;
			case 1:		Read( dicErrorInfo, Lang("ErrorInfo"), (t, i) => new ATransactionDescData.STTransactionDescData { iIndex = T3Lua.GetInt(t, i, 0), abyDesc = T3Lua.GetByteArray(t, i, 1), abyName = T3Lua.GetByteArray(t, i, 2) } );	break;
			case 2:		Read( dicPopupMsg, Lang("PopupMsg"), (t, i) => new STPopupMsg { iIndex = T3Lua.GetInt(t, i, 0), abyName = T3Lua.GetByteArray(t, i, 1), abyDesc = T3Lua.GetByteArray(t, i, 2) } );	break;
			case 3:		Read( dicItemInfo, Lang("ItemInfo"), (t, i) => new STItemInfo { iIndex = T3Lua.GetInt(t, i, 0), abyName = T3Lua.GetByteArray(t, i, 1), abyDesc = T3Lua.GetByteArray(t, i, 2), abyDesc1 = T3Lua.GetByteArray(t, i, 3) } );	break;
			case 4:		Read( dicLicensePlayer, Lang("LicensePlayer"), (t, i) => new STLicensePlayer { iIndex = T3Lua.GetInt(t, i, 0), byAttribute = (byte)T3Lua.GetInt(t, i, 1), abyName = T3Lua.GetByteArray(t, i, 2), abyFullName = T3Lua.GetByteArray(t, i, 3) } );	break;
			case 5:		Read( dicPlayingNation, Lang("PlayingNation"), (t, i) => new STPlayingNation { iIndex = T3Lua.GetInt(t, i, 0), abyNation = T3Lua.GetByteArray(t, i, 1) } );	break;
			case 6:		Read( dicQuestString, Lang("QuestString"), (t, i) => new STQuestString { iIndex = T3Lua.GetInt(t, i, 0), abyQuestMsg = T3Lua.GetByteArray(t, i, 1) } );	break;
			// Quest id to the QuestString id of its message: the same in every language.
			case 7:		Read( dicFcmmQuest, "FcmmQuest", (t, i) => new STFcmmQuest { iIndex = T3Lua.GetInt(t, i, 0), iQuestMsgId = T3Lua.GetInt(t, i, 1) } );	break;
			case 8:		Read( dicMissionMsg, Lang("MissionMsg"), (t, i) => new STMissionMsg { iIndex = T3Lua.GetInt(t, i, 0), abyMissionName = T3Lua.GetByteArray(t, i, 1), abyMissionDescription = T3Lua.GetByteArray(t, i, 2) } );	break;
			case 9:		Read( dicTutorial, Lang("Tutorial"), (t, i) => new STTutorial { iIndex = T3Lua.GetInt(t, i, 0), abyDesc = T3Lua.GetByteArray(t, i, 1) } );	break;
			case 10:	Read( dicUIMap, Lang("UIMap"), (t, i) => new STUIMap { iIndex = T3Lua.GetInt(t, i, 0),
							abyMapStr1 = T3Lua.GetByteArray(t, i, 1), abyMapStr2 = T3Lua.GetByteArray(t, i, 2), abyMapStr3 = T3Lua.GetByteArray(t, i, 3), abyMapStr4 = T3Lua.GetByteArray(t, i, 4),
							abyMapStr5 = T3Lua.GetByteArray(t, i, 5), abyMapStr6 = T3Lua.GetByteArray(t, i, 6), abyMapStr7 = T3Lua.GetByteArray(t, i, 7), abyMapStr8 = T3Lua.GetByteArray(t, i, 8),
							abyMapStr9 = T3Lua.GetByteArray(t, i, 9), abyMapStr10 = T3Lua.GetByteArray(t, i, 10), abyMapStr11 = T3Lua.GetByteArray(t, i, 11) } );	break;
			case 11:	Read( dicTeamColor, Lang("TeamColor"), (t, i) => new STTeamColor { iIndex = T3Lua.GetInt(t, i, 0), abyName = T3Lua.GetByteArray(t, i, 1), abyEffect = T3Lua.GetByteArray(t, i, 2), abyDesc = T3Lua.GetByteArray(t, i, 3) } );	break;
			case 12:	Read( dicAdviceText, Lang("AdviceText"), (t, i) => new STAdviceText { iIndex = T3Lua.GetInt(t, i, 0), abyAdviceDescription = T3Lua.GetByteArray(t, i, 1) } );	break;
			case 13:	Read( dicBroadcastMsg, Lang("BroadcastMsg"), (t, i) => new STBroadcastMsg { iIndex = T3Lua.GetInt(t, i, 0), abyMsg = T3Lua.GetByteArray(t, i, 1) } );	break;
			}
		}

		static string Lang(string strTable)
		{
			return strTable + "_" + SharedData.GetCurrLanguage();
		}

		// Refills dic from the rows 1..<strTable>_count, keyed by the id in column 0.
		static void Read<T>(Dictionary<int, T> dic, string strTable, Func<string, int, T> fnRow)
		{
			dic.Clear();
			for( int i = 1, n = T3Lua.GetInt(strTable + "_count"); i <= n; i++ )
			{
				dic[T3Lua.GetInt(strTable, i, 0)] = fnRow(strTable, i);
			}
		}
	}
}
