/*
 * Turns match events into one line of commentary and shows it in a team-colored text field next to
 * that team's uniform image. Each public SetExplain entry point derives a variant index from its
 * own arguments by plain arithmetic, so the same inputs always give the same line. It then looks
 * the text up in the T_MATCH string table by an id in the 23000 range. SetExplainKickIntention
 * records the last kicker, team and intention, and SetExplainPlayModeChange reads that record to
 * name the player and then clears it. All four entry points share _strLatestAnnMsg to hold back an
 * immediate repeat of the same line.
 */
using UnityEngine;
using System;
using System.Text;

/// 중계 멘트
public class BroadCast : MonoBehaviour
{
	/// <summary>
	/// Receives every line of commentary; DrawBroadCast writes the text here in the color
	/// FindTextColor returns.
	/// </summary>
	public T3DynamicFont _font;
	/// <summary>
	/// Shows the uniform texture of the team being described, or the transparent texture when the
	/// line is empty.
	/// </summary>
	public exSprite _sprUniform;

	/// <summary>
	/// Last text computed by any entry point, stored even when empty; a following line longer than
	/// two characters that equals it is not redrawn.
	/// </summary>
	private string _strLatestAnnMsg;

	/// <summary>
	/// Length of the current dribble run by one player: each repeated DRIBBLE adds one, and every
	/// second repeated WEAKDRIBBLE adds one. It selects which group of dribble lines
	/// SetExplainKickIntention uses.
	/// </summary>
	private int _iDribbleRepeat;
	private int _iWeakDribbleRepeat;
	/// <summary>
	/// Player, team and kick intention of the most recent SetExplainKickIntention call; -1 and NONE
	/// mean no kick has been recorded since the last play-mode change.
	/// </summary>
	private int _lastIntention_playerid = -1;
	private int _lastIntention_teamid = -1;
	private Defines.EGSIM_VSM_KICK_INTENTION _lastIntention_kick = Defines.EGSIM_VSM_KICK_INTENTION.NONE;

	string BroadCastString(int iIdx)
	{
		// Ids are offset by 23000, so id 23014 reads entry 14 of T_MATCH before the text is passed
		// through GetStringFromBroadcastMsg.
		return StringData.GetStringFromBroadcastMsg(T3Lua.GetString("T_MATCH", iIdx - 23000));
	}
	string BroadCastString(int iIdx, string str1)
	{
		// The table text is used as a format string, with str1 filling {0} and, in the
		// two-argument overload, str2 filling {1}.
		return string.Format(BroadCastString(iIdx), str1);
	}
	string BroadCastString(int iIdx, string str1, string str2)
	{
		return string.Format(BroadCastString(iIdx), str1, str2);
	}

	// ----------------------------------------- func. ----------------------------------------

	void DrawBroadCast(int iTeamNum, string strText)
	{
		// Only teams 0 and 1 are drawn; SetExplainPlayModeChange passes _lastIntention_teamid,
		// which is -1 when no kick is recorded, and then nothing is shown.
		if (iTeamNum != 0 && iTeamNum != 1) return;

		Color color = FindTextColor(iTeamNum);

		AMisc.SetTextDynamic(_font, strText, color);
		// An empty line hides the uniform with the transparent texture; otherwise team 0 gets
		// _tex2DUniformH and team 1 gets _tex2DUniformA.
		if (0 == strText.Length)
			AMisc.SetImage(_sprUniform, AMiscGame._texTrans, false);
		else if (iTeamNum == 0)
			AMisc.SetImage(_sprUniform, MPGame._this._tex2DUniformH, false);
		else
			AMisc.SetImage(_sprUniform, MPGame._this._tex2DUniformA, false);
	}

	//! TackleFoul, CollisionFoul, OffsideCall 
	public void SetExplainFoul(int iTeamNum, int playerNum, int oppPlayerNum, int foulKind)
	{
		string text = string.Empty;

		// Variant index 0-5 from the sum of the inputs; for example team 1, player 4, opponent 7
		// and foul kind 2 give 14 % 6 = 2.
		int random = (iTeamNum + playerNum + oppPlayerNum + foulKind) % 6;
		string offenderName = MPGame._this.FindPlayer(iTeamNum, playerNum).stPlayer.GetPlayerName();
		// The victim is looked up with oppPlayerNum on the other team.
		string victimName = MPGame._this.FindPlayer(MPGame.OppTeam(iTeamNum), oppPlayerNum).stPlayer.GetPlayerName();

		switch( (Defines.eFOULKIND_TYPE)foulKind )
		{
		case Defines.eFOULKIND_TYPE.COLLISION:	// Collision 
			switch ( random )
			{
			case 0:
				text = BroadCastString(23002, offenderName);
				break;

			case 1:
				text = BroadCastString(23003, offenderName, victimName);
				break;

			case 2:
				text = BroadCastString(23004, offenderName);
				break;
			
			case 3:
				text = BroadCastString(23005, victimName);
				break;

			case 4:
			case 5:
				text = BroadCastString(23006, offenderName);
				break;
			}
				
			break;
		
		case Defines.eFOULKIND_TYPE.TACKLE:		// Tackle
			switch ( random )
			{
			case 0:
			case 1:
			case 2:
			case 3:
				// Variants 0-3 map directly to ids 23007-23010.
				text = BroadCastString(23007 + random, offenderName);
				break;

			case 4:
				text = BroadCastString(23011, offenderName, victimName);
				break;

			case 5:
				text = BroadCastString(23012, offenderName);
				break;
			}
			break;
		
		case Defines.eFOULKIND_TYPE.OFFSIDE: // Offside
			// Offside has a single line whatever the variant.
			text = BroadCastString(23013, offenderName);
			break;
		}

		// Skips an empty line and a repeat of the previous line longer than two characters; the
		// text is still stored below, so an empty result clears the repeat check.
		if (text.Length == 0 || (text.Length > 2 && _strLatestAnnMsg == text))
		{
		}
		else
		{
			DrawBroadCast(iTeamNum, text);
		}
		
		_strLatestAnnMsg = text;
	}

	//! Corner Kick, Free Kick, Throw in, Goal Kick, Half Time, Keeper Catch, Goal
	public void SetExplainPlayModeChange(float fTime, Defines.EFmtPlayMode ePlayMode )
	{
		string text = string.Empty;

		// fTime is scaled to milliseconds before truncation, so fractions of a second change the
		// variant. For example, 7.9 gives 7900 % 6 = 4.
		int random = ((int)(fTime*1000)) % 6;
		int playmode = (int)ePlayMode;

		string playerName = string.Empty;
		// With no recorded kick the player name stays empty, and lines that take a name get an
		// empty string in its place.
		if(_lastIntention_teamid >= 0)
			playerName = MPGame._this.FindPlayer(_lastIntention_teamid, _lastIntention_playerid).stPlayer.GetPlayerName();

		switch ( (Defines.EFmtPlayMode)playmode )
		{
		case Defines.EFmtPlayMode.Corners:			// corner kick
			text = BroadCastString(23014);
			break;

		case Defines.EFmtPlayMode.HalfTime:	// half time
			text = BroadCastString(23015);
			break;
		
		case Defines.EFmtPlayMode.GK_Catch:	// 
			string oppPlayerName = MPGame._this.FindPlayer(MPGame.OppTeam(_lastIntention_teamid), 0).stPlayer.GetPlayerName();
			// Keeper-catch and goal lines are produced only when the last recorded kick was a
			// shot; after any other kick the text stays empty and nothing is drawn.
			if ( (Defines.EGSIM_VSM_KICK_INTENTION)_lastIntention_kick == Defines.EGSIM_VSM_KICK_INTENTION.SHOOT )
			{
				switch( random )
				{
				case 0:
					text = BroadCastString(23016, playerName);
					break;

				case 1:
					text = BroadCastString(23017, oppPlayerName);
					break;

				case 2:
					text = BroadCastString(23018, oppPlayerName);
					break;

				case 3:
					text = BroadCastString(23019, playerName, oppPlayerName);
					break;

				case 4:
					text = BroadCastString(23020, oppPlayerName);
					break;
				default:
					text = BroadCastString(23021, oppPlayerName);
					break;
				}
			}
			break;

		case Defines.EFmtPlayMode.Goal:		// Goal;
			if ( (Defines.EGSIM_VSM_KICK_INTENTION)_lastIntention_kick == Defines.EGSIM_VSM_KICK_INTENTION.SHOOT )
			{				
				switch( random )
				{
				case 0:
					text = BroadCastString(23022, playerName);
					break;

				case 1:
					text = BroadCastString(23023, playerName);
					break;

				case 2:
					text = BroadCastString(23024);
					break;

				case 3:
					text = BroadCastString(23025, playerName);
					break;

				case 4:
					text = BroadCastString(23026);
					break;
				default:
					text = BroadCastString(23027, playerName);
					break;
				}
			}
			break;

		case Defines.EFmtPlayMode.ThrowIn:	// throw in
			// A throw-in right after a pass gets no line; otherwise variants 0 and 1 use ids 23031
			// and 23032 and the rest use 23033.
			if ( (Defines.EGSIM_VSM_KICK_INTENTION)_lastIntention_kick == Defines.EGSIM_VSM_KICK_INTENTION.PASS )
				break;

			switch( random )
			{
			case 0:
			case 1:
				text = BroadCastString(23031 + random);
				break;
			default:
				text = BroadCastString(23033);
				break;
			}
			break;

		case Defines.EFmtPlayMode.GoalKick:
			// Goal-kick wording differs between a kick after a shot and after anything else; only
			// the after-shot lines for variants 2 and above use the player name.
			if ( (Defines.EGSIM_VSM_KICK_INTENTION)_lastIntention_kick == Defines.EGSIM_VSM_KICK_INTENTION.SHOOT )
			{
				switch(random)
				{
				case 0:
				case 1:
					text = BroadCastString(23034 + random);
					break;
				case 2:
				case 3:
					text = BroadCastString(23036 + random, playerName);
					break;
				default:
					text = BroadCastString(23038, playerName);
					break;
				}
			}
			else
			{
				switch(random)
				{
				case 0:
				case 1:
					text = BroadCastString(23039 + random);
					break;
				default:
					text = BroadCastString(23041);
					break;
				}
			}

			break;	
		}

		if (text.Length == 0 || (text.Length > 2 && _strLatestAnnMsg == text))
		{
		}
		else
		{
			// Drawn for the team of the last recorded kick, not for the team that restarts play.
			DrawBroadCast(_lastIntention_teamid, text);
		}

		_strLatestAnnMsg = text;

		// The kick record is cleared after every play-mode change, so the next kick counts as a
		// team change in SetExplainKickIntention and any dribble run starts again.
		_lastIntention_playerid = -1;
		_lastIntention_teamid = -1;
		_lastIntention_kick = Defines.EGSIM_VSM_KICK_INTENTION.NONE;
				
		return;
	}
	
	//! kicker 선정 시
	public void SetExplainKicker(int iTeamNum, int playerNum, int distToGoal, Defines.EFmtPlayMode pm)
	{
		string text = string.Empty;
		string playerName = MPGame._this.FindPlayer(iTeamNum, playerNum).stPlayer.GetPlayerName();

		// Variant 0-4; Abs turns a negative remainder positive, for example -7 % 5 = -2 becomes 2.
		int random = (iTeamNum + playerNum + (int)pm + distToGoal) % 5;
		random = Mathf.Abs(random);

		switch(pm)
		{
		case Defines.EFmtPlayMode.Corners:
			switch(random)
			{
			// 코너킥 
			case 0:
				text = BroadCastString(23042);			
				break;
			case 1:
				// Variant 1 yields an empty line, so nothing is drawn, and variant 2 falls through
				// to the default.
				text = string.Empty;
				break;
			case 3:
				text = BroadCastString(23044, playerName);
				break;
			case 4:
				text = BroadCastString(23045, playerName);
				break;
			default:
				text = BroadCastString(23046, playerName);
				break;
			}
			break;

		case Defines.EFmtPlayMode.IndirectFreeKick:
			switch(random)
			{
			case 0:
				text = BroadCastString(23047, playerName);
				break;
			case 1:
			case 2:
				text = BroadCastString(23048, playerName);
				break;
			default:
				text = BroadCastString(23049, playerName);
				break;
			}
			break;

		case Defines.EFmtPlayMode.PenaltyKick:
			switch(random)
			{
			case 0:
			case 1:
			case 2:
			case 3:
				text = BroadCastString(23050 + random, playerName);
				break;
			default:
				text = BroadCastString(23054, playerName);
				break;
			}
			break;
		
		case Defines.EFmtPlayMode.FreeKick:
			// For free kicks distToGoal is recomputed from positions, overwriting the argument
			// after it has already fed the variant. The goal point is (±STADIUM_FIELD_MAX_X, 0,
			// 0), with the sign from GetReverseFactor, and the kicker point is object 0's X and Z
			// with Y set to zero.
			Vector3 goalPos = new Vector3 ( MPGame.STADIUM_FIELD_MAX_X * GetReverseFactor(iTeamNum), 0, 0 );
			Vector3 kickerPos = new Vector3 ( FcmCallback.GetObjectX(0), 0, FcmCallback.GetObjectZ(SharedData.iReserve, 0));
			// Truncated to whole units: more than 30 picks the far lines, less than 20 the near
			// ones, and 20 to 30 inclusive the medium ones, so 25.7 becomes 25 and is medium.
			distToGoal = (int)Vector3.Distance(goalPos, kickerPos);

			// farest
			if ( distToGoal > 30 )
			{
				switch(random)
				{
				case 0:
					text = BroadCastString(23055, playerName, distToGoal.ToString());
					break;
				case 1:
					text = BroadCastString(23056, playerName);
					break;
				case 2:
					// This variant puts the distance first, so the table text's {0} is the
					// distance and {1} the name.
					text = BroadCastString(23057, distToGoal.ToString(), playerName);
					break;
				case 3:
					text = BroadCastString(23058, playerName);
					break;
				default:
					text = BroadCastString(23059, playerName);
					break;
				}
			}
			// closest
			else if ( distToGoal < 20 )
			{
				switch(random)
				{
				case 0:
				case 1:
				case 2:
					text = BroadCastString (23060 + random, playerName);
					break;
				case 3:
					text = BroadCastString(23063, playerName, distToGoal.ToString());
					break;
				default:
					text = BroadCastString(23064, playerName, distToGoal.ToString());
					break;
				}
			}
			// medium
			else
			{
				switch(random)
				{
				case 0:
				case 1:
				case 2:
					text = BroadCastString(23065 + random, playerName);
					break;
				case 3:
					text = BroadCastString(23068, playerName, distToGoal.ToString());
					break;
				default:
					text = BroadCastString(23069, playerName, distToGoal.ToString());
					break;
				}
			}
			break;
		}

		// An empty line or a repeat of the last one is skipped, and _strLatestAnnMsg is always
		// stored.
		if (text.Length != 0 && !(text.Length > 2 && _strLatestAnnMsg == text))
			DrawBroadCast(iTeamNum, text);
		_strLatestAnnMsg = text;
	}

	int GetReverseFactor(int iTeam)
	{
		int factor = 1;
		// Both sides are cut to their low byte before comparing; the team equal to eHomeAway gets
		// -1, placing its goal point at -STADIUM_FIELD_MAX_X, and any other team gets 1.
		if ((byte)iTeam == (byte)SMatch._stMatchInfo.eHomeAway)
			factor = -1;

		return factor;
	}

	//! kicker가 Kick Intention을 결정하여 공을 찰 때
	public void SetExplainKickIntention(
		int iTeamNum, 
		int PlayerNum, 
		int ActionIndex, 
		int KickIntention, 
		int PassTarget, 
		float angleXZ, 
		float angleXZ_rel, 
		float angleY, 
		float kickPower)
	{
		string text = string.Empty;

		bool bChangeTeamID = false;
		string targetPlayerName = string.Empty;
		string playerName = MPGame._this.FindPlayer(iTeamNum, PlayerNum).stPlayer.GetPlayerName();

		// Variant 0-6 from the inputs, with power and horizontal angle scaled by 100 and
		// truncated. For example team 0, player 3, action 2, intention 1, target 4, power 0.5 and
		// angle 12.3 sum to 1290, and 1290 % 7 = 2. A negative angle can make the remainder
		// negative, which the Abs below undoes.
		int random = (iTeamNum + PlayerNum + ActionIndex + KickIntention + PassTarget + (int)(kickPower*100) + (int)(angleXZ*100)) % 7;
		
		Vector3 goalPos = new Vector3 ( MPGame.STADIUM_FIELD_MAX_X * GetReverseFactor(iTeamNum), 0, 0 );
		Vector3 kickerPos = new Vector3 ( FcmCallback.GetObjectX(0), 0, FcmCallback.GetObjectZ(SharedData.iReserve, 0));
		// Straight-line distance from the kicker point to the goal point; only the shot lines use
		// it.
		float distToGoal = Vector3.Distance(goalPos, kickerPos);

		float distToPassTarget = 0.0f;
		float angleToPassTarget = 0.0f;

		random = Mathf.Abs(random);

		// A negative PassTarget means no receiver: the pass distance and angle stay 0 and the
		// target name stays empty.
		if ( PassTarget >= 0 )
		{
			Vector3 targetPos = FcmCallback.GetVector(SharedData.iReserve, iTeamNum, PassTarget);
			Vector3 passerPos = FcmCallback.GetVector(SharedData.iReserve, iTeamNum, PlayerNum);

			targetPlayerName = MPGame._this.FindPlayer(iTeamNum, PassTarget).stPlayer.GetPlayerName();

			distToPassTarget = Vector3.Distance( passerPos, targetPos );
			// UT_GetAngle receives the passer, a point at the goal X on the passer's Z, and the
			// receiver; the through-pass lines compare its result with ±20, ±60 and 120.
			angleToPassTarget = MPGame.UT_GetAngle(passerPos.x, passerPos.z, MPGame.STADIUM_FIELD_MAX_X * GetReverseFactor(iTeamNum), passerPos.z, targetPos.x, targetPos.z);
		}

		//! sequential kick
		if( (_lastIntention_playerid == PlayerNum) &&
			(_lastIntention_teamid == iTeamNum) && 
			(_lastIntention_kick == (Defines.EGSIM_VSM_KICK_INTENTION)KickIntention) )
		{
			// Reached only when the same player of the same team repeats the same intention; this
			// check must read the record before it is overwritten at the end. For three weak
			// dribbles in a row, the first resets both counters, the second sets the weak count to
			// 1, and the third raises _iDribbleRepeat to 1 and resets the weak count.
			if (KickIntention == (int)Defines.EGSIM_VSM_KICK_INTENTION.DRIBBLE ||
				KickIntention == (int)Defines.EGSIM_VSM_KICK_INTENTION.WEAKDRIBBLE)
			{
				switch ( (Defines.EGSIM_VSM_KICK_INTENTION)KickIntention )
				{
				case Defines.EGSIM_VSM_KICK_INTENTION.DRIBBLE:
					_iDribbleRepeat ++;
					break;
				case Defines.EGSIM_VSM_KICK_INTENTION.WEAKDRIBBLE:
					_iWeakDribbleRepeat ++;
					if ( _iWeakDribbleRepeat == 2 ) {
						_iDribbleRepeat ++;
						_iWeakDribbleRepeat = 0;
					}
					break;
				default:
					break;
				}
			} else {
				// A repeated intention other than a dribble, or any change of player, team or
				// intention, restarts both counts.
				_iDribbleRepeat = 0;
				_iWeakDribbleRepeat = 0;
			}
		}
		else
		{
			_iDribbleRepeat = 0;
			_iWeakDribbleRepeat = 0;
		}

		//! 각 팀별 첫번째 패스 멘트
		if ( _lastIntention_teamid != iTeamNum ) { bChangeTeamID = true; }

		// bChangeTeamID is true when the previous kick came from the other team or no kick is
		// recorded; several shot, pass, dribble and clear variants below switch wording on it.
		switch((Defines.EGSIM_VSM_KICK_INTENTION)KickIntention)
		{
		//! SHOOT
		case Defines.EGSIM_VSM_KICK_INTENTION.SHOOT:
			switch( random )
			{
			case 0:
				text = BroadCastString(23070, playerName);
				break;
			case 1:
				if ( angleY < 5.0f ) {
					text = BroadCastString(23071, playerName);
				} else {
					text = BroadCastString(23072, playerName);
				}
				break;
			case 2:
				if ( kickPower > 0.8f ){
					text = BroadCastString(23073, playerName);
				} else {
					text = BroadCastString(23074, playerName);
				}
				break;
			case 3:
				if ( Mathf.Abs(angleXZ_rel) > 45.0f ) {
					text = BroadCastString(23075, playerName);
				} else if ( Mathf.Abs(angleXZ_rel) < 10.0f ) {
					text = BroadCastString(23076, playerName);
				} else {
					text = BroadCastString(23077, playerName);
				}
				break;
			case 4:
				if ( kickPower > 0.95f ) {
					text = BroadCastString(23078, playerName);
				} else {
					text = BroadCastString(23079, playerName);
				}
				break;
			case 5:
				if ( distToGoal > 30.0f ) {
					text = BroadCastString(23080, playerName);
				} else if ( distToGoal < 18.0f ) {
					text = BroadCastString(23081, playerName);
				} else {
					text = BroadCastString(23082, playerName);
				}
				break;
			default:
				if ( distToGoal > 30.0f ) {
					text = BroadCastString(23083, playerName);
				} else if ( distToGoal < 11.0f ) {
					// For the last variant, a shot from under 11 units is announced as the name
					// followed by exclamation marks instead of a table line.
					text = playerName + "!!!";
				} else {
					text = BroadCastString(23084, playerName);
				}
				break;
			}
			break;

		//! Low Through(Direct) PASS
		case Defines.EGSIM_VSM_KICK_INTENTION.DRIBBLE:
		case Defines.EGSIM_VSM_KICK_INTENTION.WEAKDRIBBLE:
			// The dribble group depends on the run count: 0 uses variants 0-5, 1 uses 0-2 (ids
			// 23101-23103), 2 uses 0, 2 and 3, and above 2 uses 0 and 1; other variants leave the
			// line empty.
			if ( _iDribbleRepeat == 0 )
			{
				switch( random )
				{
				case 0:
					text = BroadCastString(23085, playerName);
					break;
				case 1:
					// If the team did not change and the last kick was not a pass, variant 1
					// produces no line.
					if ( bChangeTeamID ) {
						text = BroadCastString(23086, playerName);
					} else if ( (Defines.EGSIM_VSM_KICK_INTENTION)_lastIntention_kick == Defines.EGSIM_VSM_KICK_INTENTION.PASS) {
						text = BroadCastString(23087, playerName);
					}
					break;
				case 2:
					// A ball height above 0.7 selects its own line ahead of the team-change check.
					if ( FcmCallback.GetBall(SharedData.iReserve).y > 0.7f ) {
						text = BroadCastString(23089, playerName);
					} else if ( bChangeTeamID ) {
						text = BroadCastString(23090, playerName);
					} else {
						text = BroadCastString(23091, playerName);
					}
					break;
				case 3:
					if ( FcmCallback.GetBall(SharedData.iReserve).y > 0.7f ) {
						text = BroadCastString(23092, playerName);
					} else if ( bChangeTeamID ) {
						text = BroadCastString(23093, playerName);
					} else {
						text = BroadCastString(23094, playerName);
					}
					break;
				case 4:
					if ( FcmCallback.GetBall(SharedData.iReserve).y > 0.7f ) {
						text = BroadCastString(23095, playerName);
					} else if ( kickPower > 0.3f ) {
						if ( bChangeTeamID ) {
							text = BroadCastString(23096, playerName);
						}
						text = BroadCastString(23097, playerName);
					} else {
						text = BroadCastString(23098, playerName);
					}
					break;
				case 5:
					if ( kickPower < 0.2f ) {
						text = BroadCastString(23099, playerName);
					} else {
						text = BroadCastString(23100, playerName);
					}
					break;
				default:
					break;
				}
			}
			//! Dribble Repeat == 1
			else if ( _iDribbleRepeat == 1 )
			{
				switch( random )
				{
				case 0:
				case 1:
				case 2:
					text = BroadCastString(23101 + random, playerName);
					break;
				default:
 					break;
				}
			}
			//! Dribble Repeat == 2
			else if ( _iDribbleRepeat == 2 )
			{
				switch( random )
				{
				case 0:
					text = BroadCastString(23104, playerName);
					break;
				case 1:
					break;
				case 2:
					if ( Mathf.Abs(angleXZ_rel) < 30.0f ) {
						text = BroadCastString(23105, playerName);
					}else {
						text = BroadCastString(23106, playerName);
					}
					break;
				case 3:
					if ( kickPower > 0.3f ) {
						text = BroadCastString(23107, playerName);
					}
					break;
				default:
					break;
				}
			}
			else //! Dribble Repeat is > 2
			{
				switch(random)
				{
				case 0:
					text = BroadCastString(23108, playerName);
					break;
				case 1:
					text = BroadCastString(23109, playerName);
					break;
				default:
					break;
				}
			}
			break;

		//! THROUGH PASS
		case Defines.EGSIM_VSM_KICK_INTENTION.THROUGH_PASS:
			switch( random )
			{
			case 0:
				text = BroadCastString(23138, playerName, targetPlayerName);
				break;

			case 1:
				// Distance buckets are over 35, under 15, and otherwise middle; with no receiver
				// the distance is 0 and falls in the short bucket.
				if ( distToPassTarget > 35.0f ) {
					text = BroadCastString(23139, playerName, targetPlayerName);
				} else if ( distToPassTarget < 15.0f ) {
					text = BroadCastString(23140, playerName, targetPlayerName);
				} else {
					text = BroadCastString(23141, playerName, targetPlayerName);
				}
				break;
			case 2:
				if ( distToPassTarget > 25.0f ) {
					if ( Mathf.Abs(angleToPassTarget) > 120.0f ) {
						text = BroadCastString(23142, playerName);
					}

					if ( angleToPassTarget > 60.0f ) {
						text = BroadCastString(23143, playerName);
					} else if ( angleToPassTarget < -60.0f ) {
						text = BroadCastString(23144, playerName);
					} else if ( Mathf.Abs(angleToPassTarget) < 20.0f ) {
						text = BroadCastString(23145, playerName);
					} else {
						text = BroadCastString(23146, playerName);
					}
				} else {
					text = BroadCastString(23147, targetPlayerName);
				}
				break;
			case 3:
				if ( bChangeTeamID ) {
					text = BroadCastString(23148, playerName, targetPlayerName);
				} else {
					break;
				}
				break;
			case 4:
				// An elevation from 5 to 30 inclusive matches neither branch and leaves no line.
				if ( angleY < 5.0f ) {
					text = BroadCastString(23149, playerName, targetPlayerName);
				} else if ( angleY > 30.0f ) {
					if ( kickPower > 0.5f ) {
						text = BroadCastString(23150, playerName, targetPlayerName);
					} else {
						text = BroadCastString(23151, playerName, targetPlayerName);
					}
				}
				break;

			case 5:
				// Short passes under 20 and long passes over 35 are worded by angle; distances
				// from 20 to 35 use a single line naming both players.
				if ( distToPassTarget < 20.0f ) {
					if ( bChangeTeamID ) {
						text = BroadCastString(23152, playerName, targetPlayerName);
					} 

					if ( Mathf.Abs(angleToPassTarget) > 120.0f ) {
						text = BroadCastString(23153, playerName);
					}

					if ( angleToPassTarget > 60.0f ) {
						text = BroadCastString(23154, playerName);
					} else if ( angleToPassTarget < -60.0f ) {
						text = BroadCastString(23155, playerName);
					} else if ( Mathf.Abs(angleToPassTarget) < 20.0f ) {
						text = BroadCastString(23156, playerName);
					}  else {
						text = BroadCastString(23157, playerName);
					}
				} else if ( distToPassTarget > 35.0f ) { 
					if ( Mathf.Abs(angleToPassTarget) > 120.0f ) {
						text = BroadCastString(23158, playerName);
					}
					if ( angleToPassTarget > 60.0f ) {
						text = BroadCastString(23159, playerName);
					} else if ( angleToPassTarget < -60.0f ) {
						text = BroadCastString(23160, playerName);
					} else if ( Mathf.Abs(angleToPassTarget) < 20.0f ) {
						text = BroadCastString(23161, playerName);
					}  else {
						text = BroadCastString(23162, playerName);
					}
				} else {
					text = BroadCastString(23163, playerName, targetPlayerName);
				}
				break;
			default:
				if ( distToPassTarget > 40.0f ) {
					text = BroadCastString(23164, playerName, targetPlayerName);
				} else {
					text = BroadCastString(23165, playerName, targetPlayerName);
				}
				break;
			}
			break;
		
		//! CLEAR
		case Defines.EGSIM_VSM_KICK_INTENTION.CLEAR:
			switch( random )
			{
			case 0:
				text = BroadCastString(23166, playerName);
				break;
			case 1:
				text = BroadCastString(23167, playerName);
				break;
			case 2:
				text = BroadCastString(23168, playerName);
				break;
			case 3:
				if (bChangeTeamID) {
					text = BroadCastString(23169, playerName);
				} else {
					text = BroadCastString(23170, playerName);
				}
				break;
			case 4:
				text = BroadCastString(23171, playerName);
				break;
			default:
				text = BroadCastString(23172, playerName);
				break;
			}
			break;
		}

		// The record is updated even when no line is produced, so the next call's repeat and
		// team-change checks see this kick.
		_lastIntention_kick = (Defines.EGSIM_VSM_KICK_INTENTION)KickIntention;
		_lastIntention_playerid = PlayerNum;
		_lastIntention_teamid = iTeamNum;
		
		if (text.Length == 0 || (text.Length > 2 && _strLatestAnnMsg == text))
		{
		}
		else
		{
			DrawBroadCast(iTeamNum, text);
		}

		_strLatestAnnMsg = text;
	}

	Color FindTextColor(int iTeamNum)
	{
		Color color = new Color32(255,255,255, 255);

		// White when MPGame.OppTeam returns 1 for this team, grey (170,173,184) otherwise.
		if( MPGame.OppTeam(iTeamNum) != 1)
			color = new Color32(170,173,184, 255);

		return color;
	}
}
