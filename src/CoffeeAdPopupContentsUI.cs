/*
 * Fills and animates the coffee-ad popup's content: it reads the current territory, finds the
 * labels, wires three buttons and writes localized texts plus one title and price per info item.
 * Start runs find, wire, then fill, since each step reads fields the earlier one set, and filling
 * ends by starting a coroutine that pops the speech balloon in. The check button stores the check
 * date and closes the popup, the detail button opens a shop URL for the first showable coffee
 * package, and the close button only closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoffeeAdPopupContentsUI : MonoBehaviour
{
    #region CONST VALUES ----------------------------------
    
    private const int TOTAL_ITEM_COUNT = 9;

    #endregion

    /// <summary>
    /// Set by CoffeeAdPopup before Start; the check and close buttons both call ClosePopup on it.
    /// </summary>
    public CoffeeAdPopup m_CoffeeAdPopup;

    public List<CoffeeAdPopup.InfoData> m_InfoDataList;

    private GameObject m_PopupUIObj;

    private GameObject m_TitleLabelObj;

    private GameObject m_InfoUIObj;
    private GameObject[] m_InfoItemObj;

    private GameObject m_BalloonUIObj;
    private GameObject m_BalloonLabelObj;

    private GameObject m_CheckBtnObj;
    private GameObject m_CheckFGSpriteObj;
    private GameObject m_CheckBtnLabelObj;

    private GameObject m_DetailBtnObj;
    private GameObject m_DetailBtnLabelObj;

    private GameObject m_CloseBtnObj;

    private UILabel m_TitleLabel;
    private UILabel m_BalloonLabel;
    private UILabel m_CheckBtnLabel;
    private UILabel m_DetailBtnLabel;

    private TerritoryData m_TerritoryData;


    #region STATE METHODS ------------------------------------

    void Start() {

        m_TerritoryData = DM.Inst.UserInfoData.CurrTerritoryData;

        FindGameObjects();
        InitScripts();
        SetUIData();
    }

    #endregion

    #region MAIN METHODS ------------------------------------

    private void FindGameObjects()
    {
        m_PopupUIObj = transform.Find("Anchor_MM/Offset/PopupUI").gameObject;

        m_TitleLabelObj = m_PopupUIObj.transform.Find("TitleLabel").gameObject;

        m_InfoUIObj = m_PopupUIObj.transform.Find("InfoUI").gameObject;

        // Every direct child of InfoUI must be named Item1, Item2 and so on; a child count of 3
        // looks up Item1 to Item3, and a missing name makes Find return null and .gameObject
        // throw.
        int childCount = m_InfoUIObj.transform.childCount;

        m_InfoItemObj = new GameObject[childCount];
        for (int i = 0; i < childCount; i++)
        {
            m_InfoItemObj[i] = m_InfoUIObj.transform.Find(string.Format("Item{0}", i + 1)).gameObject;
        }

        m_BalloonUIObj = m_PopupUIObj.transform.Find("BalloonUI").gameObject;
        m_BalloonLabelObj = m_BalloonUIObj.transform.Find("BalloonLabel").gameObject;

        m_CheckBtnObj = m_PopupUIObj.transform.Find("CheckBtn").gameObject;
        m_CheckFGSpriteObj = m_CheckBtnObj.transform.Find("Check/FGSprite").gameObject;
        m_CheckBtnLabelObj = m_CheckBtnObj.transform.Find("BtnLabel").gameObject;

        m_DetailBtnObj = m_PopupUIObj.transform.Find("DetailBtn").gameObject;
        m_DetailBtnLabelObj = m_DetailBtnObj.transform.Find("BtnLabel").gameObject;

        m_CloseBtnObj = m_PopupUIObj.transform.Find("CloseBtn").gameObject;

        m_TitleLabel = m_TitleLabelObj.GetComponent<UILabel>();
        m_BalloonLabel = m_BalloonLabelObj.GetComponent<UILabel>();
        m_CheckBtnLabel = m_CheckBtnLabelObj.GetComponent<UILabel>();
        m_DetailBtnLabel = m_DetailBtnLabelObj.GetComponent<UILabel>();

        // The balloon starts hidden at scale zero so PopupBalloonEffect can grow it from nothing.
        m_CheckFGSpriteObj.SetActive(false);
        m_BalloonUIObj.SetActive(false);
        m_BalloonUIObj.transform.localScale = Vector3.zero;
    }


    private void InitScripts()
    {
        GL.Inst.InstallButtonMsg(m_CheckBtnObj, gameObject, "OnCheckBtnClick");

        GL.Inst.InstallButtonMsg(m_DetailBtnObj, gameObject, "OnDetailBtnClick");

        GL.Inst.InstallButtonMsg(m_CloseBtnObj, gameObject, "OnCloseBtnClick");
    }


    private void SetUIData()
    {
        m_TitleLabel.text = GL.Inst.LocalStringMgr.GetPopupTitle(GLEnum.PopupType.CoffeeAdPopup);
        m_CheckBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CoffeeADNextNotice);
        m_DetailBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.CoffeeADDetail);
        m_BalloonLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.CoffeeADMessage);

        GameObject infoItemObj = null;
        UILabel titleLabel = null;
        UILabel priceLabel = null;

        CoffeeAdPopup.InfoData infoData;
        for (int i = 0, cnt = m_InfoItemObj.Length; i < cnt; i++)
        {
            infoItemObj = m_InfoItemObj[i];

            // The list is indexed by item position, so it needs at least as many entries as there
            // are item objects; a shorter list throws, extra entries are ignored, and a null entry
            // leaves that item's labels untouched.
            infoData = m_InfoDataList[i];


            if (infoItemObj != null && infoData != null)
            {
                titleLabel = infoItemObj.transform.Find("InfoLabel").GetComponent<UILabel>();
                priceLabel = infoItemObj.transform.Find("PriceLabel").GetComponent<UILabel>();


                titleLabel.text = infoData.Title;
                priceLabel.text = infoData.Price;
            }
        }


        ShowPopupEffect();
    }

    private void ShowPopupEffect()
    {
        StartCoroutine(PopupBalloonEffect());
    }

    private IEnumerator PopupBalloonEffect()
    {
        // Waits 0.3 seconds of scaled game time before the balloon appears.
        yield return new WaitForSeconds(0.3f);

        float effectTime = 0.25f;
        Vector3 sizeVec = new Vector3(1.2f, 1.2f, 1.2f);

        TweenScale tw1 = m_BalloonUIObj.AddComponent<TweenScale>();
        tw1.from = Vector3.zero;
        tw1.to = sizeVec;
        tw1.duration = effectTime;
        tw1.method = UITweener.Method.EaseIn;
        tw1.ignoreTimeScale = false;

        // The second tween waits out the first one's 0.25 seconds, then shrinks from 1.2 to 1 over
        // about 0.083 seconds, giving an overshoot that settles at full size about 0.33 seconds
        // after the tweens start.
        TweenScale twX2 = m_BalloonUIObj.AddComponent<TweenScale>();
        twX2.from = sizeVec;
        twX2.to = Vector3.one;
        twX2.delay = effectTime;
        twX2.duration = effectTime / 3f;
        twX2.method = UITweener.Method.EaseOut;
        twX2.ignoreTimeScale = false;


        // Activated only after both tweens are configured, so they start together from scale zero.
        m_BalloonUIObj.SetActive(true);
    }

    #endregion

    #region CALL BACK METHODS ------------------------------------

    private void OnCheckBtnClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot,
                                         GLEnum.GlobalSound.EFM_ButtonNormal);


        // Stores the check date in config; the check mark is then switched on just before the
        // popup closes.
        DM.Inst.ConfigData.SetCoffeeLastCheckDate();

        m_CheckFGSpriteObj.SetActive(true);


        m_CoffeeAdPopup.ClosePopup();
    }

    private void OnDetailBtnClick()
    {
        List<ShopItemData> shopItemList = DM.Inst.GetShopItemList(GLEnum.ShopItemType.CoffeePackage);

        // Stays 0 when no package qualifies, and then 0 is what goes into the URL.
        int itemShopData = 0;
        foreach (ShopItemData shopItemData in shopItemList)
        {
            if(!m_TerritoryData.IsHideItem(shopItemData.ID))
            {
                // An item qualifies when its own ID is not hidden and it either has no show
                // condition (-1) or the item named by ShowConditionID is hidden; if ID 10 is
                // hidden and ID 11 is visible with condition 10, ID 11 is picked. The loop stops
                // at the first match in list order.
                if(shopItemData.ShowConditionID == -1 || m_TerritoryData.IsHideItem(shopItemData.ShowConditionID))
                {
                    itemShopData = shopItemData.ID;
                    break;
                }
            }
        }


        // The localized CoffeeADOpenURL message, formatted with the chosen ID, is the URL that
        // gets opened.
        GL.Inst.OpenCustomURL(GL.Inst.LocalStringMgr.GetMessageString(
            GLEnum.MessageStringType.CoffeeADOpenURL, itemShopData.ToString()));
    }

    private void OnCloseBtnClick()
    {
        m_CoffeeAdPopup.ClosePopup();
    }

    #endregion
}
