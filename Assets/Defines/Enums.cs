namespace Defines
{
	public enum E_CARD_ROTATION
	{
		NONE		 = 0,		// 회전 미사용
		FRONT		 = 1,		// 카드 앞면 출력부터 시작
		REAR		 = 2,		// 카드 뒷면 출력부터 시작
		STAT		 = 3,		// 능력치 출력으로 바로 걸러나온다.
	};

	public enum E_CARDGRADE
	{
	    E_CARDGRADE_NORMAL          =0,
	    E_CARDGRADE_STARPLAYER      =1,     // 스타급선수
	    E_CARDGRADE_RARE            =2,     // 레어
	    E_CARDGRADE_GIANT           =3,     // 자이언트
	    E_CARDGRADE_STARPLAYER_RARE =4,     // 스타급레어선수
	    E_CARDGRADE_ALLSTARPLAYER   =5,     // 올스타선수
	};
	
	/// <summary>
	/// Values are implicit, so the number comments hold only while entries keep this order;
	/// inserting one shifts every later value.
	/// </summary>
	public enum EFmtPlayMode
	// 경기 모드
	{
	//	 게임 시작
		 BeforeKickOff,			// 00 킥오프 이전
		 PlayOn,				// 01 INPLAYING
		 Goal,					// 02 골 세레모니
		 GameOver,				// 03 경기 종료
		 
	//	 상황 후속처리	
		 HalfTime,				// 04 경기 대기(HALF TIME)
		 Celemony,				// 05 세레모니
		 HalfTime_Disp,			// 06 하프타임 대기
	
	//	 FREE KICK 계열
		 ShortFreeKick,			// 07 팀 FREE KICK, 짧은 거리
		 FreeKick,				// 08 팀 FREE KICK, 중간 거리
		 LongFreeKick,			// 09 팀 FREE KICK, 긴 거리

	//	 INDIRECT KICK 계열
		 ShortIndirectFreeKick,	// 10 팀 INDIRECT FREE KICK, 짧은 거리
		 IndirectFreeKick,		// 11 팀 INDIRECT FREE KICK, 중간 거리
		 LongIndirectFreeKick,	// 12 팀 INDIRECT FREE KICK, 긴 거리
		
	//	 THROW IN 계열
	 	 ShortThrowIn,			// 13 사이드 라인 THROW IN, 짧은 거리
		 ThrowIn,				// 14 사이드 라인 THROW IN, 중간 거리
		 LongThrowIn,			// 15 사이드 라인 THROW IN, 긴 거리

	//	 코너킥 계열
		 ShortCorners,			// 16 코너킥, 짧은 거리
		 Corners,				// 17 코너킥, 중간 거리
		 LongCorners,			// 18 코너킥, 긴 거리

	//	 골킥 계열
 		 ShortGoalKick,			// 19 팀 골킥, 짧은 거리
		 GoalKick,				// 20 팀 골킥, 중간 거리
		 LongGoalKick,			// 21 팀 골킥, 긴 거리
	
	//	 GK CATCH 계열	
		 ShortGK_Catch,			// 22 GK CATCH, 짧은 거리
		 GK_Catch,				// 23 GK CATCH, 중간 거리
		 LongGK_Catch,			// 24 GK CATCH, 긴 거리
		
	//	 PENALTY 계열		
		 ShortPenaltyKick,			// 25 PENALTY KICK, 짧은 거리
		 PenaltyKick,				// 26 PENALTY KICK, 중간 거리
		 LongPenaltyKick,			// 27 PENALTY KICK, 긴 거리
		
	//	 진행중 경기일시정지		
		 Whistle,						// 28 휘슬
		 Card_Yellow,					// 29 옐로우카드
		 Card_Red,						// 30 레드카드
		 Card_Red_By_Yellow,			// 31 두장의 옐로우 카드
		 Injury,						// 32 선수의 부상
		 Offside,						// 33 오프사이드
		 ChangePlayer,					// 34 선수교체
		
		 /// <summary>
		 /// Max is the count of modes, 35, and is not a real mode.
		 /// </summary>
		 Max, FreeKick_D							// 35 MAXVALUE
	};
	
	public enum EGSIM_VSM_KICK_INTENTION
	/// 볼키핑 성향
	{
		/// <summary>
		/// -1 marks no intention and sits outside the 0 to 19 range.
		/// </summary>
		NONE	= -1,

        /// <summary>
        /// The trailing comments count from 01, one higher than the enum values.
        /// </summary>
        SHOOT			= 0,		// 01 슛
        DRIBBLE			= 1,		// 02 드리블
        PASS			= 2,		// 03 패스
        CROSS			= 3,		// 04 크로스
        CLEAR			= 4,		// 05 클리어링 공격( 상황에 따라서 3가지 형태 )

        KICKOFF			= 5,		// 06 킥오프		
        WEAKDRIBBLE		= 6,		// 07 약한 드리블  
        GOALKICK		= 7,		// 08 골키퍼의 골킥		

        TRAPPING		= 8,		// 09 볼트래핑 ( 패스 받은 직후, 슛, 드리블, 패스 )		
        THIGHTRAPPING	= 9,		// 10 볼트래핑(허벅지로)
        FOOTTRAPPING	= 10,		// 11 볼트래핑(발로)

        KEEPBALL		= 11,		// 12 볼키핑
        SKIPACTION		= 12,		// 13 동작 생략 (주체 없음)
        COLLISION		= 13,		// 14 충돌리액션 (주체 없음)
        
        KEEPERTOUCH		= 14,		// 15 골키퍼 터치 (주체 없음)
        KEEPERCATCH		= 15,		// 16 골키퍼 볼컨트롤
        INTERCEPT		= 16,		// 17 인터셉트 (주체 없음)

        STANDINGTACKLE	= 17,		// 18 서서따내기(주체 없음)
        SLIDINGTACKLE	= 18,		// 19 슬라이딩 태클(주체 없음)

        BLOCKBALLWITHBODY = 19,        // 몸으로막기(주체 없음)

        /// <summary>
        /// MAX is the count, 20; new intentions must go before it and MAX raised to match.
        /// </summary>
        MAX				= 20, THROUGH_PASS,		// 20 최대값 
  };
}
