/*
 * Drives the animated sprite of a crack land. It hides the sprite outside the normal state and
 * copies the base building sprite name to the animation prefix and the shield sprite.
 */
using UnityEngine;

public class KingdomLandCrackUI : KingdomLandUI
{
    private UISpriteAnimation m_BuildingSpriteAnim;

    public KingdomLandCrackUI()
    {
    }

    protected override void FindGameObjects()
    {
        base.FindGameObjects();
        m_BuildingSpriteAnim = m_BuildingSpriteObj.GetComponent<UISpriteAnimation>();
    }

    protected override void UpdateLandUI() 
    {
        base.UpdateLandUI();

        bool isNormalState = m_LandData.IsNormalState;
        m_BuildingSpriteObj.SetActive(isNormalState);

        // Animation Sprite는 normal의 sprite name 와 비교해서 바꿔줌
        m_BuildingSpriteAnim.namePrefix = m_BuildingSprite.spriteName;
        m_ShieldSprite.spriteName = m_BuildingSprite.spriteName;

        // Big cracks animate at 25 frames per second, and every other crack land type at 30.
        if (m_LandData.LandType == GLEnum.KingdomLandType.BigCrack)
        {
            m_BuildingSpriteAnim.framesPerSecond = 25;
        }
        else 
        {
            // Big Crack in schedule 일때는 조금 속도를 빠르게
            m_BuildingSpriteAnim.framesPerSecond = 30;
        }
    }
}
