using UnityEngine;

/// <summary>
/// One target slot on the move overlay; it shows either a grade, a lock or nothing.
/// </summary>
public class SquadFieldMoveBtn : PopupScene 
{
	// Public
	public T3BaseButton _btn;
	
	public T3BaseButton _btnLock;
	public exSprite     _sprLock;
	
	public exSprite     _sprPosAB;
	
	// Local
	public int			_iIndex;
	
	
	#region public override Method..
	public override void Start()
	{
		base.Start();
		
		// The button carries this component so its click handler can read _iIndex.
		_btn._obj = this;
	}
	#endregion
	
	#region Public Fuction
	/// <summary>
	/// Sets the PositionAB 함수 - SquadField에 로고가 있는 배치 설정된 위치에 선수의 적합한 등급을 표시.
	/// </summary>
	/// <param name="iValue">I value.</param>
	public void SetPosAB( int iValue )
	{
		// A slot with no button assigned is left untouched.
		if( null != _btn ){
			_btn.SetCollide( true );
			
			_btnLock.gameObject.SetActive(false);
			_sprLock.gameObject.SetActive(false);
			_sprPosAB.gameObject.SetActive(true);
			// Grades by threshold: 90 and up is A, 70 to 89 is B, 50 to 69 is C, 30 to 49 is D,
			// and 0 to 29 is E. A negative value keeps the slot tappable with no grade, which the
			// bench overlay uses through -1.
			if( 90 <= iValue ) 
				AMisc.SetAtlasImage( _sprPosAB , "atlas_posab_a" );
			else if( 70 <= iValue ) 
				AMisc.SetAtlasImage( _sprPosAB , "atlas_posab_b" );
			else if( 50 <= iValue ) 
				AMisc.SetAtlasImage( _sprPosAB , "atlas_posab_c" );
			else if( 30 <= iValue ) 
				AMisc.SetAtlasImage( _sprPosAB , "atlas_posab_d" );
			else if( 0 <= iValue ) 
				AMisc.SetAtlasImage( _sprPosAB , "atlas_posab_e" );
			else
				_sprPosAB.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Sets the lock 함수 - 해당 위치를 Lock처리.
	/// </summary>
	public void SetLock()
	{
		if( null != _btn ){
			_btn.SetCollide( false );	
			
			_btnLock.gameObject.SetActive(true);
			_sprLock.gameObject.SetActive(true);
			_sprPosAB.gameObject.SetActive(false);			
		}
	}
	
	/// <summary>
	/// Sets the clean 함수 - 해당 위치의 Lock과 등급 표시를 모두 숨기고 선택을 막음.
	/// </summary>
	public void SetClean()
	{
		if( null != _btn ){		
			// Unlike SetLock, no lock icon is shown, but the slot still cannot be tapped.
			_btn.SetCollide( false );	
			
			_btnLock.gameObject.SetActive(false);
			_sprLock.gameObject.SetActive(false);
			_sprPosAB.gameObject.SetActive(false);			
		}
	}
	#endregion
}
