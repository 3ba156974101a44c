/*
 * Fills the bottom bar of the squad staff screen for one player. SetPlayer enables the contract
 * button and shows either a negative contract cost or zero. It always shows the remove button
 * disabled and greyed with a zero cost. Title texts are set only when their game text keys exist.
 */
using UnityEngine;
using Defines;

public class SquadFieldBottom : MonoBehaviour
{	
	// Public
	public T3BaseButton 	_btnContract;
	public T3DynamicFont 	_dfontContract;
	public exSprite 		_sprContractIcon;
	public T3BaseButton 	_btnRemove;
	public T3DynamicFont 	_dfontRemove;
	public exSprite 		_sprRemoveIcon;
	public T3DynamicFont 	_dfontContractTitle;
	public T3DynamicFont 	_dfontRemoveTitle;
	// Local
	STPlayer				_stPlayer;
	/// <summary>
	/// Half-grey tint used for the disabled remove controls; _ColorN is untinted white.
	/// </summary>
	Color 		_ColorM = new Color( 0.5f , 0.5f , 0.5f , 1.0f );
	Color 		_ColorN = new Color( 1f , 1f , 1f , 1f );
	
	
	#region Public Fuction..
	/// <summary>
	/// Sets the player - SquadStaff 화면 하단 Contract 버튼(선수 영입비)와 Remove(선수 방출 비용)과 UI 정보를 변경.
	/// </summary>
	/// <param name="stPlayer">St player.</param>
	public void SetPlayer( STPlayer stPlayer )
	{
		_stPlayer 				= stPlayer;
		_btnContract._obj 		= _stPlayer;
		
		_btnContract.SetCollide( true );
		_btnContract.sprite.color = _ColorN;
		// The cost shows only when the licence number is neither listed value and 60 or fewer
		// contract days remain; e.g. 45 days left shows "-" plus the money with thousands
		// separators.
		if( _stPlayer.iLicenseNumber != 100001 && _stPlayer.iLicenseNumber != 100002 && _stPlayer.GetLeftContractDays() <= 60 ) {			
			AMisc.SetTextDynamic (_dfontContract, string.Format("-{0}", stPlayer.GetContractMoney().ToString("n0")), _ColorN);
			_sprContractIcon.color = _ColorN;
		}
		else {
			AMisc.SetTextDynamic (_dfontContract, "0", _ColorN);
			_sprContractIcon.color = _ColorN;
		}
		_btnRemove.SetCollide( false );
		_btnRemove.sprite.color = _ColorM;
		AMisc.SetTextDynamic (_dfontRemove, "0", _ColorM);
		_sprRemoveIcon.color = _ColorM;
		
		_btnRemove.sprite.Commit ();
		_sprRemoveIcon.Commit ();
		
		if( StringData.dicGameText.ContainsKey(389) ){
			AMiscGame.SetGameText(_dfontContractTitle, 389);
		}
		if( StringData.dicGameText.ContainsKey(390) ){
			AMiscGame.SetGameText(_dfontRemoveTitle, 390);
		}
	}
	#endregion
}
