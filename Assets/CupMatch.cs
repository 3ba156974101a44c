/*
 * Fills the cup match screen before it opens: both sides' emblems and names, the round label, and
 * the fund, point and golden-ball rewards for the round, read from the cup info. The loading
 * indicator is hidden once the tween-in completes.
 */
using UnityEngine; 

public class CupMatch : GameScene
{
	Defines.STCupRoundInfo _stRound;
	Defines.STCupInfo _stCupInfo;

	public CupMatch()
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

		name = "CupMatch";

		AMisc.SetImageByWeb( GameObject.Find("CupMatch/L/emb"), string.Format("emb{0}", _stRound.aiEmblem[0]) , "emblem");
		AMisc.SetImageByWeb( GameObject.Find("CupMatch/R/emb"), string.Format("emb{0}", _stRound.aiEmblem[1]) , "emblem");
		AMisc.SetTextDynamic( "CupMatch/L/font", _stRound.astrTEAMNAME[0] );
		AMisc.SetTextDynamic( "CupMatch/R/font", _stRound.astrTEAMNAME[1] );
		
		AMisc.SetTextDynamic("CupMatch/Bottom/dfontReward", AMiscGame.GetGameText(561));
		// A negative iFinalRound names that round on the label; otherwise iRound is named.
		if (0 > iFinalRound)
			AMisc.SetTextDynamic("CupMatch/Bottom/fontR1", SCup.GetRoundName(iFinalRound));
		else
			AMisc.SetTextDynamic("CupMatch/Bottom/fontR1", SCup.GetRoundName(iRound));
		
		int iMoney = 0;
		int iDPoint = 0;
		int iGolden = 0;

		// Rewards stay 0 above round 7; FINAL reads reward row 0, and any other round uses its own
		// value as the row index.
		if( 7 >= iRound ) {
			int iRankIdx = 0;
			switch (iRound) {
			case (int)Defines.E_CUPROUND.FINAL:
				iRankIdx = 0;
				break;
			default:
				iRankIdx = iRound;
				break;
			}
			
			iMoney = _stCupInfo.aiRankFund[iRankIdx];
			iDPoint = _stCupInfo.aiRankDPoint[iRankIdx];
			iGolden = _stCupInfo.aiRankGoldenBall[iRankIdx];
		}

		AMisc.SetTextDynamic("CupMatch/Bottom/font2", iMoney.ToString());
		AMisc.SetTextDynamic("CupMatch/Bottom/font3", iDPoint.ToString());
		AMisc.SetTextDynamic("CupMatch/Bottom/font4", iGolden.ToString());
	}
}
