/// <summary>
/// Marks a virtual (satellite) land: it finds the AttackUI and DefenceUI children and hides them,
/// ignores clicks and land refreshes, and sends both initialization and action updates to
/// UpdateAttackUI.
/// </summary>
public class KingdomLandVirtualUI : KingdomLandUI
{
    protected override void FindGameObjects()
    {
        m_AttackUISrcObj = transform.Find("AttackUI").gameObject;
        m_DefenceUISrcObj = transform.Find("DefenceUI").gameObject;

        m_AttackUISrcObj.SetActive(false);
        m_DefenceUISrcObj.SetActive(false);
    }

    protected override void OnClick() { }

    protected override void UpdateLandUI() { }

    protected override void InitLandUI()
    {
        UpdateAttackUI();
    }

    public override void UpdateActionUIData()
    {
        UpdateAttackUI();
    }
}
