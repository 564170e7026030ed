/// <summary>
/// Handler of the main menu buttons. MainButtonUI finds the method "OnBtn" + button name + "Click" on
/// the handler by reflection.
/// </summary>
public interface IMainButtonHndr
{
	void OnBtnTerritoryClick();
	void OnBtnKingdomClick();
	void OnBtnWorldClick();
	void OnBtnBuildingClick();
	void OnBtnHeroClick();
	void OnBtnMilitaryClick();
	void OnBtnTradeClick();
	void OnBtnGuildClick();
	void OnBtnRankingClick();
	void OnBtnCollectionClick();
	void OnBtnShopClick();
	void OnBtnOptionClick();
	void OnBtnQuickClick();
}
