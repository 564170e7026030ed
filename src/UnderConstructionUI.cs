/*
 * Draws the under-construction overlay on a territory building and plays the finishing transition.
 * Awake caches the child widgets, starts the looping build noise and hides the real building
 * sprite. Until FadeOut is set, outside code drives ProgressValue and ProgressTime, and Update
 * plays the hammer sound when the animation reaches its hammer frame. Once FadeOut is true, the
 * overlay cross-fades into the building over FADEOUT_DURATION, then restores the land's building
 * effects and destroys itself.
 */
using UnityEngine;
using System;

/// <summary>
/// 지역 건물 건설중 UI
/// 진행도에 따른 건설 과정 및 건설 완료 로직만 있다
/// </summary>
[AddComponentMenu("Project/Scenes/TerritoryScene/UI/UnderConstructionUI")]
public class UnderConstructionUI : MonoBehaviour
{
    /// <summary>
    /// m_LandUI must be assigned before Awake, because StartConstruction calls it without a null
    /// check. A null m_BuildingSprite is tolerated by SetSpriteAlpha.
    /// </summary>
    public TerritoryLandUI m_LandUI;
    public UISprite m_BuildingSprite;
    /// <summary>
    /// When true, fade-out time comes from RealTimeDeltaCalc instead of Time.deltaTime.
    /// </summary>
    public bool m_IgnoreTimeScale;

    // 건설 진행 초기 알파값
    private const float CONSTRUCT_START_ALPHA = 0.8f;
    // 건설 종료 시 서서히 사라지는 연출 시간
    private const float FADEOUT_DURATION = 0.5f;
    // 망치 이펙트 재생 프레임
    private const int HAMMER_EFM_FRAME = 10;

    private GameObject m_AnimationObj;
    private GameObject m_ConstructSpriteObj;
    private GameObject m_ProgressBarObj;
    private GameObject m_TimeLabelObj;
    private GameObject m_DustParticleObj;

    private UISpriteAnimation m_Animation;
    private UISprite m_AnimationSprite;
    private UISprite m_ConstructSprite;
    private UISlider m_ProgressBar;
    private UILabel m_TimeLabel;

    /// <summary>
    /// Seconds elapsed since StartFadeOut, which resets it to zero.
    /// </summary>
    private float m_FadeOutDeltaTime;
    private RealTimeDeltaCalc m_RealTimeDelta;

    private bool m_FadeOut;
    /// <summary>
    /// Separates the first frame after FadeOut is set, which only calls StartFadeOut, from the
    /// later frames that advance the fade.
    /// </summary>
    private bool m_FadeOutStarted;

    /// <summary>
    /// A latch that keeps the hammer sound to one play while the animation stays on the hammer
    /// frame over several Updates.
    /// </summary>
    private bool m_ConstructEFMPlaying;

    // Use this for initialization
    void Awake()
    {
        m_FadeOutDeltaTime = 0.0f;
        m_RealTimeDelta = new RealTimeDeltaCalc();

        m_FadeOut = false;
        m_FadeOutStarted = false;

        m_ConstructEFMPlaying = false;

        FindGameObjects();
        // The widgets must be found first, because StartConstruction sets alpha on the cached
        // sprites.
        StartConstruction();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_FadeOut)
        {
            if (m_FadeOutStarted)
            {
                m_FadeOutDeltaTime += m_IgnoreTimeScale ? m_RealTimeDelta.UpdateRealTimeDelta() : Time.deltaTime;

                // The last step is clamped: an accumulated 0.52 is passed as 0.5, so the overlay
                // reaches exactly 0 and the building exactly 1 before destruction.
                if (m_FadeOutDeltaTime < FADEOUT_DURATION)
                {
                    UpdateFadeOut(m_FadeOutDeltaTime);
                }
                else
                {
                    UpdateFadeOut(FADEOUT_DURATION);
                    EndFadeOut();
                }
            }
            else
            {
                // Time accumulation begins on the frame after this one.
                m_FadeOutStarted = true;
                StartFadeOut();
            }
        }
        else
        {
            UpdateConstruction();
        }
    }

    public float ProgressValue
    {
        set
        {
            if (m_ProgressBar != null)
            {
                m_ProgressBar.value = value;
                // Alpha rises linearly from 0.8 to 1 with progress, so a value of 0.5 gives 0.9.
                // If the progress bar is missing, neither value nor alpha changes.
                SetChildrenAlpha(CONSTRUCT_START_ALPHA + (1 - CONSTRUCT_START_ALPHA) * value);
            }
        }
    }

    public TimeSpan ProgressTime
    {
        set
        {
            if (m_TimeLabel != null)
            {
                m_TimeLabel.text = StringUtil.GetBuildTimeString(value);
            }
        }
    }

    public bool FadeOut
    {
        set { m_FadeOut = value; }
    }

    /* =============================================================
     *  Init UI Data
     *  ============================================================= */
    private void FindGameObjects()
    {
        // A missing child path makes Find return null, and reading .gameObject then throws.
        m_AnimationObj = transform.Find("Animation").gameObject;
        m_ConstructSpriteObj = transform.Find("ConstructSprite").gameObject;
        m_ProgressBarObj = transform.Find("ProgressBar").gameObject;
        m_TimeLabelObj = transform.Find("ProgressBar/LabelOffset/TimeLabel").gameObject;
        m_DustParticleObj = transform.Find("DustParticle").gameObject;

        m_Animation = m_AnimationObj.GetComponent<UISpriteAnimation>();
        m_AnimationSprite = m_AnimationObj.GetComponent<UISprite>();

        m_ConstructSprite = m_ConstructSpriteObj.GetComponent<UISprite>();
        m_ProgressBar = m_ProgressBarObj.GetComponent<UISlider>();
        m_TimeLabel = m_TimeLabelObj.GetComponent<UILabel>();
    }

    /* =============================================================
    *  Construction
    *  ============================================================= */
    private void StartConstruction()
    {
        GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.Loop, GLEnum.TerritorySceneSound.EFM_BuildingNoise);

        SetChildrenAlpha(CONSTRUCT_START_ALPHA);
        // The building stays invisible and its land effects stay off until the fade-out brings
        // them back.
        SetSpriteAlpha(m_BuildingSprite, 0);
        m_LandUI.DisableBuildingEffects();
    }
    
    private void UpdateConstruction()
    {
        // The animation can sit on this frame for several Updates, and the latch resets only after
        // it moves off the frame.
        if (m_Animation.frameIndex == HAMMER_EFM_FRAME)
        {
            if (m_ConstructEFMPlaying == false)
            {
                GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.OneShot, GLEnum.TerritorySceneSound.EFM_BuildingHammer);
                m_ConstructEFMPlaying = true;
            }
        }
        else
        {
            m_ConstructEFMPlaying = false;
        }
    }

    /* =============================================================
     *  Destruction
     *  ============================================================= */
    private void StartFadeOut()
    {
        GL.Inst.SoundMgr.StopSceneSound(GLEnum.TerritorySceneSound.EFM_BuildingNoise);
        GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.OneShot, GLEnum.TerritorySceneSound.EFM_BuildingComplete);

        m_FadeOutDeltaTime = 0.0f;
        m_RealTimeDelta.StartCalc();

        // Setting framesPerSecond to zero freezes the animation, so the hammer frame check stops
        // mattering.
        m_Animation.framesPerSecond = 0;
        m_DustParticleObj.SetActive(false);
        m_ProgressBarObj.SetActive(false);

        // The overlay jumps to full alpha before the cross-fade, so the fade always starts from 1
        // whatever the progress was.
        SetChildrenAlpha(1.0f);
        SetSpriteAlpha(m_BuildingSprite, 0);
    }

    private void UpdateFadeOut(float elapsedTime)
    {
        // At 0.25 seconds the ratio is 0.5, so both the overlay and the building are at half
        // alpha.
        float alphaValue = elapsedTime / FADEOUT_DURATION;
        SetChildrenAlpha(1 - alphaValue);
        SetSpriteAlpha(m_BuildingSprite, alphaValue);
    }

    private void EndFadeOut()
    {
        m_LandUI.EnableBuildingEffects();
        // Destroying the whole object also ends Update, so EndFadeOut runs only once.
        Destroy(gameObject);
    }

    private void SetChildrenAlpha(float alpha)
    {
        SetSpriteAlpha(m_AnimationSprite, alpha);
        SetSpriteAlpha(m_ConstructSprite, alpha);
    }

    private void SetSpriteAlpha(UISprite sprite, float alpha)
    {
        // A missing sprite is skipped, so every alpha call is safe to make even when the sprite is
        // absent.
        if (sprite != null)
        {
            Color color = sprite.color;
            color.a = alpha;
            sprite.color = color;
        }
    }
}
