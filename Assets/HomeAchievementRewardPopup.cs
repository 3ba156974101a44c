/*
 * Shows an achievement's title, description and reward, growing the panel in with a scale tween.
 * On close, it shrinks the panel and moves it away instead of destroying it. SetReward fills and
 * reopens it each time, so the same popup can be reused.
 */
using UnityEngine;


public class HomeAchievementRewardPopup : PopupScene
{
    public GameObject _goPopup;
    public T3DynamicFont _dfontTitle;
    public T3DynamicFont _dfontDescription;
	public T3DynamicFont _dfontRewardValue;
    public exSprite _sprReward;
    public T3DynamicFont _dfontOK;
    public GameObject _goRewardPopup;
    public GameObject _goReward;

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        switch (button.iTag)
        {
            case 8181:
                // Shrinks back to 0.2 scale over 0.2s. iTween then calls PopupTweenEnd on this
                // object by name, which is why that method can stay private.
                iTween.ScaleTo(_goPopup, iTween.Hash("x", 0.2f, "y", 0.2f, "easeType", iTween.EaseType.easeInBack, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "PopupTweenEnd"));
                break;
        }
    }

    private void PopupTweenEnd()
    {
        // Moves the panel to y 800 to hide it. SetReward moves it back to y 0.
        _goRewardPopup.transform.localPosition = new Vector3(_goRewardPopup.transform.localPosition.x, 800f, _goRewardPopup.transform.localPosition.z);
    }

    /// <summary>
    /// Currency types 0 and 1 show a currency icon and amount, and type 2 shows an item name. Any
    /// other type leaves the reward icon and text as they were from the previous use.
    /// </summary>
    public void SetReward(Defines.STAchievementSheet stAchievementSheet)
    {
        AMisc.SetTextDynamic(_dfontTitle, stAchievementSheet.stAchievementStringSheet.strAchievementTitle);
        AMisc.SetTextDynamic(_dfontDescription, stAchievementSheet.stAchievementStringSheet.strAchievementDescription);
        AMiscGame.SetGameText(_dfontOK, 572);

        // Restores the default layout (icon x 0, text x 30), because a previous item reward may
        // have shifted both left.
        _sprReward.transform.localPosition = new Vector3(0f, _sprReward.transform.localPosition.y, _sprReward.transform.localPosition.z);
        _dfontRewardValue.transform.localPosition = new Vector3(30f, _dfontRewardValue.transform.localPosition.y, _dfontRewardValue.transform.localPosition.z);

        switch (stAchievementSheet.iCurrencyType)
        {
            case 0:
                _goReward.SetActive(true);
                AMisc.SetAtlasImage(_sprReward, "atlas_top_fp");
                // The "n0" format adds group separators and no decimals, so 12345 shows as
                // "12,345" under a comma-grouping culture.
                AMisc.SetTextDynamic(_dfontRewardValue, stAchievementSheet.iCurrencyValue.ToString("n0"));
                break;
            case 1:
                _goReward.SetActive(true);
                AMisc.SetAtlasImage(_sprReward, "atlas_top_dp");
                AMisc.SetTextDynamic(_dfontRewardValue, stAchievementSheet.iCurrencyValue.ToString("n0"));
                break;
            case 2:
                _goReward.SetActive(false);
                AMisc.SetAtlasImage(_sprReward, "atlas_top_msg");                
                // If no item in SharedData.listItems matches the ID, the reward text is left empty
                // instead of failing.
                Defines.STItems item = SharedData.listItems.Find(delegate(Defines.STItems element) { return element._iItemID == stAchievementSheet.iItemID; });
                if (item != null)
                    AMisc.SetTextDynamic(_dfontRewardValue, item._strItemName);
                else
                    AMisc.SetTextDynamic(_dfontRewardValue, string.Empty);

                // Shifts both left by 100, keeping the 30-unit gap between icon and text.
                _sprReward.transform.localPosition = new Vector3(-100f, _sprReward.transform.localPosition.y, _sprReward.transform.localPosition.z);
                _dfontRewardValue.transform.localPosition = new Vector3(-70f, _dfontRewardValue.transform.localPosition.y, _dfontRewardValue.transform.localPosition.z);
                break;
        }

        // Brings the panel back to y 0 in case an earlier close had moved it to y 800.
        _goRewardPopup.transform.localPosition = new Vector3(_goRewardPopup.transform.localPosition.x, 0f, _goRewardPopup.transform.localPosition.z);

        _goPopup.transform.localPosition = new Vector3(_goPopup.transform.localPosition.x, 0f, _goPopup.transform.localPosition.z);
        // Starts small so the ease-out-back tween below grows it to full size over 0.4s.
        _goPopup.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
        iTween.ScaleTo(_goPopup, iTween.Hash("x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack, "time", 0.4f));
    }
}
