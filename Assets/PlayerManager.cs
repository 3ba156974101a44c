using UnityEngine;

/// <summary>
/// GOPlayer 에 할당된다.
/// 플레이어의 정보가 바뀌면 GOPlayer가 바뀐다.
/// </summary>

// * 바뀌었는지 체크해서 에니메이션 또는 사운드를 실행.

public class PlayerManager
{
	public enum INOUT
	{
		NONE = 0,
		IN,
		OUT,
	};

	public int			iIdx		= 0;

	public GOPlayer		goPlayer	= null;
	public Defines.STPlayer	stPlayer	= null;

	public bool			bMy			= false;
	public bool			bInField;

	public int			iGoal		= 0;
	public int			iAssist		= 0;
	public int			iHealth		= 0;

	public int			iChangeIdx;
	public string		strChangeTime;

	public PlayerManager.INOUT eChangeIn			= INOUT.NONE; // 바꾸는 순간 : -1 아님 +1
	
	public PlayerManager( bool bMy, int iIdx )
	{
		this.bMy	= bMy;
		SetIdx( iIdx );

		// Slots 0 to 10 get change-order keys 0, 100, ..., 1000; all higher slots share 10000.
		if( iIdx <= 10 )
		{
			iChangeIdx = iIdx * 100;
		}
		else
		{
			iChangeIdx = 10000;
		}
	}

	public void UpdateTime()
	{
		if( !bInField )
			return;
		
		if( null == goPlayer )
		{
			Debug.Log( iIdx );
		}

		// Carries on after the log, so a null goPlayer still throws here.
		goPlayer.UpdateTime( iIdx );
	}

	public void UpdateIDX()
	{
		if( null == goPlayer )
			return;

		goPlayer.UpdateIDX( iIdx );
	}
	
	public void SetPlayer( Defines.STPlayer stPlayer )
	{
		this.stPlayer	= stPlayer;
		iHealth			= this.stPlayer.iHealth;

		if( null != goPlayer )
		{
			goPlayer.SetInfo( stPlayer );
			goPlayer.transform.localScale = new Vector3( 0.8f, 0.8f, 0.8f );
		}
	}

	/// <summary>
	/// Home side (left) players map to 19 + iIdx and away side (right) players to 1 + iIdx, as
	/// MPGame.PlayModeChange3D reads GOPlayer.LastPlayer; whether "my" team is home decides which
	/// range it uses. For example, slot 3 of an away-playing "my" team becomes 4.
	/// </summary>
	public void SetIdx( int iIdx )
	{
		if( SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME )
		{
			if( bMy )
			{
				this.iIdx = 19 + iIdx;
			}
			else
			{
				this.iIdx = 1 + iIdx;
			}
		}
		else
		{
			if( bMy )
			{
				this.iIdx = 1 + iIdx;
			}
			else
			{
				this.iIdx = 19 + iIdx;
			}
		}
	}
}
