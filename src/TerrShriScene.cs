using System;

public class TerrShriScene : FadableScene
{
    protected Action m_ResUpdateCallBack = null;

    public Action ResUpdateCallBack
    {
        set { m_ResUpdateCallBack = value; }
        get { return m_ResUpdateCallBack; }
    }

    public override void LoadScene()
    {
        base.LoadScene();
        // The action handler is registered on load and must be unregistered in DestroyScene, or
        // the chat manager keeps calling into a destroyed scene.
        GL.Inst.ChattingMgr.RegAction(GLEnum.ChattingMessageClass.ActionCheck, KingdomActionCheck);
    }

    public override void DestroyScene()
    {
        // Unregister before the base teardown so no action check fires during destruction.
        GL.Inst.ChattingMgr.UnregAction(GLEnum.ChattingMessageClass.ActionCheck, KingdomActionCheck);

        base.DestroyScene();
    }

    protected override void OnFadeInEnd()
    {
        GL.Inst.ShowCrackLog();

        var terData = DM.Inst.UserInfoData.CurrTerritoryData;
        // 히어로 속성 변경 팝업 
        if (terData.IsHeroAttrDataExist == true)
        {
            terData.OpenHeroAttrTransPopup();
        }

        // The cash shop tab is queued only when purchase data exists and a market is set.
        if (DM.Inst.ConfigData.IsPurchaseData && GL.Inst.ClientMarket != GLEnum.MarketType.None)
        {
            var shopPopup = GL.Inst.PopupMgr.EnqueuePopup<ShopItemListPopup>();
            shopPopup.ActiveTab = GLEnum.ShopItemTabType.Cash;
        }

        TerritoryData territoryData = DM.Inst.UserInfoData.CurrTerritoryData;

        territoryData.SklllNotifyMgr.CheckHeroNewSkill();
        territoryData.SetNewHeroItemUIData();

        DM.Inst.UserInfoData.CheckDailyAttendance(false);

        if (territoryData.IsShrine)
        {
            GL.Inst.HttpNetMgr.ShrineExplorationList((CommonCBData cbData) =>
            {
                ShrineExplorationListCallBack(cbData);
            });
        }


        //NOTE: 현재 진행중인 영지 들어오면 서버콜 태우자.
        KingdomData.LandData land = DM.Inst.UserInfoData.GetUserTerrKLandData(territoryData.TerritoryID);
        // No kingdom land entry for this territory means local data is stale, so the territory
        // list is refetched behind a loading popup.
        if (land == null)
        {
            GL.Inst.ShowLoadingPopup();
            GL.Inst.HttpNetMgr.TerritoryList((CommonCBData cbData) => 
            {
                TerritoryListCallBack(cbData);
            });
        }
        territoryData.ShowTargetHeroInfo();
    }

    private void KingdomActionCheck()
    {
        GL.Inst.HttpNetMgr.KingdomActionCheck((CommonCBData cbData) => {
            KingdomActionCheckCallBack(cbData);
        }, true);
    }

    private void ShrineExplorationListCallBack(CommonCBData cbData)
    {
    }

    private void TerritoryListCallBack(CommonCBData cbData)
    {
        // The loading popup is hidden only when the response passes the common check.
        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            GL.Inst.HideLoadingPopup();
        }
    }

    private void KingdomActionCheckCallBack(CommonCBData cbData)
    {
    }
}
