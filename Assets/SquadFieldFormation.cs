using UnityEngine;

public class SquadFieldFormation : PopupScene 
{	
	// Public
	public exSprite	_sprFormationList;
	
	#region Public Fuction..
	/// <summary>
	/// - 포메이션 목록을 활성화하고 Y좌표 -285로 펼치는 기능.
	/// </summary>
	public void MoveIn()
	{
		// The list is reactivated on every entry because MoveOutTweenEnd deactivates it.
		_sprFormationList.gameObject.SetActive( true );
		
		iTween.MoveTo( _sprFormationList.gameObject , iTween.Hash(
			"y" , -285 ,
			"islocal" , true ,
			"easeType" , iTween.EaseType.easeOutQuart ,
			"delay" , 0.1f ,
			"time" , 0.4f
		));
	}
	
	/// <summary>
	/// 0.1초 지연 후 0.4초 동안 Y좌표 300으로 이동하고 끝나면 비활성화하는 함수
	/// </summary>
	public void MoveOut()
	{
		iTween.MoveTo( _sprFormationList.gameObject , iTween.Hash(
			"y" , 300 ,
			"islocal" , true ,
			"easeType" , iTween.EaseType.easeOutQuart , 
		    "delay" , 0.1f ,
			"time" , 0.4f ,
			"oncompletetarget" , this.gameObject ,
			"oncomplete" , "MoveOutTweenEnd"
		));
	}
	#endregion
	
	#region Private Fuction
	/// <summary>
	/// Called by name from the MoveOut tween; hides the list once it is off screen at y 300.
	/// </summary>
	void MoveOutTweenEnd()
	{
		_sprFormationList.gameObject.SetActive( false );
	}
	#endregion
}
