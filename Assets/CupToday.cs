/*
 * Builds the grid of today's cup cards. ResponseCupInfo appends the received cups to the shared
 * SCup._this._listCup, skipping FA cups whose real state is NONE. It then creates one card per
 * list entry from the prefab loaded in Init, fills each card according to SCup._eCupType, sizes
 * the scroll view and scrolls to the card of the cup that starts last. Init must run first,
 * because it supplies both the scroll view and the prefab. The helpers read the same shared list
 * to check joins within a group and find the latest start, or map a game type to image and league
 * names.
 */
using UnityEngine;
using System.Collections.Generic;
using Defines;

public class CupToday
{
	GameObject _prefabCellToday;		// 컵 셀 프리팹

	public T3ScrollViewVertical _svToday = null;   // 스크롤뷰. 내용이 너무 길면 스크롤됨

	public void Init()
	{
		_svToday = GameObject.Find("SCup/L/ListToday").GetComponent<T3ScrollViewVertical>();
		_svToday.SetScrollBar("");
		_svToday.GetScrollBarSprite().enabled = false;

		// Loaded once here and instantiated for every card in ResponseCupInfo.
		_prefabCellToday = (GameObject)Resources.Load("Prefab/Cup/CellToday");
	}

	/// <summary>
	/// 서버에서 가져온 컵 리스트를 화면에 셋팅
	/// </summary>
	/// <param name="listCup"></param>
	public void ResponseCupInfo(ref List<STCupInfo> listCup)
	{
		for( int i=0; i< listCup.Count; ++i)
		{
			STCupInfo info = listCup[i];

			if (SCup._eCupType == E_CUP_TYPE.FA && info.eRealState == Defines.E_CUP_STATE.NONE)
			{
				// fa이면서 이벤트가 진행되지 않은것은 패스..
				
			}
			else
			{
				// The shared list is appended to and not cleared here. Cards are therefore built
				// for every entry already in it, not only for the entries in listCup.
				SCup._this._listCup.Add(info);
			}
		}

		/// 스크롤 원위치..
		GameObject goParent = GameObject.Find("ListToday");
		
		GameObject goScroll = GameObject.Find("ListToday/Scroll");
		// Resets the scroll content to the parent's height before the cards are added. The end of
		// the method may move it again.
		goScroll.transform.localPosition = new Vector3(0, goParent.transform.localPosition.y, 0);

		bool b = false;
		for( int i=0; i< SCup._this._listCup.Count; ++i)
		{
			STCupInfo stInfo = SCup._this._listCup[i];
			if (stInfo.bJoin == true)
			{
				b = true;
				break;
			}

		}
		
		for( int i=0; i< SCup._this._listCup.Count; ++i )
		{
			STCupInfo cupinfo = SCup._this._listCup[i];
			GameObject go = (GameObject)GameObject.Instantiate(_prefabCellToday);
			
			// Cards sit in three columns 335 apart and rows 550 apart. For example, index 4 lands
			// in column 1 of row 1, at x 0 and y -640, and is named Cell5.
			int iPosX = -335 + (i % 3)  * 335;
			int iPosY = -90 - ( (int)i/3 ) * 550;
			go.name = "Cell" + (i+1);
			T3BaseObject.SetParent(go, goScroll, new Vector3(iPosX, iPosY, go.transform.localPosition.z-1));

			// 버튼
			T3BaseButton btn = GameObject.Find(go.name + "/Body/btnJoin").GetComponent<T3BaseButton>();
			btn._obj = cupinfo;
			T3Time timeSTART = new T3Time(cupinfo.iSTARTTIME);
			T3Time timeFINISH = new T3Time(cupinfo.iFINISHTIME);

			T3SpriteButton spr = GameObject.Find(go.name + "/Body/btnJoin").GetComponent<T3SpriteButton>();
		
			switch (SCup._eCupType)
			{
				case E_CUP_TYPE.SYSTEM:
					AMisc.SetTextDynamic(go.name + "/Body/dfontJoinCondition", AMiscGame.GetGameText(535));
					AMisc.SetTextDynamic(go.name + "/Body/dfontJoinUser", AMiscGame.GetGameText(537));
					AMisc.SetTextDynamic(go.name + "/Body/dfontReward", AMiscGame.GetGameText(536));
					spr.SetCollide(true);
					AMisc.SetTextDynamic(go.name + "/Body/btnJoin/dfont", AMiscGame.GetGameText(538));

					string strGamns = string.Format("<c:ff0000ff>{0}</c>", StringData.GetStringFromGameText(T3Lua.GetString("GAMETYPE2", (int)cupinfo.eGAMESTYPE)));
					AMisc.SetTextDynamic(go.name + "/Body/fontQ1", strGamns);
					AMisc.SetImage(go.name + "/Body/LineUp", "Images/Card/card_clsub", false, new Vector3(0, 0, 0));

					// The top image name comes from GetImgCup. It is set as a loose file or an
					// atlas frame, depending on how the sprite is set up.
					string strFile = GetImgCup(cupinfo.eGAMESTYPE);
					GameObject goTop = GameObject.Find(go.name + "/Top");
					exSprite sprTop = goTop.GetComponent<exSprite>();
					if (false == sprTop.useAtlas)
					{
						AMisc.SetImage(go.name + "/Top", "Images/Cup/" + strFile, false, new Vector3(0, 0, 0));
					}
					else
					{
						AMisc.SetAtlasImage(sprTop, strFile);
					}					

					// Entries 0 and 7 of the golden ball array are read, so that array needs at
					// least eight entries.
					int iFA = cupinfo.aiRankFund[0];
					int iDP = cupinfo.aiRankDPoint[0];
					int iGBWin = cupinfo.aiRankGoldenBall[0];
					int iGBEnter = cupinfo.aiRankGoldenBall[7];

					// 황금볼
					GameObject goGB = GameObject.Find(go.name + "/Body/btnReward");
					// Both reward icons move 115 to the left. Each card is freshly instantiated,
					// so the shift happens once per card.
					goGB.transform.localPosition = new Vector3(goGB.transform.localPosition.x - 115, goGB.transform.localPosition.y, goGB.transform.localPosition.z);
					GameObject goGBEnter = GameObject.Find(go.name + "/Body/btnRewardEnter");
					goGBEnter.transform.localPosition = new Vector3(goGBEnter.transform.localPosition.x - 115, goGBEnter.transform.localPosition.y, goGBEnter.transform.localPosition.z);
					// A positive golden ball win reward is shown with its icon. Otherwise the fund
					// reward takes its place, with the fund icon.
					if (iGBWin > 0)
					{
						AMisc.SetTextDynamic(go.name + "/Body/fontPr2", iGBWin.ToString("n0"));
						AMisc.SetImage(go.name + "/Body/btnReward", "images/home/atlas_top_gb", false, new Vector3(0, 0, 0));
					}
					else
					{
						// FA
						AMisc.SetTextDynamic(go.name + "/Body/fontPr2", iFA.ToString("n0"));
						AMisc.SetImage(go.name + "/Body/btnReward", "Images/home/atlas_top_fp", false, new Vector3(0, 0, 0));
					}

					// DP
					AMisc.SetTextDynamic(go.name + "/Body/fontPr3", iDP.ToString("n0"));
					AMisc.SetImage( goGBEnter, "Images/home/atlas_top_dp", false);

					// 2 << 13 is 16384, which is kept only if no case matches. For system cups the
					// maximum becomes 2 to the power of iLGTOSPECCOUNT, so 5 gives 32.
					int iMaxTeamCount = 2 << 13;
					Color colorContent = new Color(36f / 255f, 43f / 255f, 66f / 255f);
					Color colorGauge = new Color(2f / 255f, 174f / 255f, 255f / 255f);
					switch (SCup._eCupType)
					{
						case E_CUP_TYPE.SYSTEM:
							iMaxTeamCount = (int)Mathf.Pow( 2, cupinfo.iLGTOSPECCOUNT);
							break;
						case E_CUP_TYPE.FA:
							iMaxTeamCount = cupinfo.iMAXTEAMCOUNTLIMIT;
							// 최소 팀수가 되지 못했으면 붉은색~~
							if( cupinfo.iJOINEDTEAMCOUNT < cupinfo.iMINTEAMCOUNTLIMIT)
							{
								colorContent = new Color(125f / 255f, 126f / 255f, 131f / 255f);
								colorGauge = Color.red;
							}
							break;
					}

					T3DynamicFont dfont = AMisc.SetTextDynamic(go.name + "/Body/fontPl2", "/" + iMaxTeamCount);

					T3DynamicFont dfont2 = AMisc.SetTextDynamic(go.name + "/Body/fontPl1", cupinfo.iJOINEDTEAMCOUNT.ToString(), colorContent);
					// The joined count is right-aligned against the /max label: it is placed at
					// that label's x minus its line width minus 3.
					dfont2.transform.localPosition = new Vector3(dfont.transform.localPosition.x - (dfont.GetLineWidth() + 3), dfont2.transform.localPosition.y, dfont2.transform.localPosition.z);
					
					float fGauge = 0.0f; // 270을 기준
					if (0 != cupinfo.iJOINEDTEAMCOUNT)
					{
						// The gauge is 270 wide at full. Here the ratio is multiplied by 270 and
						// then clamped to 270.
						fGauge = Mathf.Min(270, 270 * ((float)cupinfo.iJOINEDTEAMCOUNT / (float)iMaxTeamCount));
					}
					// The floor of 2 keeps a sliver of gauge visible when nobody has joined. As an
					// example, 8 of 32 teams gives a width of 67.5.
					AMisc.SetGauge(go.name + "/Body/Gauge", Mathf.Max(fGauge, 2f), colorGauge);			// 최소 치
					break;
				case E_CUP_TYPE.FA :
					// FA 카드 셋팅
					AMisc.SetTextDynamic(go.name + "/Body/dfontJoinCondition", AMiscGame.GetGameText(535));
					AMisc.SetTextDynamic(go.name + "/Body/dfontJoinUser", AMiscGame.GetGameText(537));
					AMisc.SetTextDynamic(go.name + "/Body/dfontReward", AMiscGame.GetGameText(2104));
					// For FA cards the join state is checked per group: a joined cup anywhere in
					// the same iGAMESIDGROUP marks this card as joined when the button is set.
					b = IsJoinedGroup(cupinfo.iGAMESIDGROUP);
					SCup._this.SetButton(go.name, cupinfo, b);
					string strDay = string.Empty;
					if (StringData.dicGameText.ContainsKey(265))
					{
						strDay = StringData.dicGameText[265].GetDesc();
						// Game text 265 is used as a format string, with the day of season in
						// place of {0}. Without that text the label is blank.
						strDay = string.Format(strDay, cupinfo.iDayOfSeason.ToString("n0"));
					}
					AMisc.SetTextDynamic(go.name + "/Top/fontDayOfSeason", strDay);

					string strStart = string.Empty;
					if (StringData.dicGameText.ContainsKey(1045))
					{
						strStart = StringData.dicGameText[1045].GetDesc();
					}
					AMisc.SetTextDynamic(go.name + "/Top/font11", strStart);
					// Dates print as the year followed by two-digit month and day. Times print as
					// two-digit hour and minute.
					AMisc.SetTextDynamic(go.name + "/Top/font12", string.Format("{0}.{1:00}.{2:00}", timeSTART.Year, timeSTART.Month, timeSTART.Day));
					AMisc.SetTextDynamic(go.name + "/Top/font13", string.Format("{0:00}:{1:00}", timeSTART.Hour, timeSTART.Minute));

					string strFinish = string.Empty;
					if (StringData.dicGameText.ContainsKey(1046))
					{
						strFinish = StringData.dicGameText[1046].GetDesc();
					}
					AMisc.SetTextDynamic(go.name + "/Top/font21", strFinish);
					AMisc.SetTextDynamic(go.name + "/Top/font22", string.Format("{0}.{1:00}.{2:00}", timeFINISH.Year, timeFINISH.Month, timeFINISH.Day));
					AMisc.SetTextDynamic(go.name + "/Top/font23", string.Format("{0:00}:{1:00}", timeFINISH.Hour, timeFINISH.Minute));

					string strTeam = string.Empty;
					// This exact pair of bounds shows the all-users text. Any other bounds show
					// both league names, each followed by its level unless its type value is 1.
					if (cupinfo.iMINTEAMGAMESTYPE == 11 && cupinfo.iMINTEAMGAMESLEVEL == 3 && cupinfo.iMAXTEAMGAMESTYPE == 21 && cupinfo.iMAXTEAMGAMESLEVEL == 2)
					{
						// 모든 유저~~
						strTeam = string.Format("<c:ff0000ff>{0}</c>", StringData.GetStringFromGameText(T3Lua.GetString("ALLUSER")));
					}
					else
					{
						// The int fields are cast to E_GAMESTYPE so that GetLeagueName can map
						// them.
						string strMinLeague = GetLeagueName( (E_GAMESTYPE)cupinfo.iMINTEAMGAMESTYPE );
						string strMaxLeague = GetLeagueName( (E_GAMESTYPE)cupinfo.iMAXTEAMGAMESTYPE );
						if (cupinfo.iMINTEAMGAMESTYPE != 1)
						{
							strMinLeague += cupinfo.iMINTEAMGAMESLEVEL;
						}

						if (cupinfo.iMAXTEAMGAMESTYPE != 1)
						{
							strMaxLeague += cupinfo.iMAXTEAMGAMESLEVEL;
						}
						strTeam = string.Format("{0} <c:ff0000ff>∼</c>\n{1}", strMinLeague, strMaxLeague);
					}
					AMisc.SetTextDynamic(go.name + "/Body/fontQ1", strTeam);

					string strFee = null;
					if (StringData.dicGameText.ContainsKey(1042))
					{
						strFee = StringData.dicGameText[1042].GetDesc();
					}
					AMisc.SetTextDynamic(go.name + "/Body/fontFee", strFee);
					// FA cards hide the cover and show the entrance fee.
					AMisc.SetVisible(go.name + "/Body/Cover", false);
					AMisc.SetTextDynamic(go.name + "/Body/fontF", cupinfo.iENTRANCEFEE.ToString("n0"));

					string strFileFA = GetImgCup(cupinfo.eGAMESTYPE);
					GameObject goTopFA = GameObject.Find(go.name + "/Top");
					exSprite sprTopFA = goTopFA.GetComponent<exSprite>();
					if (false == sprTopFA.useAtlas)
					{
						AMisc.SetImage(go.name + "/Top", "Images/Cup/" + strFileFA, false, new Vector3(0, 0, 0));
					}
					else
					{
						AMisc.SetAtlasImage(sprTopFA, strFileFA);
					}

					// The FA card reads the same reward slots as the system card: entry 0 of the
					// golden ball array for winning and entry 7 for entering.
					int iFAEvent = cupinfo.aiRankFund[0];
					int iDPEvent = cupinfo.aiRankDPoint[0];
					int iGBWinEvent = cupinfo.aiRankGoldenBall[0];
					int iGBEnterEvent = cupinfo.aiRankGoldenBall[7];

					string strRewarWin = string.Empty;
					if (StringData.dicGameText.ContainsKey(2105))
					{
						strRewarWin = StringData.dicGameText[2105].GetDesc();
						AMisc.SetTextDynamic(go.name + "/Body/fontRewardWin", strRewarWin);
					}

					string strRewardEnter = string.Empty;
					if (StringData.dicGameText.ContainsKey(2106))
					{
						strRewardEnter = StringData.dicGameText[2106].GetDesc();
						AMisc.SetTextDynamic(go.name + "/Body/fontRewardEnter", strRewardEnter);
					}
					// 황금볼
					if( iGBWinEvent < 0)
					{
						iGBWinEvent = 0;
					}
					AMisc.SetTextDynamic(go.name + "/Body/fontPr2", iGBWinEvent.ToString("n0"));
					AMisc.SetVisible(go.name + "/Body/btnReward", true);

					// 황금볼 추가
					if (iGBEnterEvent < 0)
					{
						iGBEnterEvent = 0;
					}
					AMisc.SetTextDynamic(go.name + "/Body/fontPr3", iGBEnterEvent.ToString("n0"));
					AMisc.SetVisible(go.name + "/Body/btnRewardEnter", true);

					int iMaxTeamCountFA = 2 << 13;
					Color colorContentFA = new Color(36f / 255f, 43f / 255f, 66f / 255f);
					Color colorGaugeFA = new Color(2f / 255f, 174f / 255f, 255f / 255f);
					switch (SCup._eCupType)
					{
						case E_CUP_TYPE.SYSTEM:
							iMaxTeamCountFA = (int)Mathf.Pow(2, cupinfo.iLGTOSPECCOUNT);
							break;
						case E_CUP_TYPE.FA:
							// For FA cups the maximum is iMAXTEAMCOUNTLIMIT. The count turns grey
							// and the gauge red while fewer than iMINTEAMCOUNTLIMIT teams have
							// joined.
							iMaxTeamCountFA = cupinfo.iMAXTEAMCOUNTLIMIT;
							// 최소 팀수가 되지 못했으면 붉은색~~
							if (cupinfo.iJOINEDTEAMCOUNT < cupinfo.iMINTEAMCOUNTLIMIT)
							{
								colorContentFA = new Color(125f / 255f, 126f / 255f, 131f / 255f);
								colorGaugeFA = Color.red;
							}
							break;
					}

					T3DynamicFont dFont = AMisc.SetTextDynamic(go.name + "/Body/fontPl2", "/" + iMaxTeamCountFA);

					T3DynamicFont dFont2 = AMisc.SetTextDynamic(go.name + "/Body/fontPl1", cupinfo.iJOINEDTEAMCOUNT.ToString(), colorContentFA);
					dFont2.transform.localPosition = new Vector3(dFont.transform.localPosition.x - (dFont.GetLineWidth() + 3), dFont2.transform.localPosition.y, dFont2.transform.localPosition.z);

					float fGaugeFA = 0.0f; // 270을 기준
					if (0 != cupinfo.iJOINEDTEAMCOUNT)
					{
						fGaugeFA = Mathf.Min(270, 270 * ((float)cupinfo.iJOINEDTEAMCOUNT / (float)iMaxTeamCountFA));
					}
					AMisc.SetGauge(go.name + "/Body/Gauge", Mathf.Max(fGaugeFA, 2f), colorGaugeFA);			// 최소 치
					break;
			}
		}
		
		// The height is 20 plus 550 for each started row of three. For example, 7 cups make 3
		// rows, for a height of 1670.
		_svToday.SetToalHeight( 20 + (550 * ((SCup._this._listCup.Count/3) + ( (SCup._this._listCup.Count%3 == 0) ? 0 : 1))) );

		int iIndex = GetLastIndexCupInfo();

		// Card names are one-based, hence the +1. If the list is empty no card is found, and the
		// scroll stays where it was reset.
		GameObject goFind = GameObject.Find("ListToday/Scroll/Cell" + (1 + iIndex));
		if( null != goFind )
		{
			// Moves the content so the chosen card sits near the top. A card at y -640 gives a
			// scroll y of 580.
			float fPosY = (goFind.transform.localPosition.y * -1) - 60;
			goScroll.transform.localPosition = new Vector3(0, fPosY, 0);
		}

	}


	
	/// <summary>
	/// 같은 그룹의 컵에 참가했는지 검사..
	/// </summary>
	/// <param name="iGroupID"></param>
	bool IsJoinedGroup(int iGroupID)
	{
		// Stops at the first joined cup in the group, which may be the very cup being checked.
		bool bJoin = false;
		for (int j = 0; j < SCup._this._listCup.Count; j++)
		{
			STCupInfo stInfo = SCup._this._listCup[j];

			if (stInfo.bJoin && stInfo.iGAMESIDGROUP == iGroupID)
			{
				bJoin = true;
				break;
			}
		}

		return bJoin;
	}

	/// <summary>
	/// 시작시간이 가장 나중인 이벤트를 찾는다( FA에서 사용 )
	/// </summary>
	/// <returns></returns>
	int GetLastIndexCupInfo()
	{
		int iIndex = 0;
		int iLastTime = 0;

		for (int i = 0; i < SCup._this._listCup.Count; ++i)
		{
			STCupInfo stInfo = SCup._this._listCup[i];
			// Only a strictly later start replaces the current pick, so ties keep the earlier
			// index. If no start time is above 0, the result is 0.
			if (stInfo != null && stInfo.iSTARTTIME > iLastTime)
			{
				iLastTime = stInfo.iSTARTTIME;
				iIndex = i;
			}
		}

		return iIndex;
	}


	/// <summary>
	/// 리소스를 찾기위한 파일명 얻기..
	/// </summary>
	/// <param name="eGamesType"></param>
	/// <returns></returns>
	string GetImgCup( E_GAMESTYPE eGamesType)
	{
		string strFile = null;
		// GREENCUP, YELLOWCUP, REDCUP, PURPLECUP and CHAMPION_CUP have fixed file names. Any other
		// type is looked up through T3Lua.GetString with GAMETYPE_FILE and its enum value.
		switch (eGamesType)
		{
			case E_GAMESTYPE.GREENCUP:
				strFile = "cup_silver1";
				break;
			case E_GAMESTYPE.YELLOWCUP:
				strFile = "cup_silver2";
				break;
			case E_GAMESTYPE.REDCUP:
				strFile = "cup_gold1";
				break;
			case E_GAMESTYPE.PURPLECUP:
				strFile = "cup_gold2";
				break;
			case E_GAMESTYPE.CHAMPION_CUP:
				strFile = "cup_champion";
				break;
			default :
				strFile = T3Lua.GetString("GAMETYPE_FILE", (int)eGamesType);
				break;
		}

		return strFile;
	}

	string GetLeagueName( E_GAMESTYPE eGamesType )
	{
		string strLeague = string.Empty;
		// Only ROOKIELG, AMALG and PROLG have names. Any other type, or a missing game text entry,
		// gives an empty string.
		switch( eGamesType)
		{
			case E_GAMESTYPE.ROOKIELG:
				if(StringData.dicGameText.ContainsKey( 2101 ))
				{
					strLeague = StringData.dicGameText[2101].GetDesc();
				}
				break;
			case E_GAMESTYPE.AMALG:
				if(StringData.dicGameText.ContainsKey( 2102 ))
				{
					strLeague = StringData.dicGameText[2102].GetDesc();
				}
				break;
			case E_GAMESTYPE.PROLG:
				if(StringData.dicGameText.ContainsKey( 2103 ))
				{
					strLeague = StringData.dicGameText[2103].GetDesc();
				}
				break;
			default:
				break;
		}

		return strLeague;
	}
}
