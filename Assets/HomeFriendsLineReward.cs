/*
 * A popup that, on start, loads a reward image from the web into its sprite, choosing the image
 * key by the current language, and fills its count label from a game text formatted with zero. A
 * static field points at the latest awakened instance.
 */
using UnityEngine;


public class HomeFriendsLineReward : PopupScene {

    public exSprite _sprLineReward;

    public T3DynamicFont _dfontLineRewardCount;


        public HomeFriendsLineReward()
    {
    }



    /// <summary>
    /// Set in Awake to the most recently awakened instance; nothing here clears it.
    /// </summary>
    public static HomeFriendsLineReward _this = null;


    public override void Awake()
    {
        base.Awake();

        _this = this;
    }

    // Use this for initialization
    public override void Start () {

        base.Start();


        // Any language without its own case gets the default image key.
        switch (SharedData.GetCurrLanguage())
        {
            case Defines.LanguageType.ENG:
                AMisc.SetImageByWeb(_sprLineReward.gameObject, string.Format("linereward12", new object[0]), "linereward");
                break;

            case Defines.LanguageType.THAI:
                AMisc.SetImageByWeb(_sprLineReward.gameObject, string.Format("linereward13", new object[0]), "linereward");
                break;

            case  Defines.LanguageType.INNI:
                AMisc.SetImageByWeb(_sprLineReward.gameObject, string.Format("linereward14", new object[0]), "linereward");
                break;

            default:
                AMisc.SetImageByWeb(_sprLineReward.gameObject, string.Format("linereward11", new object[0]), "linereward");
                break;
        }

        // Game text 630 is used as a format string, with zero as its first argument.
        AMisc.SetTextDynamic(_dfontLineRewardCount,  string.Format(AMiscGame.GetGameText(630), 0));



    }
	
    public void SetActive(bool bEnable)
    {
        this.gameObject.SetActive(bEnable);

    }

}
