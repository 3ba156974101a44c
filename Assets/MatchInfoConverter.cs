using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Packs both teams' match setup into one COut buffer; the field order is the layout the reader
/// expects, so add, remove or reorder fields only together with the reader.
/// </summary>
public class MatchInfoConverter
{
	public int _iGameinfo = 0;

	public vsmMatchFormation.FmtFormation _stFmtL = null;
	public vsmMatchFormation.FmtFormation _stFmtR = null;

	public List<Defines.STPlayer>	_listPlayerL = null;
	public List<Defines.STPlayer>	_listPlayerR = null;

	private COut _cOut = null;

	public int _iRand = 4; // * int32 * the random seed.

	string strCurrentFilePath = UnityEngine.Application.persistentDataPath + "/ai.txt";

	/// <summary>
	/// Starts a fresh buffer on every call, so Make must run before GetBuffers, and running it
	/// again discards the previous data.
	/// </summary>
	public void Make()
	{
		_cOut = new COut();

		_cOut.AddInt(0); // matchType * int32 * The best coach's Uniuqe ID
		_cOut.AddInt(0); // tickInterval * int32 * number of interval of 100ms.
		_cOut.AddInt(0); // gfTimingSd * float * standard deviation of GoalkeeperInfo::gfTiming;
		_cOut.AddInt(0); // redCardThresh * int32 * total red card count to switch to remaining players only.
		_cOut.AddInt(0); // foulThresh * int32 * foul count to obtain one red card.
		
		_cOut.AddInt(_iRand); // randomSeed * int32 * the random seed.
		
		_cOut.AddInt(_iGameinfo); // matchType * int32 * 0: exhibition match

		// Left team first, then right; both are written with team ID 0.
		FillTeamInfo(ref _cOut, _stFmtL, 0);
		FillTeamInfo(ref _cOut, _stFmtR, 0);

		// Player blocks follow both team blocks, again left then right, so the two formations sit
		// before any player data.
		FillPlayerInfo(ref _cOut, _listPlayerL);
		FillPlayerInfo(ref _cOut, _listPlayerR);

		// Written after everything else; this is the final field of the buffer.
		_cOut.AddInt(SharedData.iReserve);
	}

	/// <summary>
	/// Each of these helpers writes a count followed by fixed-size records, but Make never calls
	/// them, so nothing they write reaches the buffer.
	/// </summary>
	void		FillPlayerInfoHairStyleHairColorRace( ref COut cOut, List<Defines.STPlayer> listPlayer )
	{
		cOut.AddInt( listPlayer.Count );
		
		for ( int iIndex = 0 ; iIndex < listPlayer.Count ; iIndex++ )
		{
			// Byte casts keep only the low 8 bits, so values above 255 wrap (256 becomes 0).
			cOut.AddByte( ( byte )listPlayer[ iIndex ].iHairStyle );
			cOut.AddByte( ( byte )listPlayer[ iIndex ].iHairColor );
			cOut.AddByte( ( byte )listPlayer[ iIndex ].iRace );
		}
	}
	
	void		FillPlayerInfoWeightNationality( ref COut cOut, List<Defines.STPlayer> listPlayer )
	{
		cOut.AddInt( listPlayer.Count );
		
		for ( int iIndex = 0 ; iIndex < listPlayer.Count ; iIndex++ )
		{
			cOut.AddByte( ( byte )listPlayer[ iIndex ].iWeight );
			// Nationality is written as a 16-bit short, so IDs above 32767 wrap negative.
			cOut.AddShort( ( short )listPlayer[ iIndex ].iNationality );
		}
	}
	
	void		FillPlayerInfoPlayerCardGrade( ref COut cOut, List<Defines.STPlayer> listPlayer )
	{
		cOut.AddInt( listPlayer.Count );
		
		for ( int iIndex = 0 ; iIndex < listPlayer.Count ; iIndex++ )
		{
			cOut.AddByte( ( byte )listPlayer[ iIndex ].ePlayerCardGrade );
		}
	}
	
	void		FillPlayerInfoEnchantLevel( ref COut cOut, List<Defines.STPlayer> listPlayer )
	{
		cOut.AddInt( listPlayer.Count );
		
		for ( int iIndex = 0 ; iIndex < listPlayer.Count ; iIndex++ )
		{
			cOut.AddByte( ( byte )listPlayer[ iIndex ].iEnchantLevel );
		}
	}

	void		FillTeamInfo( ref COut cOut, vsmMatchFormation.FmtFormation stFmt, int iTeamID )
	{
		cOut.AddInt(iTeamID);
		cOut.AddInt(0); // formationCode * int32 *  the formation code string size in char = sizeof(TCHAR)

		// FormationInitInfo
		FillFormationInfo(ref cOut, stFmt);

		cOut.AddByte(0); //enablePen * bool_t * every outstreched penalty kick are ignored
		cOut.AddInt(0); //penKickHighCentreSoundIndex * int32
		cOut.AddFloat(0.0f); //specificTeamKickSoundScale * float

		cOut.AddFloat(0.0f); //hold_ball_a * float
		cOut.AddFloat(0.0f); //hold_ball_b * float

		cOut.AddInt(0); //physicalConditioningEffect * int32

		cOut.AddInt(0); //num_red_cards * int32
		cOut.AddInt(0); //frames_red_cards * int32, range 600~7200
		cOut.AddInt(0); //frames_red_cards_factor_scale * int32, default 10, range 0~30
		cOut.AddInt(0); //bonus_run_bonus_frames * int32, range 0 ~ 200

		cOut.AddInt(0); //bonus_pass_damage_factor_scale * int32, default 10, range 0 ~ 30
		cOut.AddInt(0); //bonus_pass_damage_count * int32, range 0~100

		cOut.AddInt(0); //passSpeedCond_ballSpeedScale * int32, default 50, range 0~200, actual factor will range from 0.2 to 1 depending on the player abilities.

		cOut.AddInt(0); //keyeffectFixDribbleAwaySpeed * int32, actually uint8, added only for debug
		cOut.AddInt(0); //keyeffectFixInitialPassBallSpeedScale * int32
		cOut.AddInt(0); //keyeffectFixBallJumpHeadSpeedScale * int32
	}
	
	/// <summary>
	/// Writes exactly 11 players of location data and fixed-size option tables; the arrays on stFmt
	/// must be at least this long or indexing throws.
	/// </summary>
	void		FillFormationInfo( ref COut cOut, vsmMatchFormation.FmtFormation stFmt )
	{
		for ( int i = 0 ; i < 11 ; i++ )
		{
			int iLine = ( int )stFmt.loc_normal[ i ].line;
			int iSeq = ( int )stFmt.loc_normal[ i ].seq;
			// Mirrors seq around 4 before writing, so seq 0 is written as 4 and seq 4 as 0.
			iSeq = 4-iSeq;

			cOut.AddInt( iLine );
			cOut.AddInt( iSeq );
		}

		for ( int i = 0 ; i < 11 ; i++ )
		{
			int iLine		= ( int )stFmt.overlap[ i ].ovrLoc.line;
			int iSeq		= ( int )stFmt.overlap[ i ].ovrLoc.seq;
			// The overlap location is mirrored the same way as the normal location.
			iSeq = 4-iSeq;

			cOut.AddInt( iLine );
			cOut.AddInt( iSeq );
			cOut.AddInt( ( int )stFmt.overlap[ i ].ovrType );
		}

		cOut.AddInt( ( int )stFmt.attLine );	// attack line
		cOut.AddInt( ( int )stFmt.defLine );	// defense line
		// The pressing line is always written as 26, whatever the formation holds.
		int pressLine = 26;
		cOut.AddInt( pressLine );	// pressing line
		cOut.AddFloat( stFmt.defLineAttRate );	// defenseline influnecd by attack
		cOut.AddFloat( stFmt.widthRate );		// pitch width influence

		cOut.AddByte( (byte)stFmt.iAtkSimpleStrategyOption ); // atk simple strategy
		cOut.AddByte((byte)stFmt.iDefSimpleStrategyOption); // def simple strategy

		// Team table of 40 bytes, then an 11 x 40 per-player table, written row by row
		// (player-major).
		for( int i = 0 ; i < 40 ; i++ )
			cOut.AddByte( (byte)stFmt.iDetailStrategyOption[i] ); // atk detail strategy

		for (int i = 0; i < 11; i++)
			for (int j = 0; j < 40; j++)
				cOut.AddByte((byte)stFmt.iDetailStrategyOptionPersonal[i, j]); // atk detail strategy

		for (int i = 0; i < 6; i++)
			cOut.AddByte((byte)stFmt.iDetailTeamSetPieceOption[i]); // set piece

		for (int i = 0; i < 11; i++)
			for (int j = 0; j < 6; j++)
				cOut.AddByte((byte)stFmt.iDetailPersonalSetPieceOption[i, j]); // set piece

		// 23 key-player IDs are written at 8 bytes each, 184 bytes in total.
		for (int i = 0; i < 23; i++)
			cOut.AddUint64(stFmt.iKeyPlayerUniqueIndex[i]);

		// Auto-change data is a flag, then 6 sets, each with an enabled int and 6 option ints, so
		// 1 + 6 * 7 = 43 ints.
		cOut.AddInt(stFmt.stAutoChange.iIsAllOptionEnable);
		for (int i = 0; i < 6; i++)
		{
			cOut.AddInt(stFmt.stAutoChange.astAutoChangeSet[i].iChangeSetEnabled);
			for (int j = 0; j < 6; j++)
			{
				cOut.AddInt(stFmt.stAutoChange.astAutoChangeSet[i].iChangeOption[j]);
			}
		}
	}

	/// <summary>
	/// Writes a count, then one variable-layout record per player in list order; a null list
	/// throws.
	/// </summary>
	void		FillPlayerInfo( ref COut cOut, List<Defines.STPlayer> listPlayer )
	{
		cOut.AddInt( listPlayer.Count ); // number of players in the team.
		
		for ( int iIndex = 0 ; iIndex < listPlayer.Count ; iIndex++ )
		{
			cOut.AddUint64( listPlayer[ iIndex ].ui64PlayerID ); // Unique ID

			// liveModelID
			cOut.AddByte( 0 ); // version * uint8 *
			cOut.AddByte( ( byte )listPlayer[iIndex].iTeamFormatIdx1 ); // formationPos * uint8 *
			cOut.AddInt( 0 ); // trickCountFinishGoal * int32 * 통산 rkc
			for ( int iEmblemDummy = 0 ; iEmblemDummy < 6 ; iEmblemDummy++ )
				cOut.AddInt( 0 ); // emblems * int32 * emblems[6] * empty for now
			cOut.AddInt( 0 ); // ovrCount

			cOut.AddInt( listPlayer[ iIndex ].iResID ); // refLiveModelResID * int32 * resID of the template live-model.
			cOut.AddInt( listPlayer[ iIndex ].iCostLevel ); // playerCostLevel * int32 * min 15, max 32.
			
			cOut.AddByte( ( byte )listPlayer[ iIndex ].eBestPosAbType ); // simpleBestPosAbType=0

			// * uint8  * SimpleAbilities::simpleAbValues
			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[0]);
			// The ability bytes are deliberately not in index order: within some groups of four
			// the source indices are swapped, such as 6,5,4,7 and 14,12,15,13. Keep this mapping
			// if the ability arrays change.
			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[1]);
			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[2]);
			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[3]);

			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[6]);
			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[5]);
			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[4]);
			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[7]);

			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[8]);
			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[9]);
			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[10]);
			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[11]);

			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[14]);
			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[12]);
			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[15]);
			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[13]);

			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[16]);
			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[17]);
			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[18]);
			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[19]);

			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[20]);
			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[22]);
			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[21]);
			cOut.AddByte((byte)listPlayer[iIndex].aiAbValues[23]);
			
			cOut.AddByte( ( byte )listPlayer[ iIndex ].iHealth ); // fitness * uint8
			cOut.AddByte( 0 ); // simpleStateType * uint8

			// dailyCond * int32 * (local playerinfo)
			cOut.AddInt( listPlayer[ iIndex ].iDailyCondition );

			// Float position abilities are truncated to whole bytes here, and only the first 16
			// are written.
			for (int i = 0; i < 16; i++)
				cOut.AddByte((byte)listPlayer[iIndex].afPosAbValues[i]); // modifiedAbValues[] * float * [3..32]

			cOut.AddInt( 0 ); // personalConfidence * int32
			
			// mStat * StatisticsTag
			cOut.AddInt( (int)listPlayer[ iIndex ].ePlayerNationID ); // nationalityID * int32
			cOut.AddInt( listPlayer[ iIndex ].byPlayingClubID ); // teamID * uint8
			cOut.AddInt( listPlayer[ iIndex ].iPlayerGrade ); // rank * uint8 * 통산 평점
			cOut.AddInt( listPlayer[ iIndex ].iMaxCostLevel ); // maxCostLevel * uint8

			cOut.AddInt(listPlayer[iIndex].iLicenseNumber); // password * int

			cOut.AddByte((byte)listPlayer[iIndex].iAge);	// age
			// Health is written twice: once as the fitness byte above and again here as an int.
			cOut.AddInt(listPlayer[iIndex].iHealth);	// health
		}
	}
	
	/// <summary>
	/// Also writes the buffer to a text file first, so a file I/O failure stops the bytes from
	/// being returned.
	/// </summary>
	public byte[] GetBuffers()
	{
		SaveAI();
		
		return _cOut.ToArray();
	}


	/// <summary>
	/// Overwrites ai.txt with every byte as a decimal number followed by ", ", including after the
	/// last byte.
	/// </summary>
	void SaveAI()
	{
		byte[]			abyaBuffer = _cOut.ToArray();
		StringBuilder	stringBuilder	= new StringBuilder();

		for ( int iIndex = 0 ; iIndex < abyaBuffer.Length ; iIndex++ )
		{
			stringBuilder.Append( abyaBuffer[ iIndex ] );
			stringBuilder.Append( ", " );
		}



		TextWriter fileWriter;

		fileWriter = new StreamWriter( strCurrentFilePath, false);
		
		fileWriter.Write(stringBuilder.ToString());
		fileWriter.Close();
	}

}
