/*
 * Fills one row of a friends list from an STFriend record, in two layouts: SetLineFriend for the
 * friends view, with match-request and star-reward buttons, and SetLineFriendInvite for the invite
 * view, with one invite button and a reward label. Both branch first on whether the record is a
 * guest, then show or hide each label and button and reposition captions to suit. Cooldowns
 * compare SharedData.iServerTimeSec with time stamps stored on the record, and each shown action
 * button keeps the record in its _obj. Display names are filtered, shortened and joined through
 * MakeString, which reuses one static StringBuilder.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Defines;
using LitJson;
using UnityEngine;

public class HomeFriendsLineList : MonoBehaviour
{
	/// <summary>
	/// Invite cooldown in seconds, 30 days (30 × 86400); SetLineFriendInvite keeps the invite
	/// button checked while an invite is younger than this.
	/// </summary>
	private const int _iInviteTimeLimit = 2592000;
	/// <summary>
	/// Match-request cooldown in seconds, 18 hours; also used to count down from _lMatchTime in the
	/// first description text.
	/// </summary>
	private const int _iMatchTimeLimit = 64800;
	/// <summary>
	/// One day in seconds, the star reward cooldown; every countdown format also divides by it as
	/// seconds per day, so changing it alters the "d" and "h" figures of all three countdowns, not
	/// only this cooldown.
	/// </summary>
	private const int _iRewardTimeLimit = 86400;  //- 86400 1일, 64800 18시간

    public exSprite _sprFriend;
    public T3DynamicFont _dfontFriendName;
	public exSprite _sprReward;
	public T3DynamicFont _dfontReward;
    public T3DynamicFont _dfontDescription1;
    public T3DynamicFont _dfontDescription2;
	public T3BaseButton _btnAction1;
    public T3BaseButton _btnAction2;
	public T3BaseButton _btnAction3;
    public T3DynamicFont _dfontActionFont1;
    public T3DynamicFont _dfontActionFont1Time;
    public T3DynamicFont _dfontActionFont2;
    public T3DynamicFont _dfontActionFont2Time;
    public exSprite _sprAction3;
    public T3DynamicFont _dfontActionFont3Time;

    public T3DynamicFont _dfontGuestInvite;
    public T3DynamicFont _dfontGuest;

	public static HomeFriendsLineList _this = null;
    /// <summary>
    /// Scratch buffer for MakeString, static so a single one serves every row; each MakeString call
    /// clears it first.
    /// </summary>
    private static StringBuilder _sb = new StringBuilder();

    /// <summary>
    /// Builds the friends-view row. Non-guests get a profile picture, a shortened name, optional
    /// time descriptions and the match and star buttons with their cooldowns; guests get the guest
    /// label and an enabled invite button only, and their name label is not written here.
    /// </summary>
    public void SetLineFriend(STFriend stData)
	{
        if (!stData._bGuest)
        {
            AMisc.SetImage(_sprFriend, "Images/TeamCreate/02_star", false);


            // iOS, Android profile image
            if (stData._strPictureUrl != null)
            {
                // The star placeholder set just above stays when _strPictureUrl is null; otherwise
                // the web image is requested from the URL with "/small" appended, using
                // _strPictureUrl_file as the file name under the png folder of persistentDataPath.
                string directory = Application.persistentDataPath + "/png";
                string filename = stData._strPictureUrl_file;
                string path = stData._strPictureUrl + "/" + "small";

                AMisc.SetImageByWeb(_sprFriend.gameObject, directory, filename, path);
            }


            // Any exception while building the name falls back to the "..." placeholder and is
            // logged, so the rest of the row is still filled.
            try
            {
                if (stData._strDisplayName != null)
                {
                    StringBuilder sb = new StringBuilder();

                    char[] charArray = stData._strDisplayName.ToCharArray();
                    for (int i = 0; i < charArray.Length; i++)
                    {
                        // Each UTF-16 code unit from 0xD800 to 0xEFFF, which covers both surrogate
                        // halves and the lower part of the private-use area, becomes a dot; a
                        // character outside the basic plane, such as an emoji, is two surrogates
                        // and so turns into two dots.
                        if (0xD800 <= charArray[i] && charArray[i] <= 0xEFFF)
                        {
                            sb.Append('.');
                        }
                        else
                        {
                            sb.Append(charArray[i]);
                        }
                    }

                    string strName = sb.ToString();
                    // The length is counted after the dot replacement; names over 22 characters
                    // keep their first 22 and get "..." appended, so a 30-character name ends up
                    // 25 characters long.
                    if (22 < strName.Length)
                    {
                        strName = MakeString(strName.Substring(0, 22), "...");
                    }

                    AMisc.SetTextDynamic(_dfontFriendName, strName);
                }
                else
                {
                    AMisc.SetTextDynamic(_dfontFriendName, "...");
                }

            }
            catch (Exception ex)
            {
                AMisc.SetTextDynamic(_dfontFriendName, "...");

                Debug2.Log(">>>> SetLineFriend >> " + ex.ToString());
            }

            // guest
            _dfontGuest.gameObject.SetActive(false);

            // descrip invite guest
            _dfontGuestInvite.gameObject.SetActive(false);


            // 보상
            _sprReward.gameObject.SetActive(false);
            _dfontReward.gameObject.SetActive(false);

            // Description
            if (stData._byFriendAllow == 1)
            {
                // Both time descriptions are shown only when _byFriendAllow is exactly 1; any
                // other value hides them.
                _dfontDescription1.gameObject.SetActive(true);
                _dfontDescription2.gameObject.SetActive(true);
                // Text 설정 - 1. 대전
                string strText1 = "";
                if (stData._lMatchTime != 0)
                {
                    int iDay = 0;
                    int iMinute = 0;
                    // Seconds left on the match cooldown: stamp plus 18 hours minus server time,
                    // with the long sum cast to int. GetTimeValue splits it into iDay and iMinute,
                    // and strText1 is built only when iDay is above zero.
                    AMisc.GetTimeValue((int)(stData._lMatchTime + _iMatchTimeLimit - SharedData.iServerTimeSec), ref iDay, ref iMinute);

                    if (0 < iDay)
                    {
                        strText1 = string.Format("{0}{1}{2}", StringData.GetStringFromGameText(T3Lua.GetString("FRIEND_TIME", 1)), iMinute, StringData.GetStringFromGameText(T3Lua.GetString("TIME_AFTER", iDay)));
                    }
                }

                AMisc.SetTextDynamic(_dfontDescription1, strText1);
                AMisc.SetTextDynamic(_dfontDescription1, string.Empty);

                // Text 설정 - 2. 최종 접속
                string strText2 = "";
                if (stData._lLastConnectTime != 0)
                {
                    int iDay = 0;
                    int iMinute = 0;
                    // Elapsed seconds since the last connection, server time minus
                    // _lLastConnectTime; a zero stamp leaves strText2 empty.
                    AMisc.GetTimeValue((int)(SharedData.iServerTimeSec - stData._lLastConnectTime), ref iDay, ref iMinute);

                    strText2 = string.Format("{0}{1}{2}", StringData.GetStringFromGameText(T3Lua.GetString("FRIEND_TIME", 2)), iMinute, StringData.GetStringFromGameText(T3Lua.GetString("TIME_BEFORE", iDay)));
                }

                AMisc.SetTextDynamic(_dfontDescription2, string.Format("{0}", strText2));
            }
            else
            {
                _dfontDescription1.gameObject.SetActive(false);
                _dfontDescription2.gameObject.SetActive(false);
            }


            // toggle action button
            // invite
            _btnAction1.gameObject.SetActive(false);

            // 대전 요청
            if (SharedData.iServerTimeSec - _iMatchTimeLimit < (int)stData._lMatchTime)
            {
                // The match request is on cooldown while its stamp is under 18 hours old: the
                // button is shown checked with collision off and its caption raised to y = 10 to
                // make room for the countdown. A zero stamp fails the test once server time passes
                // 64800, so such a friend gets the enabled button.
                _btnAction2.gameObject.SetActive(true);
                _btnAction2._obj = stData;
                _btnAction2.SetChecked(true);
                _btnAction2.SetCollide(false);
                _dfontActionFont2.gameObject.transform.localPosition = new Vector3(_dfontActionFont2.gameObject.transform.localPosition.x, 10.0f, _dfontActionFont2.gameObject.transform.localPosition.z);

                // Remaining seconds split into days, hours and minutes. Example: a request sent
                // one hour ago gives 64800 - 3600 = 61200, shown as "0d 17h 0m". The strict
                // less-than above keeps remainTime at 1 or more here.
                int remainTime = _iMatchTimeLimit - (SharedData.iServerTimeSec - (int)stData._lMatchTime);
                AMisc.SetTextDynamic(_dfontActionFont2Time, string.Format("{0}d {1}h {2}m", remainTime / _iRewardTimeLimit, (remainTime % _iRewardTimeLimit) / 3600, (remainTime % 3600) / 60));
            }
            else
            {
                // Off cooldown the button is enabled, its caption back at y = 0 and the countdown
                // cleared; _obj is still assigned so the button always carries the current record.
                _btnAction2.gameObject.SetActive(true);
                _btnAction2._obj = stData;
                _btnAction2.SetChecked(false);
                _btnAction2.SetCollide(true);
                _dfontActionFont2.gameObject.transform.localPosition = new Vector3(_dfontActionFont2.gameObject.transform.localPosition.x, 0.0f, _dfontActionFont2.gameObject.transform.localPosition.z);
                AMisc.SetTextDynamic(_dfontActionFont2Time, string.Empty);
            }

            // 별 받기
            if (SharedData.iServerTimeSec - _iRewardTimeLimit < (int)stData._lRewardTime)
            {
                // Star reward follows the same pattern with the one-day cooldown on _lRewardTime,
                // but lifts the sprite to y = 15 instead of a caption.
                _btnAction3.gameObject.SetActive(true);
                _btnAction3._obj = stData;
                _btnAction3.SetChecked(true);
                _btnAction3.SetCollide(false);
                _sprAction3.gameObject.transform.localPosition = new Vector3(_sprAction3.gameObject.transform.localPosition.x, 15.0f, _sprAction3.gameObject.transform.localPosition.z);

                // Example: a reward taken two hours ago leaves 86400 - 7200 = 79200 seconds, shown
                // as "0d 22h 0m".
                int remainTime = _iRewardTimeLimit - (SharedData.iServerTimeSec - (int)stData._lRewardTime);
                AMisc.SetTextDynamic(_dfontActionFont3Time, string.Format("{0}d {1}h {2}m", remainTime / _iRewardTimeLimit, (remainTime % _iRewardTimeLimit) / 3600, (remainTime % 3600) / 60));
            }
            else
            {
                _btnAction3.gameObject.SetActive(true);
                _btnAction3._obj = stData;
                _btnAction3.SetChecked(false);
                _btnAction3.SetCollide(true);
                _sprAction3.gameObject.transform.localPosition = new Vector3(_sprAction3.gameObject.transform.localPosition.x, 0.0f, _sprAction3.gameObject.transform.localPosition.z);
                AMisc.SetTextDynamic(_dfontActionFont3Time, string.Empty);
            }

            // Match caption comes from game text 639 and is set for both cooldown states.
            AMiscGame.SetGameText(_dfontActionFont2, 639);	// 대전요청
        }
        else
        {
            AMisc.SetImage(_sprFriend, "Images/TeamCreate/02_star", false);
            _sprReward.gameObject.SetActive(false);

            // guest
            _dfontGuest.gameObject.SetActive(true);
            // guest font
            AMisc.SetTextDynamic(_dfontGuest, AMiscGame.GetGameText(640));

            // descrip invite guest
            _dfontGuestInvite.gameObject.SetActive(false);

            _dfontReward.gameObject.SetActive(false);

            _dfontDescription1.gameObject.SetActive(false);
            _dfontDescription2.gameObject.SetActive(false);

            // toggle action button
            // invite
            _btnAction1.gameObject.SetActive(true);
            // In this layout the invite button sits at x = 390, while SetLineFriendInvite puts it
            // at -75; x is set on every call, so a reused row does not keep the other position.
            _btnAction1.gameObject.transform.localPosition = new Vector3(390.0f, _btnAction1.gameObject.transform.localPosition.y, _btnAction1.gameObject.transform.localPosition.z);
            _btnAction1._obj = stData;
            _btnAction1.SetChecked(false);
            _btnAction1.SetCollide(true);
            _dfontActionFont1.gameObject.transform.localPosition = new Vector3(_dfontActionFont1.gameObject.transform.localPosition.x, 0.0f, _dfontActionFont1.gameObject.transform.localPosition.z);
            AMisc.SetTextDynamic(_dfontActionFont1Time, string.Empty);

            // 대전 요청
            _btnAction2.gameObject.SetActive(false);

            // 별 받기
            _btnAction3.gameObject.SetActive(false);

            AMiscGame.SetGameText(_dfontActionFont1, 633);	// 초대
        }
	}

    /// <summary>
    /// Builds the invite-view row. Non-guests get a picture, a reward label, the 30-day invite
    /// cooldown and a name cut to 12 characters; guests get the invite hint from game text 640 and
    /// an enabled invite button. Match and star buttons are hidden in both cases.
    /// </summary>
    public void SetLineFriendInvite(STFriend stData)
    {
        if (!stData._bGuest)
        {
            AMisc.SetImage(_sprFriend, "Images/TeamCreate/02_star", false);

            // iOS, Android profile image
            if (stData._strPictureUrl != null)
            {
                string directory = Application.persistentDataPath + "/png";
                string filename = stData._strPictureUrl_file;
                string path = stData._strPictureUrl + "/" + "small";

                AMisc.SetImageByWeb(_sprFriend.gameObject, directory, filename, path);
            }

            // guest
            _dfontGuest.gameObject.SetActive(false);

            // descrip invite guest
            _dfontGuestInvite.gameObject.SetActive(false);


            // 보상
            _sprReward.gameObject.SetActive(true);
            _dfontReward.gameObject.SetActive(true);
            // Game text 634 is used as a format string, with 1 as its argument.
            AMisc.SetTextDynamic(_dfontReward, string.Format(AMiscGame.GetGameText(634), 1));

            // Description
            _dfontDescription1.gameObject.SetActive(false);
            _dfontDescription2.gameObject.SetActive(false);

            // toggle action button
            // invite
            if (SharedData.iServerTimeSec - _iInviteTimeLimit < (int)stData._lInviteTime)
            {
                // Invite is on cooldown while _lInviteTime is under 30 days old; the button is
                // then checked with collision off and its caption lifted to y = 10 for the
                // countdown.
                _btnAction1.gameObject.SetActive(true);
                _btnAction1.gameObject.transform.localPosition = new Vector3(-75.0f, _btnAction1.gameObject.transform.localPosition.y, _btnAction1.gameObject.transform.localPosition.z);
                _btnAction1._obj = stData;
                _btnAction1.SetChecked(true);
                _btnAction1.SetCollide(false);
                _dfontActionFont1.gameObject.transform.localPosition = new Vector3(_dfontActionFont1.gameObject.transform.localPosition.x, 10.0f, _dfontActionFont1.gameObject.transform.localPosition.z);

                // Countdown shows days and hours only. Example: an invite sent one day ago leaves
                // 2592000 - 86400 = 2505600 seconds, shown as "29d 0h".
                int remainTime = _iInviteTimeLimit - (SharedData.iServerTimeSec - (int)stData._lInviteTime);
                AMisc.SetTextDynamic(_dfontActionFont1Time, string.Format("{0}d {1}h", remainTime / _iRewardTimeLimit, (remainTime % _iRewardTimeLimit) / 3600));
            }
            else
            {
                _btnAction1.gameObject.SetActive(true);
                _btnAction1.gameObject.transform.localPosition = new Vector3(-75.0f, _btnAction1.gameObject.transform.localPosition.y, _btnAction1.gameObject.transform.localPosition.z);
                _btnAction1._obj = stData;
                _btnAction1.SetChecked(false);
                _btnAction1.SetCollide(true);
                _dfontActionFont1.gameObject.transform.localPosition = new Vector3(_dfontActionFont1.gameObject.transform.localPosition.x, 0.0f, _dfontActionFont1.gameObject.transform.localPosition.z);
                AMisc.SetTextDynamic(_dfontActionFont1Time, string.Empty);
            }

            // 대전 요청
            _btnAction2.gameObject.SetActive(false);

            // 별 받기
            _btnAction3.gameObject.SetActive(false);

            AMiscGame.SetGameText(_dfontActionFont1, 633);	// 초대

            // Same dot replacement as in SetLineFriend, but done after the buttons and cut to 12
            // characters plus "..", so a 20-character name becomes 14; a null name or an exception
            // gives "..".
            try
            {
                if (stData._strDisplayName != null)
                {
                    StringBuilder sb = new StringBuilder();

                    char[] charArray = stData._strDisplayName.ToCharArray();
                    for (int i = 0; i < charArray.Length; i++)
                    {
                        if (0xD800 <= charArray[i] && charArray[i] <= 0xEFFF)
                        {
                            sb.Append('.');
                        }
                        else
                        {
                            sb.Append(charArray[i]);
                        }
                    }

                    string strName = sb.ToString();
                    if (12 < strName.Length)
                    {
                        strName = MakeString(strName.Substring(0, 12), "..");
                    }

                    AMisc.SetTextDynamic(_dfontFriendName, strName);
                }
                else
                {
                    AMisc.SetTextDynamic(_dfontFriendName, "..");
                }

            }
            catch (Exception ex)
            {
                AMisc.SetTextDynamic(_dfontFriendName, "..");

                Debug2.Log(">>>> SetLineFriendInvite >> " + ex.ToString());
            }
        }
        else
        {
            AMisc.SetImage(_sprFriend, "Images/TeamCreate/02_star", false);
            _sprReward.gameObject.SetActive(false);

            // guest
            _dfontGuest.gameObject.SetActive(false);

            // descrip invite guest
            _dfontGuestInvite.gameObject.SetActive(true);
            // Guests here get game text 640 on _dfontGuestInvite, while SetLineFriend shows the
            // same text on _dfontGuest.
            AMisc.SetTextDynamic(_dfontGuestInvite, AMiscGame.GetGameText(640));

            _dfontReward.gameObject.SetActive(false);

            _dfontDescription1.gameObject.SetActive(false);
            _dfontDescription2.gameObject.SetActive(false);

            // toggle action button
            // invite
            _btnAction1.gameObject.SetActive(true);
            _btnAction1.gameObject.transform.localPosition = new Vector3(-75.0f, _btnAction1.gameObject.transform.localPosition.y, _btnAction1.gameObject.transform.localPosition.z);
            _btnAction1._obj = stData;
            _btnAction1.SetChecked(false);
            _btnAction1.SetCollide(true);
            _dfontActionFont1.gameObject.transform.localPosition = new Vector3(_dfontActionFont1.gameObject.transform.localPosition.x, 0.0f, _dfontActionFont1.gameObject.transform.localPosition.z);
            AMisc.SetTextDynamic(_dfontActionFont1Time, string.Empty);

            // 대전 요청
            _btnAction2.gameObject.SetActive(false);

            // 별 받기
            _btnAction3.gameObject.SetActive(false);

            AMiscGame.SetGameText(_dfontActionFont1, 633);	// 초대
        }
    }

    /// <summary>
    /// Joins its arguments in order through the shared _sb; called with no arguments it returns an
    /// empty string.
    /// </summary>
    string MakeString(params string[] str)
    {
        // Clearing is needed because _sb still holds the previous call's text.
        _sb.Remove(0, _sb.Length);

        for (int i = 0; i < str.Length; i++)
        {
            _sb.Append(str[i]);
        }

        // ToString returns a new string, so later calls that reuse the buffer leave strings
        // already returned unchanged.
        return _sb.ToString();
    }
}
