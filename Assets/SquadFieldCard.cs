using UnityEngine;

/// <summary>
/// Player card panel; it slides the card down on entry and back up on exit.
/// </summary>
public class SquadFieldCard : PopupScene 
{	
	// Public
	public GameObject _goCard;
	public GameObject _goBack;
	public bool       _bSquadFieldCardActive;
	
	#region public override Method...
	public override void Start()
	{
		base.Start();
		
		// The card and background are only activated by Init, so nothing shows until Init runs
		// once.
		_bSquadFieldCardActive = false;
	}
	#endregion
	
	#region Public Fuction..
	/// <summary>
	/// Init - 선수 카드와 배경을 처음 한 번 활성화합니다.
	/// </summary>
	public void Init()
	{
		if( _bSquadFieldCardActive == false ){
			_goCard.SetActive( true );
			_goBack.SetActive( true );
			
			_bSquadFieldCardActive = true;
		}
	}
	
	/// <summary>
	/// Moves the in - 배경을 Y 좌표 -800에 두고 선수 카드를 Y 좌표 -790으로 QUART형태로 0.4초 동안 애니메이션을 주어 힘있게 보이게 하는 기능.
	/// </summary>
	public void MoveIn()
	{
		// Rotation is reset first so a card left tilted by another animation enters upright.
		_goCard.transform.localRotation = Quaternion.Euler( 0 , 0 , 0 );
		// The background jumps straight to -800 while the card tweens to -790, so the card ends 10
		// units above its background.
		_goBack.transform.localPosition = new Vector3( _goBack.transform.localPosition.x , -800 , _goBack.transform.localPosition.z );
		iTween.MoveTo( _goCard , iTween.Hash(
			"y" , -790 ,
			"islocal" , true ,
			"easeType" , iTween.EaseType.easeOutQuart , 
			"delay" , 0.1f ,
			"time" , 0.4f
		));			
	}
	
	/// <summary>
	/// Moves the out - 선수 카드가 사라지는 기능. Y 좌표 0으로 QUART형태로 0.4초 동안 애니메이션을주어 신속히 사라지게.
	/// </summary>
	public void MoveOut()
	{	
		iTween.MoveTo( _goCard , iTween.Hash(
			"y" , 0 ,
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
	/// Called by iTween by name through "oncomplete", so renaming this method silently stops the
	/// reset.
	/// </summary>
	void MoveOutTweenEnd()
	{
		_goCard.transform.localRotation = Quaternion.Euler( 0 , 0 , 0 );
		// Returns the background to 0 only after the card has left, so it does not vanish before
		// the card.
		_goBack.transform.localPosition = new Vector3( _goBack.transform.localPosition.x , 0 , _goBack.transform.localPosition.z );
	}
	#endregion
}
