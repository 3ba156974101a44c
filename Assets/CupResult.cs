/*
 * Fills the cup result screen: both sides' emblems and names, regular and extra-time scores with
 * the winner tinted yellow, a round label with a language-specific disqualified badge, and the
 * fund and point rewards. Side 0 counts as the player's team only by name match, and that decides
 * whether a lead becomes WIN or LOSE. The final's reward row depends on that outcome, so the
 * result must be worked out before rewards are read. The loading indicator is hidden when the
 * tween-in completes.
 */
using UnityEngine;

public class CupResult : GameScene
{
 	Defines.STCupRoundInfo _stRound;
	Defines.STCupInfo _stCupInfo;
	
	public T3DynamicFont _fontFP;
	public T3DynamicFont _fontDP;
	public T3DynamicFont _fontRound1;
	
	public CupResult()
	{
	}

	public override void OnTweenInComplete (bool bChild)
	{
		AMisc.Progress(false);
	}

	protected override void PreStart(object[] aoParam)
	{
		_stRound = (Defines.STCupRoundInfo)aoParam[0];
		_stCupInfo = (Defines.STCupInfo)aoParam[1];
		int iRound = (int)aoParam[2];
		int iFinalRound = (int)aoParam[3];

		name = "CupResult";

		AMisc.SetImageByWeb( GameObject.Find("CupResult/L/emb"), string.Format("emb{0}", _stRound.aiEmblem[0]) , "emblem");
		AMisc.SetImageByWeb( GameObject.Find("CupResult/R/emb"), string.Format("emb{0}", _stRound.aiEmblem[1]) , "emblem");

		AMisc.SetTextDynamic( "CupResult/L/font", _stRound.astrTEAMNAME[0] );
		AMisc.SetTextDynamic( "CupResult/R/font", _stRound.astrTEAMNAME[1] );

		AMisc.SetTextDynamic( "CupResult/R/font", _stRound.astrTEAMNAME[1] );

		AMisc.SetTextDynamic("CupResult/dfontReward", AMiscGame.GetGameText(561));

		// 우리팀의 승패 판단
		bool bMyTeam = false;
		// Compares with the culture-sensitive string CompareTo; any mismatch makes a side-0 lead
		// count as LOSE and a side-1 lead as WIN.
		if (_stRound.astrTEAMNAME[0].CompareTo(SharedData.stTeamInfo.strTeamName) == 0)
		{
			bMyTeam = true;
		}

		// 내가 이겼는가?
		Defines.E_MATCH_RESULT eResult = Defines.E_MATCH_RESULT.DRAW;

		// 팀 이름 색깔을 위해서 컬러값을 넣어준다.
		Color colorNotWin = new Color( 191f / 255f, 191f / 255f, 191f / 255f );
		// Non-leading scores keep the grey colorNotWin, 191/255 on each channel.
		Color colorWin    = new Color( 255f / 255f, 246f / 255f, 0f );

		string strFirstGoalScore = string.Empty;
		string strSecondGoalScore = string.Empty;
		
		string strFirstExGoalScore = string.Empty;
		string strSecondExGoalScore = string.Empty;

		// 팀 네임 색깔도 초기화
		Color colorTeamName1st = colorNotWin;
		Color colorTeamName2nd = colorNotWin;
		Color colorExTeamName1st = colorNotWin;
		Color colorExTeamName2nd = colorNotWin;

		// When regular time decides, the extra-time strings stay empty, so both extra labels are
		// blanked.
		if (_stRound.aiGOAL[0] > _stRound.aiGOAL[1])
		{
			// 승패 자리에 들어갈 값
			if (bMyTeam)
			{
				eResult = Defines.E_MATCH_RESULT.WIN;
			}
			else
			{
				eResult = Defines.E_MATCH_RESULT.LOSE;
			}

			// SetText를 위해서
			strFirstGoalScore = _stRound.aiGOAL[0].ToString();
			strSecondGoalScore = _stRound.aiGOAL[1].ToString();
			
			strFirstExGoalScore = string.Empty;
			strSecondExGoalScore = string.Empty;

			// SetText의 색과 에임을 위해서
			colorTeamName1st = colorWin;
		}
		else if (_stRound.aiGOAL[0] < _stRound.aiGOAL[1])
		{
			// 승패 자리에 들어갈 값
			if (bMyTeam)
			{
				eResult = Defines.E_MATCH_RESULT.LOSE;
			}
			else
			{
				eResult = Defines.E_MATCH_RESULT.WIN;
			}

			// SetText를 위해서
			strFirstGoalScore = _stRound.aiGOAL[0].ToString();
			strSecondGoalScore = _stRound.aiGOAL[1].ToString();
			
			strFirstExGoalScore = string.Empty;
			strSecondExGoalScore = string.Empty;

			// SetText의 색과 에임을 위해서
			colorTeamName2nd = colorWin;
		}
		else if (_stRound.aiTEAMID[0] != 0 && _stRound.aiTEAMID[1] != 0 )
		{
			strFirstGoalScore = _stRound.aiGOAL[0].ToString();
			strSecondGoalScore = _stRound.aiGOAL[1].ToString();
			
			strFirstExGoalScore = _stRound.aiEXTRAGOAL[0].ToString();
			strSecondExGoalScore = _stRound.aiEXTRAGOAL[1].ToString();
			
			// 하지만 연장전이 진행 되었다면
			if (_stRound.aiEXTRAGOAL[0] > _stRound.aiEXTRAGOAL[1])
			{
				// 승패 자리에 들어갈 값
				if (bMyTeam)
				{
					eResult = Defines.E_MATCH_RESULT.WIN;
				}
				else
				{
					eResult = Defines.E_MATCH_RESULT.LOSE;
				}

				// SetText의 색과 에임을 위해서
				colorExTeamName1st = colorWin;
			}
			else if (_stRound.aiEXTRAGOAL[0] < _stRound.aiEXTRAGOAL[1])
			{
				// 승패 자리에 들어갈 값
				if (bMyTeam)
				{
					eResult = Defines.E_MATCH_RESULT.LOSE;
				}
				else
				{
					eResult = Defines.E_MATCH_RESULT.WIN;
				}

				// SetText의 색과 에임을 위해서
				colorExTeamName2nd = colorWin;
			}
			// 두 상황이 만족하지 안게 된다면, 이건 무언가 문제가 생겼다는 거겠지는 마음으로 그냥 무승부 상황으로...
		}

		AMisc.SetTextDynamic("CupResult/L/fontGoal", strFirstGoalScore, colorTeamName1st);
		AMisc.SetTextDynamic("CupResult/R/fontGoal", strSecondGoalScore, colorTeamName2nd);
		
		AMisc.SetTextDynamic("CupResult/L/fontEXGoal", strFirstExGoalScore, colorExTeamName1st);
		AMisc.SetTextDynamic("CupResult/R/fontEXGoal", strSecondExGoalScore, colorExTeamName2nd);

		// KOR and any unlisted language keep the _en image. A sprite without an atlas loads the
		// image by path, otherwise it is picked by name from the atlas.
		string strLocalPath = "Images/Cup/disqualified/";
		string strGameText = "disqualified_en";
		
		switch( SharedData.GetCurrLanguage() ) {
		case Defines.LanguageType.KOR: break;
		case Defines.LanguageType.ENG: strGameText = "disqualified_en"; break;
		case Defines.LanguageType.INNI: strGameText = "disqualified_in"; break;
		case Defines.LanguageType.JAP: strGameText = "disqualified_jp"; break;
		case Defines.LanguageType.THAI: strGameText = "disqualified_ta"; break;
		}
		
		GameObject objDisqual = GameObject.Find("Bottom/disqual");
		exSprite kAtlas = objDisqual.GetComponent<exSprite>();
		
		if (kAtlas.useAtlas == false)
			AMisc.SetImage( objDisqual, strLocalPath + strGameText , false);
		else
			AMisc.SetAtlasImage(kAtlas, strGameText);

		// A negative iFinalRound shows the disqualified badge and names that round; otherwise the
		// badge is hidden and iRound is named.
		if( 0 > iFinalRound ) {
			AMisc.SetVisible("disqual", true);
			AMisc.SetTextDynamic(_fontRound1, SCup.GetRoundName(iFinalRound));
		}
		else {
			AMisc.SetVisible("disqual", false);
			AMisc.SetTextDynamic(_fontRound1, SCup.GetRoundName(iRound));
		}
		
		int iMoney = 0;
		int iDPoint = 0;
		
		// Same row rule as CupMatch, except in the final: row 0 only on WIN, row 1 for LOSE and
		// DRAW alike.
		if( 7 >= iRound ) {
			int iRankIdx = 0;
			switch (iRound) {
			case (int)Defines.E_CUPROUND.FINAL:
				if (Defines.E_MATCH_RESULT.WIN == eResult)
					iRankIdx = 0;
				else
					iRankIdx = 1;
				break;
			default:
				iRankIdx = iRound;
				break;
			}
			
			iMoney = _stCupInfo.aiRankFund[iRankIdx];
			iDPoint = _stCupInfo.aiRankDPoint[iRankIdx];
		}
		
		AMisc.SetTextDynamic(_fontFP, iMoney.ToString());
		AMisc.SetTextDynamic(_fontDP, iDPoint.ToString());
	}
}
