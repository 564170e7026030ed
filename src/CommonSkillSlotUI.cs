using UnityEngine;

/// <summary>
/// Info bubble of a hero skill, shown at m_Position (a world position) with the skill's icon,
/// name and description; a click on it closes it. m_HeroSkillData and m_Position must be set
/// before the object wakes.
/// </summary>
[AddComponentMenu("Project/Popup/Common/CommonSkillSlotUI")]
public class CommonSkillSlotUI : MonoBehaviour
{
	public HeroSkillData	m_HeroSkillData;
	public Vector3			m_Position;

	void Awake()
	{
		GameObject bgSpriteObj = transform.Find("BGSprite").gameObject;
		UISprite iconSprite = transform.Find("IconSprite").GetComponent<UISprite>();
		UILabel nameLabel = transform.Find("LabelOffset/NameLabel").GetComponent<UILabel>();
		UILabel descLabel = transform.Find("LabelOffset/DescLabel").GetComponent<UILabel>();

		transform.position = m_Position;

		iconSprite.atlas = GL.Inst.LoadResMgrHeroSkillIconAtlas();
		iconSprite.spriteName = m_HeroSkillData.ProfileSpriteName;
		nameLabel.text = m_HeroSkillData.Name;
		descLabel.text = m_HeroSkillData.Description;

		GL.Inst.InstallButtonMsg(bgSpriteObj, gameObject, "OnCloseClick");
	}

	private void OnCloseClick()
	{
		Destroy(gameObject);
	}
}
