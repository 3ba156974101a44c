/*
 * Shows a slide-in banner for a match event; fouls, cards and offside get an icon and play the
 * involved player's animation, while restarts show text only. Start hides the banner. SetVisible
 * fills the event text and player name, sizes both bars, and queues a slide-in and a slide-out
 * tween. The slide-out's completion calls OnComplete, which hides the object; SetVisible ignores
 * calls while it is active, so one banner plays at a time.
 */
using UnityEngine;

public class EvtMessage : MonoBehaviour
{
	/// <summary>
	/// Holds the off-screen start position, read again as the slide-out target.
	/// </summary>
	Vector3 _vec3Temp;
	
	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
		gameObject.SetActive(false);
	}

	public void SetVisible(MPGame.E_FOUL_TYPE eType, PlayerManager stMPlayer)
	{
		if (gameObject.activeSelf == true)
			return;

		gameObject.SetActive(true);

		// iAdd pads the measured text widths; fDelay0 is when the slide-in starts and fDelay1 when
		// the slide-out starts, both measured from this call because the two tweens are created
		// together.
		float fDelay0 = 0f, fDelay1 = 0f;
		int iAdd = 50;
		bool bIcon = false;
		string strType = string.Empty;

		switch (eType)
		{
    		case MPGame.E_FOUL_TYPE.YELLOW:
    		{
    			iAdd = 110;
    			fDelay0 = 0f;
    			fDelay1 = 1.6f;
    			bIcon = true;
    			strType = "YELLOW CARD";
    			AMisc.SetImage(name + "/icon", "Images/Match/msg_yellowcard");
    			AMisc.PlayAni(stMPlayer.goPlayer.gameObject);
    			break;
    		}
    		case MPGame.E_FOUL_TYPE.RED:
    		{
    			iAdd = 110;
    			fDelay0 = 0f;
    			fDelay1 = 1.6f;
    			bIcon = true;
    			strType = "RED CARD";
    			AMisc.SetImage(name + "/icon", "Images/Match/msg_redcard");
    			AMisc.PlayAni(stMPlayer.goPlayer.gameObject);
    			break;
    		}
    		case MPGame.E_FOUL_TYPE.FOUL:
    		{
    			iAdd = 110;
    			fDelay0 = 0f;
    			fDelay1 = 1.6f;
    			bIcon = true;
    			strType = "FOUL";
    			AMisc.SetImage(name + "/icon", "Images/Match/msg_whistle");
    			AMisc.PlayAni(stMPlayer.goPlayer.gameObject);
    			break;
    		}
    		// Offside keeps iAdd at 50 and slides in immediately, holding like the other fouls
    		// before sliding back out.
    		case MPGame.E_FOUL_TYPE.OFFSIDE:
    		{
    			fDelay1 = 1.6f;
    			bIcon = true;
    			strType = "OFFSIDE";
    			AMisc.SetImage(name + "/icon", "Images/Match/msg_whistle");
    			AMisc.PlayAni(stMPlayer.goPlayer.gameObject);
    			break;
    		}
    		// Restarts enter after 2 s and leave at 3.6 s, so they hold for 1.4 s after the 0.2 s
    		// slide, the same hold as the foul cases.
    		case MPGame.E_FOUL_TYPE.THROWIN:
    		case MPGame.E_FOUL_TYPE.CORNER_KICK:
    		case MPGame.E_FOUL_TYPE.FREE_KICK:
    		case MPGame.E_FOUL_TYPE.GOAL_KICK:
    		case MPGame.E_FOUL_TYPE.PENALTY_KICK:
    		{
    			iAdd = 110;
    			fDelay0 = 2f;
    			fDelay1 = 3.6f;
    			bIcon = false;
    			
    			switch (eType)
    			{
        			case MPGame.E_FOUL_TYPE.THROWIN:			strType = "THROW IN";		break;
        			case MPGame.E_FOUL_TYPE.CORNER_KICK:	strType = "CORNER KICK";	break;
        			case MPGame.E_FOUL_TYPE.GOAL_KICK:	strType = "GOAL KICK";	break;
        			case MPGame.E_FOUL_TYPE.FREE_KICK:	strType = "FREE KICK";	break;
        			case MPGame.E_FOUL_TYPE.PENALTY_KICK:	strType = "PENALTY KICK";	break;
    			}
    			AMisc.SetImage(name + "/icon", AMiscGame._texTrans);
    			break;
    		}
		}

		AMisc.SetVisible(name + "/icon", bIcon);

		// type
		T3DynamicFont font = AMisc.SetTextDynamic(name + "/t/font", strType);
		AMisc.SetGaugeForBorder(name + "/t", font.GetLineWidth()+iAdd);

		// name
		T3DynamicFont fontName = AMisc.SetTextDynamic(name + "/b/font", stMPlayer.stPlayer.GetPlayerName());
		AMisc.SetGaugeForBorder(name + "/b", fontName.GetLineWidth()+iAdd);

		// Example: text width 200, name width 150 and iAdd 110 give len 310; the banner starts at
		// x -950, slides to -560, then returns to -950.
		int len = Mathf.Max(font.GetLineWidth(), fontName.GetLineWidth()) + iAdd;
		_vec3Temp.Set(-640-len, -210, -10);
		gameObject.transform.localPosition = _vec3Temp;
		iTween.MoveTo(gameObject, iTween.Hash("x", _vec3Temp.x + len + 80f, "time", 0.2f, "delay", fDelay0));
		iTween.MoveTo(gameObject, iTween.Hash("x", _vec3Temp.x, "time", 0.2f, "delay", fDelay1, "oncompletetarget", gameObject, "oncomplete", "OnComplete"));
	}

	void OnComplete()
	{
		gameObject.SetActive(false);
	}
}
