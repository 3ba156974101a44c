/*
 * Animates a character's eyes by swapping images on named child objects. Update counts idle time;
 * when the random 2 or 3 second delay passes, it picks one blink or wink sequence. It then calls
 * that sequence each time its step delay elapses, advancing _iEyeStep first. Each sequence sets
 * the delay for its next step. On its last step it hides the image with a transparent texture and
 * calls EyeActionInit to start a new idle wait.
 */
using UnityEngine;

public class HelperGirl : T3BaseObject {
	
	private delegate void Eye();
	
	/// <summary>
	/// Holds the sequence chosen for the current action. It is only called while _bEyeAction is
	/// true, after being assigned.
	/// </summary>
	Eye	_Eye;
	
	//눈 깜빡임의 모든 연속적인 동작이 끝났는지 판단
	//true면 눈에 동작이 일어난다.
	private bool	_bEyeAction;
	
	//눈 동작과 동작사이 시간의 기준
	private float	_fEyeDelay;
	
	//눈 동작을 딜레이할 때 새기 위한 시간
	private float	_fEyeTime;
	
	//눈을 깜빡일 때, 한 연속적인 동작의 디테일한 분리의 기준
	private int		_iEyeStep;	
	
	public override void Start()
	{
		EyeActionInit();
	}
	
	private void EyeActionInit()
	{
		_bEyeAction		= false;
		// The int overload excludes the maximum, so the idle wait is 2 or 3 seconds.
		_fEyeDelay		= Random.Range(2, 4);
		_fEyeTime		= 0;
		_iEyeStep		= 0;
	}
	
	private void Update()
	{
		_fEyeTime		+= Time.deltaTime;
		
		if(_bEyeAction)
		{
			if(_fEyeDelay <= _fEyeTime)
			{
				_fEyeTime	= 0;
				_iEyeStep++;
				
				_Eye();
			}
		}
		else
		{
			if(_fEyeDelay <= _fEyeTime)
			{
				_bEyeAction		= true;
				// A zero delay makes the next frame run step 1 at once.
				_fEyeDelay		= 0;
				_fEyeTime		= 0;
				_iEyeStep		= 0;
				
				// Range(1, 100) yields 1 to 99, so each check passes for 19 of 99 values: the wink
				// is tried first, then the double blink. The inner 70 check picks the first
				// variant for 69 of 99 values.
				if(Random.Range(1, 100) < 20)
				{
					_Eye = EyeWink;
				}
				
				else if(Random.Range(1, 100) < 20) 
				{
					if(Random.Range(1, 100) < 70)
					{
						_Eye = EyeCloseEye2_1;
					}
					else
					{
						_Eye = EyeCloseEye2_2;
					}
				}
				else
				{
					if(Random.Range(1, 100) < 70)
					{
						_Eye = EyeCloseEye1_1;
					}
					else
					{
						_Eye = EyeCloseEye1_2;
					}
				}
			}
		}
	}
	
	private void EyeCloseEye1_1()
	{
		switch(_iEyeStep)
		{
		case 1:	AMisc.SetImage("Helper/Girl/CloseEye", "Images/Girl/girl_closeeye");
			_fEyeDelay		= 0.2f;
			_fEyeTime		= 0;
			break;
		case 2:	AMisc.SetImage("Helper/Girl/CloseEye", AMiscGame._texTrans);
			EyeActionInit();
			break;
		}
	}
	
	private void EyeCloseEye1_2()
	{
		switch(_iEyeStep)
		{
		case 1:	AMisc.SetImage("Helper/Girl/CloseEye", "Images/Girl/girl_closeeye");
			_fEyeDelay		= 0.4f;
			_fEyeTime		= 0;
			break;
		case 2:	AMisc.SetImage("Helper/Girl/CloseEye", AMiscGame._texTrans);
			EyeActionInit();
			break;
		}
	}
	
	private void EyeCloseEye2_1()
	{
		switch(_iEyeStep)
		{
		case 1:	AMisc.SetImage("Helper/Girl/CloseEye", "Images/Girl/girl_closeeye");
			_fEyeDelay		= 0.2f;
			_fEyeTime		= 0;
			break;
		case 2:	AMisc.SetImage("Helper/Girl/CloseEye", AMiscGame._texTrans);
			_fEyeDelay		= 0.1f;
			_fEyeTime		= 0;
			break;
		case 3:	AMisc.SetImage("Helper/Girl/CloseEye", "Images/Girl/girl_closeeye");
			_fEyeDelay		= 0.3f;
			_fEyeTime		= 0;
			break;
		case 4:	AMisc.SetImage("Helper/Girl/CloseEye", AMiscGame._texTrans);
			EyeActionInit();
			break;
		}
	}
	
	private void EyeCloseEye2_2()
	{
		switch(_iEyeStep)
		{
		case 1:	AMisc.SetImage("Helper/Girl/CloseEye", "Images/Girl/girl_closeeye");
			_fEyeDelay		= 0.3f;
			_fEyeTime		= 0;
			break;
		case 2:	AMisc.SetImage("Helper/Girl/CloseEye", AMiscGame._texTrans);
			_fEyeDelay		= 0.1f;
			_fEyeTime		= 0;
			break;
		case 3:	AMisc.SetImage("Helper/Girl/CloseEye", "Images/Girl/girl_closeeye");
			_fEyeDelay		= 0.2f;
			_fEyeTime		= 0;
			break;
		case 4:	AMisc.SetImage("Helper/Girl/CloseEye", AMiscGame._texTrans);
			EyeActionInit();
			break;
		}
	}
	
	private void EyeWink()
	{
		switch(_iEyeStep)
		{
		// The wink shows for 0.4 s. After a further 0.1 s, four heart frames play 0.2 s apart
		// before everything clears.
		case 1:	AMisc.SetImage("Helper/Girl/Wink", "Images/Girl/girl_wink");
			_fEyeDelay		= 0.4f;
			_fEyeTime		= 0;
			break;
		case 2:	AMisc.SetImage("Helper/Girl/Wink", AMiscGame._texTrans);
			_fEyeDelay		= 0.1f;
			_fEyeTime		= 0;
			break;
		case 3:	AMisc.SetImage("Helper/Girl/Heart", "Images/Girl/girl_heart1");
			_fEyeDelay		= 0.2f;
			_fEyeTime		= 0;
			break;
		case 4:	AMisc.SetImage("Helper/Girl/Heart", "Images/Girl/girl_heart2");
			_fEyeDelay		= 0.2f;
			_fEyeTime		= 0;
			break;
		case 5:	AMisc.SetImage("Helper/Girl/Heart", "Images/Girl/girl_heart3");
			_fEyeDelay		= 0.2f;
			_fEyeTime		= 0;
			break;
		case 6:	AMisc.SetImage("Helper/Girl/Heart", "Images/Girl/girl_heart4");
			_fEyeDelay		= 0.2f;
			_fEyeTime		= 0;
			break;
		case 7:	AMisc.SetImage("Helper/Girl/Heart", AMiscGame._texTrans);
			EyeActionInit();
			break;
		}
	}
}
