/*
 * Shows a blinking ghost of a chosen building on an empty land. Start finds the child
 * BuildingSprite and gives it the level-1 sprite of m_SelectedBuilding. Each Update adds the
 * elapsed time and recomputes two alphas, fading the preview in while the land decoration fades
 * out. The owner must set m_SelectedBuilding and m_LandDecoSprite before Start runs, and OnDestroy
 * gives the decoration its full alpha back.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

[AddComponentMenu("Project/Scenes/TerritoryScene/UI/BuildingPreviewUI")]
public class BuildingPreviewUI : MonoBehaviour 
{
    private const float PREVIEW_BUILDING_ALPHA_MIN = 0.2f;
    private const float PREVIEW_BUILDING_ALPHA_MAX = 0.7f;
    private const float PREVIEW_BLINK_DURATION = 2.0f;
    
    
    public UISprite m_LandDecoSprite;
    public BuildingData m_SelectedBuilding;
    public bool m_IgnoreTimeScale;

    private GameObject m_PreviewBuildingSpriteObj;

    private UISprite m_PreviewBuildingSprite;
    private float m_PreviewBuildingDeltaTime;

    private RealTimeDeltaCalc m_RealTimeDelta;
    
    // initializer
    private void Start()
    {
        m_PreviewBuildingDeltaTime = 0.0f;
        
        m_RealTimeDelta = new RealTimeDeltaCalc();
        m_RealTimeDelta.StartCalc();
                
        FindGameObjects();
        StartPreview();
    }
    // update by actual time
    private void Update()
    {
        // When m_IgnoreTimeScale is set, real elapsed time from RealTimeDeltaCalc replaces the
        // scaled Time.deltaTime, so a zero timescale does not freeze the blink.
        m_PreviewBuildingDeltaTime += m_IgnoreTimeScale ? m_RealTimeDelta.UpdateRealTimeDelta() : Time.deltaTime;

        UpdatePreview();
    }
    
    private void OnDestroy()
    {
        SetSpriteAlpha(m_LandDecoSprite, 1.0f);
    }
    
    
    //----------------------Animation preview------------------------//
    private void FindGameObjects()
    {
        m_PreviewBuildingSpriteObj = transform.Find("BuildingSprite").gameObject;
        m_PreviewBuildingSprite = m_PreviewBuildingSpriteObj.GetComponent<UISprite>();
    }
    
    private void StartPreview()
    {
        m_PreviewBuildingSprite.spriteName = SNConst.GetBLDGSpriteNameLV(m_SelectedBuilding.BuildingType, 1);
        SetSpriteAlpha(m_PreviewBuildingSprite, PREVIEW_BUILDING_ALPHA_MIN);
    }
    
    private void UpdatePreview()
    {
        // Phase in [0,1) of a 2-second cycle: at 3.0 s, 3.0 / 2.0 = 1.5 and % 1 gives 0.5.
        float delta = m_PreviewBuildingDeltaTime / PREVIEW_BLINK_DURATION % 1.0f;
        
        // sin(pi * phase) runs 0 to 1 and back to 0, so the preview alpha goes 0.2 up to 0.7 and
        // back, peaking one second into each cycle.
        float previewBuildingAlpha = PREVIEW_BUILDING_ALPHA_MIN + 0.5f * Mathf.Sin( Mathf.PI * delta);
        
        SetSpriteAlpha(m_PreviewBuildingSprite, previewBuildingAlpha);
        // The decoration moves opposite to the preview: at phase 0 it is 1 − 0.2 − 0.2 = 0.6, and
        // at the peak it is 1 − 0.7 − 0.2 = 0.1.
        SetSpriteAlpha(m_LandDecoSprite, 1.0f - previewBuildingAlpha - PREVIEW_BUILDING_ALPHA_MIN);
    }
    
    private void SetSpriteAlpha(UISprite sprite, float alpha)
    {
        Color color = sprite.color;
        color.a = alpha;
        sprite.color = color;
    }
    
    
}
