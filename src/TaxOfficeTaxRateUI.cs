/*
 * Tax rate row of the tax office contents. The base locates the anchor offsets, and FindGameObject
 * looks up the labels, slider and button inside them. Awake wires the button and the slider's
 * change event and sets the fixed captions. UpdateUIData shows the kingdom tax rate and places the
 * slider at that rate's position in the trade tax range. The slider position maps back to a
 * rounded rate, which the set button sends to the server. A successful reply redraws the row.
 */
using UnityEngine;

/// <summary>
/// Tax rate panel of the tax office popup: the current shrine tax rate and a slider between the
/// territory's minimum and maximum rate; the set button sends the chosen rate to the server.
/// </summary>
public class TaxOfficeTaxRateUI : PopupCommonItemUIBase
{
	public TaxOfficeInfoPopupContentsUI	m_ContentsUI;
	public TerritoryData				m_TerritoryData;

	private GameObject	m_SetBtnObj;
	private UISlider	m_RateSlider;
	private UILabel		m_TitleLabel;
	private UILabel		m_CurrentRateLabel;
	private UILabel		m_SelectRateLabel;
	private UILabel		m_SetBtnLabel;

	protected override void Awake()
	{
		// The objects used below must already be found when base.Awake returns.
		base.Awake();

		GL.Inst.InstallButtonMsg(m_SetBtnObj, gameObject, "OnSetBtnClick");
		// Each change of the slider value calls OnSliderValueChange, which refreshes the
		// selected-rate label.
		m_RateSlider.onChange = GL.Inst.GetEventDelegateList(this, "OnSliderValueChange");

		m_TitleLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ShrineTaxRate);
		m_SetBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
	}

	protected override void FindGameObject()
	{
		base.FindGameObject();

		Transform offset = m_AnchorLOffsetObj.transform;
		m_TitleLabel = offset.Find("LabelOffset/TitleLabel").GetComponent<UILabel>();
		m_CurrentRateLabel = offset.Find("LabelOffset/CurrentRateLabel").GetComponent<UILabel>();
		m_SelectRateLabel = offset.Find("LabelOffset/SelectRateLabel").GetComponent<UILabel>();
		m_RateSlider = offset.Find("RateSlider").GetComponent<UISlider>();
		m_SetBtnObj = m_AnchorROffsetObj.transform.Find("SetBtn").gameObject;
		m_SetBtnLabel = m_SetBtnObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
	}

	public void UpdateUIData()
	{
		float rate = m_TerritoryData.KingdomTaxRate;
		m_CurrentRateLabel.text = string.Format(GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.ShrineTaxRateCurrent), StringUtil.GetPercentString(rate, 1));

		float range = m_TerritoryData.TradeTaxRateMax - m_TerritoryData.TradeTaxRateMin;
		// The rate becomes a 0..1 slider position. For example, with min 0.05, max 0.25 and rate
		// 0.10: (0.10 - 0.05) / 0.20 = 0.25. A zero or negative range gives 0 and avoids dividing
		// by zero, and Clamp01 puts a rate outside the range at an end of the slider.
		m_RateSlider.value = (range <= 0f) ? 0f : Mathf.Clamp01((rate - m_TerritoryData.TradeTaxRateMin) / range);
		// This is called directly so the selected-rate label matches the new slider position.
		OnSliderValueChange();
	}

	private float SelectedRate
	{
		get
		{
			// Whole tenths of a percent between the minimum and maximum rate.
			float min = m_TerritoryData.TradeTaxRateMin;
			// Worked example: min 0.05, max 0.25, slider 0.333 gives 0.05 + 0.20 * 0.333 = 0.1166.
			// That rounds to Round(116.6) / 1000 = 0.117.
			float rate = min + (m_TerritoryData.TradeTaxRateMax - min) * m_RateSlider.value;
			return Mathf.Round(rate * 1000f) / 1000f;
		}
	}

	private void OnSliderValueChange()
	{
		m_SelectRateLabel.text = StringUtil.GetPercentString(SelectedRate, 1);
	}

	private void OnSetBtnClick()
	{
		GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

		// The loading popup covers the screen until the reply; the callback hides it.
		GL.Inst.ShowLoadingPopup();
		GL.Inst.HttpNetMgr.SetShrineTaxRate(SelectedRate, SetShrineTaxRateCallBack);
	}

	private void SetShrineTaxRateCallBack(CommonCBData cbData)
	{
		// The loading popup is hidden and the reply read only when the common check passes.
		if (GL.Inst.CheckNTCommonCBData(cbData))
		{
			GL.Inst.HideLoadingPopup();

			SetShrineTaxRateCBData realCBData = cbData as SetShrineTaxRateCBData;
			// On SUCCESS the row is redrawn from m_TerritoryData. Any other code shows the generic
			// alert.
			if (realCBData.ChangeResCode == (int)Project.Network.Http.SET_SHRINE_TAXRATE_RESULT_CODE.SUCCESS)
				UpdateUIData();
			else
				GL.Inst.ShowNoResCodeAlertPopup();
		}
	}
}
