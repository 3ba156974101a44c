/*
 * Fills the second club-info panel with the team's home and away uniform images, the uniform item
 * name, the squad size against its maximum, and two buff slots labelled FP and DP. MoveIn only
 * forwards to SetUniform, which reads uniform data, items and buff state from SharedData. Each
 * buff slot gets an icon, a day count and a yellow ring that fills in proportion to the days left.
 * Both buff groups are hidden again at the end of SetUniform.
 */
using System;
using UnityEngine;

public class ClubInfoInfo2 : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start rather than Awake, so code that reads it before this component's first
	/// Start finds it unset.
	/// </summary>
	public static ClubInfoInfo2		_this;

	public T3BaseButton				_btnUniform;
	public T3DynamicFont			_dfontUniformName;
	public exSprite					_sprUniformHome;
	public exSprite					_sprUniformAway;
	public T3DynamicFont			_dfontUniformItemName;
	
	public T3BaseButton				_btnPlayer;
	public T3DynamicFont			_dfontPlayerTitle;
	public T3DynamicFont			_dfontPlayerName;
	public T3DynamicFont			_dfontPlayerCount;

	public GameObject				_goBuffFp;
	public exSprite					_sprBuffFP;
	public T3CircleMesh				_circleLeftDayFP;
	public T3DynamicFont			_dfontLeftDayFP;
	
	public GameObject				_goBuffDp;
	public exSprite					_sprBuffDP;
	public T3CircleMesh				_circleLeftDayDP;
	public T3DynamicFont			_dfontLeftDayDP;

	void Awake()
	{
		/*제목 임의 적용*/
		AMiscGame.SetGameText(_dfontPlayerTitle, 546);
	}

	void Start()
	{
		_this = this;
	}

	public void SetUniform(Defines.STTeamInfo stTeamInfo)
	{
		_btnUniform.SetCollide(true);

		AMisc.SetTextDynamic(_dfontUniformName, StringData.GetStringFromGameText(T3Lua.GetString("SCLUBINFO_INFO2", 1)));

		// The indexer needs iUniform to be a key in the dictionary; the null check covers only a
		// null value stored under that key.
		Defines.STUniformInfo stUniformInfo = SharedData.dicUniformInfo[stTeamInfo.iUniform];
		if(null != stUniformInfo)
		{
			AMisc.SetImageByWeb(_sprUniformHome.gameObject, string.Format("{0}{1}", "uni", stUniformInfo.iUniformHP), "uniform");
			AMisc.SetImageByWeb(_sprUniformAway.gameObject, string.Format("{0}{1}", "uni", stUniformInfo.iUniformAP), "uniform");
		}

		// Uses the same first-match item lookup as the emblem panel, keyed on the uniform id; a
		// miss blanks the name.
		Defines.STItems stItems = SharedData.listItems.Find(
			delegate(Defines.STItems element)
			{
				return (element._iItemParam1 == stTeamInfo.iUniform);
			});
		if(null != stItems)
		{
			AMisc.SetTextDynamic(_dfontUniformItemName, stItems._strItemName);
		}
		else
		{
			AMisc.SetTextDynamic(_dfontUniformItemName, string.Empty);
		}

		_btnPlayer.SetCollide(true);

		AMisc.SetTextDynamic(_dfontPlayerName, StringData.GetStringFromGameText(T3Lua.GetString("SCLUBINFO_INFO2", 2)));
		// Shown as current/maximum, e.g. "18/25", with the current count in white and the maximum
		// in grey.
		AMisc.SetTextDynamic(_dfontPlayerCount, string.Format("<c:ffffffff>{0}</c>/<c:888888ff>{1}</c>", stTeamInfo.listPlayer.Count, stTeamInfo.iMaxPlayerCount));

		// A zero buff id means no buff; otherwise the ring angle is 360 / max × days left, so 3 of
		// 7 days gives about 154.3 degrees.
		if(0 != SharedData.iBuffFP)
		{
			AMisc.SetImageByWeb(_sprBuffFP.gameObject, string.Format("item{0}c", SharedData.iBuffFP), "item");
			int iLeftDay 		= SharedData.iBuffFPLeftDay;
			int iLeftDayMax 	= SharedData.iBuffFPLeftDayMax;
			
			AMisc.SetTextDynamic(_dfontLeftDayFP, iLeftDay.ToString(), Color.yellow);
			float fAngle = (360f / (float)iLeftDayMax) * (float)iLeftDay;
			
			_circleLeftDayFP.Create(18, 22, 0);
			_circleLeftDayFP.SetColor(Color.yellow);
			_circleLeftDayFP.SetAngle(fAngle);
		}
		else
		{
			// With no buff the icon is cleared to the shared transparent texture, and the ring is
			// still built but with zero angle.
			AMisc.SetImage(_sprBuffFP, AMiscGame._texTrans);
			AMisc.SetTextDynamic(_dfontLeftDayFP, "0", Color.yellow);
			
			_circleLeftDayFP.Create(18, 22, 0);
			_circleLeftDayFP.SetColor(Color.yellow);
			_circleLeftDayFP.SetAngle(0);
		}
		// The FP group is filled but then hidden, whatever the buff state.
		_goBuffFp.SetActive(false);

		// Same steps as FP, using the DP id and day counts.
		if(0 != SharedData.iBuffDP)
		{
			AMisc.SetImageByWeb(_sprBuffDP.gameObject, string.Format("item{0}c", SharedData.iBuffDP), "item");
			int iLeftDay 		= SharedData.iBuffDPLeftDay;
			int iLeftDayMax 	= SharedData.iBuffDPLeftDayMax;
			
			AMisc.SetTextDynamic(_dfontLeftDayDP, iLeftDay.ToString(), Color.yellow);
			float fAngle = (360f / (float)iLeftDayMax) * (float)iLeftDay;
			
			_circleLeftDayDP.Create(18, 22, 0);
			_circleLeftDayDP.SetColor(Color.yellow);
			_circleLeftDayDP.SetAngle(fAngle);
		}
		else
		{
			AMisc.SetImage(_sprBuffDP, AMiscGame._texTrans);
			AMisc.SetTextDynamic(_dfontLeftDayDP, "0", Color.yellow);
			
			_circleLeftDayDP.Create(18, 22, 0);
			_circleLeftDayDP.SetColor(Color.yellow);
			_circleLeftDayDP.SetAngle(0);
		}
		_goBuffDp.SetActive(false);
	}

	public void MoveIn(Defines.STTeamInfo stTeamInfo)
	{
		SetUniform(stTeamInfo);
	}
}
