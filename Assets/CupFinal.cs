/*
 * Fills the cup final screen from three PreStart parameters: the round info, a result state and a
 * game type. Emblems and team names for both sides are set first. When the state is RESULT or
 * RESULT_EXTRA, the regular and extra-time scores are shown, and the higher side of each is tinted
 * yellow. A single winner slot then shows one side's emblem and name, and the title joins the
 * league name with the localized winner text.
 */
using UnityEngine;

public class CupFinal : GameScene
{
	public CupFinal()
	{
	}

	public override void Awake()
	{
		base.Awake();
		
		// Registers SRound._this as the login network's scene, not this CupFinal instance.
		BaseScene._loginNet.SetScene(SRound._this);
	}
	
	protected override void PreStart(object[] aoParam)
	{
		Defines.STCupRoundInfo cupRoundInfo = (Defines.STCupRoundInfo)aoParam[0];
		// aoParam[1] must be a boxed byte; it is unboxed as byte first and only then converted to
		// the enum.
		Defines.E_RESULT eResult = (Defines.E_RESULT)(byte)aoParam[1];
		int iGameType = (int)aoParam[2];

		name = "CupFinal";

		Color fontBaseColor = Color.white;
		// Highlight for the higher score: RGB 255, 246, 0 scaled to the 0–1 range, fully opaque.
		Color fontWinColor = new Color( (float)255/(float)255, (float)246/(float)255, (float)0/(float)255, (float)255/(float)255);

		AMisc.SetImageByWeb(GameObject.Find("CupFinal/L/emb"), "emb" + cupRoundInfo.aiEmblem[0], "emblem");
		AMisc.SetImageByWeb(GameObject.Find("CupFinal/R/emb"), "emb" + cupRoundInfo.aiEmblem[1], "emblem");
		AMisc.SetTextDynamic(GameObject.Find("CupFinal/L/font"), cupRoundInfo.astrTEAMNAME[0]);
		AMisc.SetTextDynamic(GameObject.Find("CupFinal/R/font"), cupRoundInfo.astrTEAMNAME[1]);

		bool bResult = false;
		bool bExResult = false;
		// Only RESULT sets bResult, and RESULT_EXTRA sets both flags; every other state leaves the
		// score labels untouched.
		switch (eResult)
		{
		case Defines.E_RESULT.NONE:
			break;
		case Defines.E_RESULT.PLAY:
			break;
		case Defines.E_RESULT.READY:
			break;
		case Defines.E_RESULT.RESULT:
			bResult = true;
			break;
		case Defines.E_RESULT.RESULT_EXTRA:
			bResult = true;
			bExResult = true;
			break;
		case Defines.E_RESULT.UNEARNEDWIN:
			break;
		}

		T3BaseButton left = GameObject.Find("CupFinal/L").GetComponent<T3BaseButton>();
		left._obj = cupRoundInfo;
		T3BaseButton right = GameObject.Find("CupFinal/R").GetComponent<T3BaseButton>();
		right._obj = cupRoundInfo;

		// bWin is true only when side 0 led; a regular-time draw keeps both colours white and bWin
		// false.
		bool bWin = false;
		if (bResult)
		{
			Color leftColor = fontBaseColor;
			Color rightColor = fontBaseColor;
			if (cupRoundInfo.aiGOAL[0] > cupRoundInfo.aiGOAL[1])
			{
				leftColor = fontWinColor;
				bWin = true;
			}
			else if (cupRoundInfo.aiGOAL[0] < cupRoundInfo.aiGOAL[1])
			{
				rightColor = fontWinColor;
			}
			AMisc.SetTextDynamic("CupFinal/L/fontScore", cupRoundInfo.aiGOAL[0].ToString(), leftColor);
			AMisc.SetTextDynamic("CupFinal/R/fontScore", cupRoundInfo.aiGOAL[1].ToString(), rightColor);
		}
		// A side-0 lead in extra time also sets bWin; nothing in the method ever sets bWin back to
		// false.
		if (bExResult)
		{
			Color leftColor = fontBaseColor;
			Color rightColor = fontBaseColor;
			if (cupRoundInfo.aiEXTRAGOAL[0] > cupRoundInfo.aiEXTRAGOAL[1])
			{
				leftColor = fontWinColor;
				bWin = true;
			}
			else if (cupRoundInfo.aiEXTRAGOAL[0] < cupRoundInfo.aiEXTRAGOAL[1])
			{
				rightColor = fontWinColor;
			}
			AMisc.SetTextDynamic("CupFinal/L/fontExScore", cupRoundInfo.aiEXTRAGOAL[0].ToString(), leftColor);
			AMisc.SetTextDynamic("CupFinal/R/fontExScore", cupRoundInfo.aiEXTRAGOAL[1].ToString(), rightColor);
		}

		// Picks the side for the winner slot: 0 when there is no result or side 0 led, else 1, so
		// 1–1 with 0–0 extra shows side 1.
		int iIdx = 0;
		if (bResult)
		{
			if (bWin)
				iIdx = 0;
			else
				iIdx = 1;
		}
		AMisc.SetImageByWeb(GameObject.Find("CupFinal/Team/emb"), "emb" + cupRoundInfo.aiEmblem[iIdx], "emblem");
		AMisc.SetTextDynamic("CupFinal/Team/font", cupRoundInfo.astrTEAMNAME[iIdx].ToString());

		string strString = string.Format( "{0} {1}", AMiscGame.GetLeagueName((Defines.E_GAMESTYPE)iGameType), StringData.GetStringFromGameText( T3Lua.GetString("WINNER") ));

		AMisc.SetTextDynamic("CupFinal/font", strString);
	}
}
