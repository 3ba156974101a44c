using System;
using UnityEngine;


public class AiManager
{
	public static float				TIME_INTRODUCTION;

	private MPGame					_mpGame;
	/// <summary>
	/// Fast-forward step interval of 0.005 s, ten times shorter than AI_TIME and independent of
	/// game speed.
	/// </summary>
	private float					AI_FAST_MIN_LIMIT = AI_TIME / 10f;
	/// <summary>
	/// Read when the instance is built, so MPGame._this must already exist. Example: speed 2 gives
	/// 0.05 / 2 = 0.025 s of real time per engine step.
	/// </summary>
	private float					AI_MIN_LIMIT = AI_TIME / MPGame._this._iGameSpeed;

    public int _iDisp1;
    public int _iDisp2;

    public int[] _aiShoot = new int[2];
    public int[] _aiShootOnTarget = new int[2];

	public float _fPossession;

    public bool _bGameOver = false;

	private bool _bSpentTime = false;

	private float _fSumPlayTime;
	private float _fDeltaSum;
	
	public static float			AI_TIME				= 0.05f;
	

	public void	Init( MPGame mpGame ){
		_mpGame = mpGame;
	}

	public void TreadStart( int iLenMatchInfo, byte[] abyMatchInfoData )
	{
		if ( abyMatchInfoData != null ) {
			_bGameOver = false;

			FcmCallback.BeginMatch( AiNoti, iLenMatchInfo, abyMatchInfoData );
		}
	}

	public void TreadStop()
	{
        _bGameOver = true;

		FcmCallback.EndMatch();
	}

    public void GameStart( bool bSpentTime ) {
		SpentTime( bSpentTime );
    }
	
    public void SpentTime( bool bSpentTime ) {
		// Only on the switch from fast-forward back to normal play is timeScale reset, to 1.3
		// times the play speed.
		if ( _bSpentTime && !bSpentTime )
		{
			Time.timeScale = MPGame.fPlaySpeed * 1.3f;
		}

		_bSpentTime = bSpentTime;

		// The SyncTime object is visible only while fast-forward is on.
		SyncTime._this.gameObject.SetActive( bSpentTime );
    }

	public bool IsSpentTime()
	{
		return _bSpentTime;
	}

	public void GameStop()
	{}
	
	public void Destroy()
	{
		TreadStop();
	}

	#region Time
	public void ChangeSpeed( float fSpeed )
	{
		MPGame._this._iGameSpeed = fSpeed;
		// Must be recomputed here because the field is set only once at construction.
		AI_MIN_LIMIT			= AI_TIME / MPGame._this._iGameSpeed;
	}
	#endregion

	#region Update
	public void Update()
	{
		#region SpentTime On
		if ( _bSpentTime )
		{
			_fDeltaSum += Time.deltaTime;
			// Runs as many engine steps as the frame's time allows and carries the remainder.
			// Example: a 0.016 s frame gives 3 steps and leaves 0.001 s.
			while ( AI_FAST_MIN_LIMIT <= _fDeltaSum )
			{
				int iRet = T3Lua.Instance.GetInterface().CallFunction<int>( "etadpuhctamia" );
				// A return of -1 from the step call means the match is over, so the match end is
				// called and the thread is stopped.
				if ( -1 == iRet ){
					T3Lua.Instance.GetInterface().CallFunction<int>( "dnectamia" );
					TreadStop();
				}

				// Each fast step uses up AI_TIME of simulated play time.
				_fSumPlayTime -= AI_TIME;

				// Fast-forward stops once the remaining match time is greater than the play time
				// left to skip.
				if ( MP1._fTimeRemain > _fSumPlayTime )
				{
					SpentTime( false );
					AMisc.Progress( false, true, -1 );
				}

				_fDeltaSum -= AI_FAST_MIN_LIMIT;
			}
		}
		#endregion
		#region SpentTime Off
		else 
		{
			_fDeltaSum += Time.deltaTime;
			// Normal play steps at AI_MIN_LIMIT, which ChangeSpeed keeps in step with the game
			// speed.
			while ( AI_MIN_LIMIT <= _fDeltaSum )
			{
				int iRet = T3Lua.Instance.GetInterface().CallFunction<int>( "etadpuhctamia" );
				if ( -1 == iRet ){
					T3Lua.Instance.GetInterface().CallFunction<int>( "dnectamia" );
					TreadStop();
				}
				
				
				_fDeltaSum		-= AI_MIN_LIMIT;
			}
		}
		#endregion
	}
	#endregion
	
	public void AiNoti( float fTime, int iPlayMode, int iNotiType, int iUserId1, int iUserId2, int iVal1, int iVal2, float fVal1, float fVal2, float fVal3, int iVal3, int iVal4, int iCheckTime
                                 , int iVal5, int iVal6, int iVal7, int iVal8, int iVal9, int iVal10, int iVal11, int iVal12, int iVal13, int iVal14, int iVal15, int iVal16, int iVal17, int iVal18 )
	{
		// During fast-forward every notification forwards its play mode, whatever its type.
		if ( _bSpentTime ) {
			_mpGame.Noti_PlayOn( iPlayMode );
		}

		switch ( (Defines.eGSIM_NOTI)iNotiType ) {
			case Defines.eGSIM_NOTI.TEAM_2_SCORE:							_mpGame.Noti_Score( iVal1, iVal2 );								break;	// Val1 : 팀A 점수, Val2 : 팀B 점수
			case Defines.eGSIM_NOTI.HP:										_mpGame.Noti_Health( iUserId1, iUserId2, iVal1 );				break;	// Val1 : HP
			case Defines.eGSIM_NOTI.SHOOT_SHOOT_ON_TARGET:															break;	// Val1 : 슛 팀, Val2 : 유효 슈팅
			case Defines.eGSIM_NOTI.TACKLE:																			break;	// Val1 : 뺏은사람, Val2 : Card
			case Defines.eGSIM_NOTI.SCORE:																			break;	// iUserId1 : 스코어 넣은 사람, Val1 : EFmtPlayMode
			case Defines.eGSIM_NOTI.SHOOT_ON_TARGET:																break;	// iUserId1 : TEAM_A, TEAM_B
			case Defines.eGSIM_NOTI.ASSIST:									_mpGame.Noti_Assist( iUserId1, iUserId2, iVal1 );                break;	// iUserId1 : 넣은 사람, iUserId2 : 어시 한 사람, Val1 : ENotiGoalKind
			case Defines.eGSIM_NOTI.PASS_TRY_SUC:
			case Defines.eGSIM_NOTI.INTERCEPT:								_mpGame.Noti_Kick( fTime, iNotiType, iUserId1, iUserId2, iVal1, iVal2, fVal1, fVal2, fVal3, iVal3, iVal4, iCheckTime );		break;
			case Defines.eGSIM_NOTI.SUBIN_SUBOUT:							_mpGame.Noti_ChangePlayer( iUserId1, iVal2, iVal1 );            break;	// Val1 : 나간 선수, Val2 : 들아온 선수
			case Defines.eGSIM_NOTI.POINT:																		    break;	// iUserId1 : 대상 사람, iUserId2 : 추가 한사람
			case Defines.eGSIM_NOTI.PLAYMODE:								_mpGame.Noti_PlayMode( fTime, iPlayMode, iUserId1, iUserId2, iVal1, iVal2, fVal1, fVal2, fVal3, iVal3, iVal4, iCheckTime );
																																						break;	// iVal1 : SAI_PlayMode.EFmtPlayMode, iVal2 : playerid, iVal3 : 이전 PlayMode, iVal4 : 바뀐 이유
			case Defines.eGSIM_NOTI.POSS_BALL:
				// Team A's share of possession. Example: 30 and 70 give 0.3. A zero total falls
				// back to 0.5 so there is no division by zero.
				float fTmp = iVal1 + iVal2;
				if ( 0f != fTmp ) {
					_fPossession = (float)iVal1 / fTmp;
				}
				else {
					_fPossession = .5f;
				}
				break;	// Val1 : TEAM_A, Val2 : TEAM_B
			case Defines.eGSIM_NOTI.POSS_ATT:																		break;	// Val1 : TEAM_A, Val2 : TEAM_B
			case Defines.eGSIM_NOTI.POSS_SEC_1:																		break;	// Val1 : TEAM_A, Val2 : TEAM_B -- 사이드 알파 볼 점유.
			case Defines.eGSIM_NOTI.POSS_SEC_2:																		break;	// Val1 : TEAM_A, Val2 : TEAM_B -- 사이드 베타 볼 점유.
			case Defines.eGSIM_NOTI.POSS_SEC_3:																		break;	// Val1 : TEAM_A, Val2 : TEAM_B -- 사이드 감마 볼 점유.

			#region 슛온타겟 슛 기록
			// These are running totals from the engine, so they overwrite the stored values. Index
			// 0 is TEAM_A and index 1 is TEAM_B.
			case Defines.eGSIM_NOTI.TEAM_RECORD_SHOOT_ON_TARGET:         _aiShootOnTarget[0] = iVal1;    _aiShootOnTarget[1] = iVal2;break;	// 슛온타겟을 시도 회수. Val1 : TEAM_A, Val2 : TEAM_B
            case Defines.eGSIM_NOTI.TEAM_RECORD_SHOOT:                   _aiShoot[0] = iVal1;            _aiShoot[1] = iVal2; break;	// 슛을 시도 회수(99%프리킥으로 인한 슛, 9프리킥에도 반영). Val1 : TEAM_A, Val2 : TEAM_B
			#endregion
            
			case Defines.eGSIM_NOTI.TEAM_RECORD_CORNER:														break;	// 코너킥을 시도 회수. Val1 : TEAM_A, Val2 : TEAM_B
			case Defines.eGSIM_NOTI.TEAM_RECORD_FREE:														break;	// 프리킥을 시도 회수. Val1 : TEAM_A, Val2 : TEAM_B
			case Defines.eGSIM_NOTI.TEAM_RECORD_FOUL:														break;	// 파울 허용 회수. Val1 : TEAM_A, Val2 : TEAM_B
			case Defines.eGSIM_NOTI.TEAM_RECORD_PASS:														break;	// 패스 성공 회수. Val1 : TEAM_A, Val2 : TEAM_B
			case Defines.eGSIM_NOTI.TEAM_RECORD_PASS_TRY:													break;	// 패스를 시도 회수. Val1 : TEAM_A, Val2 : TEAM_B
			case Defines.eGSIM_NOTI.TEAM_RECORD_INTERCEPT:													break;	// 상대방 패스를 인터셉트 회수. Val1 : TEAM_A, Val2 : TEAM_B
			case Defines.eGSIM_NOTI.TEAM_RECORD_TACKLE_SUCCESS:												break;	// 태클 성공 회수. Val1 : TEAM_A, Val2 : TEAM_B
			case Defines.eGSIM_NOTI.TEAM_RECORD_TACKLE_YELLOWCARD:											break;	// 옐로우 카드 받은 회수. Val1 : TEAM_A, Val2 : TEAM_B
			case Defines.eGSIM_NOTI.TEAM_RECORD_TACKLE_REDCARD:												break;	// 레드카드 받은 회수. Val1 : TEAM_A, Val2 : TEAM_B
			case Defines.eGSIM_NOTI.TEAM_PENALTY_SHOOT_OUT:													break;	// 페널티 슛 아웃 점수. Val1 : TEAM_A, Val2 : TEAM_B : 현재 넣은 점수
			case Defines.eGSIM_NOTI.PLAYER_RECORD_LOSE_A_POINT:												break;	// 패널티 관련 -- 누수 확인용. 100점 만점에서 몇점 잃었나. Val1 : 누수점수
			#region 사운드 내용 점검 (Goal, Penalty, GoalKick, FreeKick, CornerKick, _fDelayTime[iUnit] + 1.f, ThrowIn, 34, WhistleForIKind(1,2,3,Obstruct,Foul)
			case Defines.eGSIM_NOTI.SOUND_PLAY:
                Debug2.Log( "SOUND_PLAY" ); 
                break;
			#endregion

		#region 부상자
            case Defines.eGSIM_NOTI.TEAM_RECORD_INJURY_FIRST: _iDisp1 = iVal1; break;
            case Defines.eGSIM_NOTI.TEAM_RECORD_INJURY_SECOND: _iDisp2 = iVal1; break;
        #endregion		// iVal1 : gstatPlayer List Index -- 부상자 IN/OUT 회수. Val1 : TEAM_A, Val2 : TEAM_B
        #region Team Tactics
			case Defines.eGSIM_NOTI.CHANGE_POSITION:
            case Defines.eGSIM_NOTI.CHANGE_FRICTION:																break;	
		#endregion
		#region Event
			case Defines.eGSIM_NOTI.KICK_INTENTION:
			case Defines.eGSIM_NOTI.HEADER_INTENTION:
			case Defines.eGSIM_NOTI.FOUL:
			case Defines.eGSIM_NOTI.DEADBALL_KICKER:
			case Defines.eGSIM_NOTI.FREEKICK_PK:
			case Defines.eGSIM_NOTI.WHISTLEKIND:
			case Defines.eGSIM_NOTI.KICKER:
			case Defines.eGSIM_NOTI.FOUL_PLAYER:
			case Defines.eGSIM_NOTI.INJURY:
			case Defines.eGSIM_NOTI.SUBIN_SUBOUT_EVENT:
			case Defines.eGSIM_NOTI.CARD:
			case Defines.eGSIM_NOTI.SHOUT_TACTICS_ACTIVATED:
			case Defines.eGSIM_NOTI.SHOUT_TACTICS_DEACTIVATED:
				// Any of these events ends a pending shot check, so the no-goal sound plays once
				// before the event is handled.
				if ( _mpGame._bCheckShoot ) {
					_mpGame._bCheckShoot = false;
					ASound.PlayNoGoal( _mpGame.SoundEnd );
				}
				_mpGame.Noti_Kick( fTime, iNotiType, iUserId1, iUserId2, iVal1, iVal2, fVal1, fVal2, fVal3, iVal3, iVal4, iCheckTime );
				switch ( (Defines.eGSIM_NOTI)iNotiType ) {
					case Defines.eGSIM_NOTI.SUBIN_SUBOUT_EVENT:															break;  // 인아웃 이벤트 해설.iUserId1 : 들어온 선유, iVal2 : 나간 선수.
					case Defines.eGSIM_NOTI.DEADBALL_KICKER:                            _mpGame._broadcast.SetExplainKicker( iUserId1, iUserId2, (int)fVal1, MPGame._this._ePlayMode );	break;	// 하프라인 하단 중앙 차려자유 차는 사람
					case Defines.eGSIM_NOTI.KICK_INTENTION:
					case Defines.eGSIM_NOTI.HEADER_INTENTION:
						float fboundAngle = MPGame.UT_BoundAngleRadian( fVal1 );
						int power = 0;

						// When iVal1 is 0 the intention starts shot mode and arms _bCheckShoot, so
						// the next event in this group plays the no-goal sound.
						if ( 0 == iVal1 ) {
							_mpGame.Mode_Shoot( iUserId1, iUserId2, (Defines.eGSIM_NOTI)iNotiType );
							_mpGame._bCheckShoot = true;
						}

						// 57.29578 converts radians to degrees. Power is always passed as 0.
						_mpGame._broadcast.SetExplainKickIntention( iUserId1, iUserId2, power, iVal1, iVal2, 57.29578f * fVal1, 57.29578f * fboundAngle, 57.29578f * fVal2, fVal3 );

						break;
				}
				break;
		#endregion
		}
	}
}
