using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The probability tables are read from Lua once, into shared static data, by the first instance.
/// </summary>
public class CardMenuFusionRate
{

	public CardMenuFusionRate()
	{
		if (SharedData.dicFusionRatePoten == null)
		{
			SharedData.dicFusionRatePoten = new Dictionary<int, int>();

			int iCount = T3Lua.GetInt("CardProbability_count");
			for (var iCnt = 1; iCnt <= iCount; iCnt++)
			{
				int iKey = T3Lua.GetInt("CardProbability", iCnt, 1);
				int iValue = T3Lua.GetInt("CardProbability", iCnt, 2);
				// Add throws on a repeated potential key in CardProbability.
				SharedData.dicFusionRatePoten.Add(iKey, iValue);
			}
		}


		if (SharedData.listFusionRateCard == null)
		{
			SharedData.listFusionRateCard = new List<Defines.STFusionRateCard>();
			
			int iCount = T3Lua.GetInt("CardEnchant_count");
			for (var iCnt = 1; iCnt <= iCount; iCnt++)
			{
				// Column 2 is the current level and column 1 is the target level.
				int iCurrentEnchant = T3Lua.GetInt("CardEnchant", iCnt, 2);
				int iTargetEnchant = T3Lua.GetInt("CardEnchant", iCnt, 1);
				int iPotenRate = T3Lua.GetInt("CardEnchant", iCnt, 3);
				int iEnchantRate = T3Lua.GetInt("CardEnchant", iCnt, 4);
				SharedData.listFusionRateCard.Add(new Defines.STFusionRateCard(iPotenRate, iTargetEnchant, iCurrentEnchant, iEnchantRate));
			}
		}
	}
	

	/// <summary>
	/// 강화 성공 확률 구하는 함수
	/// </summary>
	/// <param name="iDstPoten">Dst poten.            카드에 있는 포텐셜에 대한  강화확률  ( 선택한 카드의 포텐셜 )</param>
	/// <param name="iTargetEnchant">Target enchant.  강화확률이 표시되는 타겟 강화단계 ( 타겟카드의 타겟 강화  )</param>
	/// <param name="iCurrentEnchant">Current enchant.타겟카드의 현재 강화단계 ( 타겟카드의 현재 강화 )</param>
	public int GetFusionRate (int iDstPoten, int iTargetEnchant, int iCurrentEnchant)
	{
// ------------- 일반 강화 확률 계산 --------------

		int iReturnFusionRate = 0;
		Defines.STFusionRateCard stFusionRateCard = SharedData.listFusionRateCard.Find(element => element._iTargetEnchant == iTargetEnchant && element._iCurrentEnchant == iCurrentEnchant);

		// Throws when iDstPoten is missing or no row matches both levels. Table values appear to
		// be in hundredths of a percent.
		iReturnFusionRate = SharedData.dicFusionRatePoten[iDstPoten] + stFusionRateCard._iPotenRate + stFusionRateCard._iEnchantRate;
		// 이벤트 기간동안에 포텐셜 확률 증가
		if(SharedData.lTimeFusionRatePotenPlusStart <= SharedData.iServerTimeSec &&
		   SharedData.lTimeFusionRatePotenPlusEnd >= SharedData.iServerTimeSec)
		{
			// During the event window (inclusive at both ends), the bonus is looked up by target
			// level, not by potential. The log labels that level as iDstPoten.
			if(SharedData.dicFusionRatePotenPlus.ContainsKey(iTargetEnchant))
			{
				iReturnFusionRate += SharedData.dicFusionRatePotenPlus[iTargetEnchant];
			}
			else
			{
				Debug2.Log(string.Format(">>>> CardMenuFusionRate.GetFusionRate >> iDstPoten : {0}", iTargetEnchant));
			}
		}


		// Integer division truncates, for example 4550 becomes 45.
		return iReturnFusionRate / 100;

	}
}
