/// <summary>
/// Default click handlers for the main menu buttons. Each one plays the shared button sound, then
/// either opens a popup on a fixed starting tab or requests data from the server before switching
/// scene. For a beginner-kingdom user, Kingdom, World and Guild take two steps: a territory-kingdom
/// type check is sent first, and its callback tests CanGoingWorld before going on to the kingdom
/// info request, the world list request or the guild popup. The loading popup shown before a
/// request is hidden by a callback only once CheckNTCommonCBData accepts the response. The methods
/// are public virtual, so a subclass can override single buttons, and MainButtonUI looks them up by
/// name.
/// </summary>
public class MainButtonHndrAdapter : IMainButtonHndr
{
	/// <summary>
	/// World sent with the world list request on the non-beginner path; this class only reads it.
	/// </summary>
	protected int m_WorldID;
	/// <summary>
	/// Kingdom's position in the world list; dividing it by 32 gives the row the world list request
	/// starts from.
	/// </summary>
	protected long m_KingdomAddress;
	/// <summary>
	/// Kingdom asked for by the non-beginner Kingdom button; beginner users get the current
	/// territory's kingdom instead.
	/// </summary>
	protected long m_KingdomID;

	public MainButtonHndrAdapter() : base()
	{
	}

	public virtual void OnBtnTerritoryClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		GL.Inst.PopupMgr.ShowPopup<TerritoryListPopup>();
	}

	public virtual void OnBtnKingdomClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// A beginner-kingdom user does not go straight to the kingdom: the server type check runs
		// first, and CheckTerrKingdomTypeForKingdomCallBack decides whether to continue.
		if (DM.Inst.UserInfoData.IsBeginnerKingdom)
		{
			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.CheckTerrKingdomType(CheckTerrKingdomTypeForKingdomCallBack);
		}
		else
		{
			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.KingdomInfo(m_KingdomID, KingdomInfoCallBack);
		}
	}

	public virtual void OnBtnWorldClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (DM.Inst.UserInfoData.IsBeginnerKingdom)
		{
			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.CheckTerrKingdomType(CheckTerrKingdomTypeForWorldCallBack);
		}
		else
		{
			// The world list is fetched in rows of 32 kingdoms, and integer division picks the row
			// that holds this kingdom, e.g. address 70 / 32 = row 2.
			int kingdomPerRow = 32;
			long addressRow = m_KingdomAddress / kingdomPerRow;

			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.WorldKingdomList(m_WorldID, kingdomPerRow, addressRow, WorldKingdomListCallBack);
		}
	}

	public virtual void OnBtnBuildingClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
	}

	public virtual void OnBtnHeroClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		var popup = GL.Inst.PopupMgr.ShowPopup<HeroActionPopup>();
		popup.ActiveTab = GLEnum.HeroActionType.Management;
	}

	public virtual void OnBtnMilitaryClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		var popup = GL.Inst.PopupMgr.ShowPopup<MilitaryPopup>();
		popup.ActiveTab = GLEnum.MilitaryType.ArmUnitInfo;
	}

	public virtual void OnBtnTradeClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		var popup = GL.Inst.PopupMgr.ShowPopup<DiplomacyPopup>();
		popup.ActiveTab = GLEnum.DiplomacyType.TradeList;
	}

	public virtual void OnBtnGuildClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		if (DM.Inst.UserInfoData.IsBeginnerKingdom)
		{
			GL.Inst.ShowLoadingPopup();
			GL.Inst.HttpNetMgr.CheckTerrKingdomType(CheckTerrKingdomTypeForGuildCallBack);
		}
		else
		{
			ShowGuildPopup();
		}
	}

	public virtual void OnBtnRankingClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		
		var popup = GL.Inst.PopupMgr.ShowPopup<RankingListPopup>();
		popup.ActiveTab = GLEnum.RankingListType.Day;
	}

	public virtual void OnBtnCollectionClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		var popup = GL.Inst.PopupMgr.ShowPopup<CollectionPopup>();
		popup.ActiveTab = GLEnum.CollectionType.HeroLevel;
	}

	public virtual void OnBtnShopClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		var popup = GL.Inst.PopupMgr.ShowPopup<ShopItemListPopup>();
		popup.ActiveTab = GLEnum.ShopItemTabType.Cash;
	}

	public virtual void OnBtnOptionClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		var popup = GL.Inst.PopupMgr.ShowPopup<GameOptionPopup>();
		popup.ActiveTab = GLEnum.GameOptionType.Game;
	}

	public virtual void OnBtnQuickClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
		GL.Inst.ShowUnderConstPopup("퀵슬롯");
	}

	void ShowGuildPopup()
	{
		var popup = GL.Inst.PopupMgr.ShowPopup<GuildListPopup>();
		popup.ActiveTab = GLEnum.GuildListType.None;
	}

	/// <summary>
	/// Runs when KingdomInfo returns; the loading popup is hidden and the kingdom scene launched
	/// only if CheckNTCommonCBData accepts the response.
	/// </summary>
	void KingdomInfoCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();
			GL.Inst.SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.KingdomScene, true);
		}
	}

	void WorldKingdomListCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();
			GL.Inst.SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.WorldScene, true);
		}
	}

	void CheckTerrKingdomTypeForKingdomCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			// If CanGoingWorld fails, the loading popup is hidden and nothing else happens. On
			// success the popup stays up for the KingdomInfo request, which uses the current
			// territory's kingdom rather than m_KingdomID.
			if (DM.Inst.UserInfoData.CanGoingWorld())
			{
				GL.Inst.HttpNetMgr.KingdomInfo(DM.Inst.UserInfoData.CurrTerritoryData.KingdomID, KingdomInfoCallBack);
			}
			else
			{
				GL.Inst.HideLoadingPopup();
			}
		}
	}

	void CheckTerrKingdomTypeForWorldCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			if (DM.Inst.UserInfoData.CanGoingWorld())
			{
				// Same row arithmetic as the non-beginner path, but with the current territory's
				// world ID.
				int kingdomPerRow = 32;
				long addressRow = m_KingdomAddress / kingdomPerRow;
				GL.Inst.HttpNetMgr.WorldKingdomList(DM.Inst.UserInfoData.CurrTerritoryData.WorldID, kingdomPerRow, addressRow, WorldKingdomListCallBack);
			}
			else
			{
				GL.Inst.HideLoadingPopup();
			}
		}
	}

	void CheckTerrKingdomTypeForGuildCallBack(CommonCBData cbData)
	{
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			// No further request follows, so the loading popup is hidden before the guild popup
			// may open.
			GL.Inst.HideLoadingPopup();

			if (DM.Inst.UserInfoData.CanGoingWorld())
			{
				ShowGuildPopup();
			}
		}
	}
}
