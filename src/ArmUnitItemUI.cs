/*
 * Builds one "+N" increment button of the drill popup, where N is m_UnitPack, set by the owner
 * before the object is activated. Start finds the sprite and label, routes the sprite's click to
 * OnProfileClick by name, and shows an icon and label chosen from m_UnitPack. A click plays a
 * sound and passes m_UnitPack to m_DrillArmUnitClickCallBack.
 */
using System;
using UnityEngine;

/// <summary>
/// <see cref="ArmUnitItemUI"/>
/// </summary>
[AddComponentMenu("Project/Popup/ArmUnitDrillPopup/ArmUnitItemUI")]
public class ArmUnitItemUI : MonoBehaviour
{
    private const long MAX_UNIT_COUNT = 99999999L;

    public Action<long> m_DrillArmUnitClickCallBack;

    public long m_UnitPack;

    private GameObject m_ProfileSpriteObj;

    private GameObject m_ProfileNameLabelObj;

    private UISprite m_ProfileSprite;

    private UILabel m_ProfileNameLabel;

    private void Start()
    {
        FindGameObject();
        InitScripts();
        SetUIData();
    }

    private void FindGameObject()
    {
        m_ProfileSpriteObj = transform.Find("ProfileSprite").gameObject;
        m_ProfileNameLabelObj = transform.Find("LabelOffset/NameLabel").gameObject;
        m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();
        m_ProfileNameLabel = m_ProfileNameLabelObj.GetComponent<UILabel>();
    }

    private void InitScripts()
    {
        GL.Inst.InstallButtonMsg(m_ProfileSpriteObj, base.gameObject, "OnProfileClick");
    }

    private void DoStretch()
    {
        GL.Inst.StretchUIWidget(m_ProfileNameLabel, m_ProfileNameLabel.width);
    }

    private void SetUIData()
    {
        m_ProfileSprite.spriteName = SNConst.GetDrillUnitCountIconSpriteName(m_UnitPack);
        // A pack of 100 gives a label such as +100.
        m_ProfileNameLabel.text = string.Format("+{0}", StringUtil.GetCountString(MAX_UNIT_COUNT, m_UnitPack));
    }

    private void OnProfileClick()
    {
        // Without a callback the click is ignored, and no sound plays.
        if (m_DrillArmUnitClickCallBack != null)
        {
            GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);
            m_DrillArmUnitClickCallBack(m_UnitPack);
        }
    }
}
