/*
 * Runs one battle unit's profile card: it finds its child widgets, fills in the portrait, HP label
 * and gauge from a BattleUnitData, places the card in a slot worked out from m_PositionIndex, and
 * animates the card in, between slots and out. Awake calls FindGameObject, SetUIData,
 * UpdateDataUI, SetPosition and FirstAppear in that order, then attaches the shout, weapon and hit
 * effect components and passes them the widgets they animate. ResetShow repeats the data and
 * placement steps when a card is reused for new data. The alpha and scale animations are
 * coroutines that take one step every TIME_GAP seconds until they pass their target.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Awake reads m_AttackFlag, m_BattleUnitData, the point objects and the atlas dictionary, so
/// whoever creates the card must assign these public fields before Awake runs, for example while
/// the GameObject is still inactive.
/// </summary>
public class BattleUnitProfileUI : MonoBehaviour 
{
    /// <summary>
    /// GetPositionAndScale uses this as the line length: the slot offset modulo 5 gives the column
    /// within a line, and integer division by 5 gives the line.
    /// </summary>
    private const int				UNIT_PER_LINE	= 5;
    private const float				UNIT_GAP_X		= 30;				// 유닛 사이간격 X
    private const float				UNIT_GAP_W		= 0.25f;			// 유닛 사이간격 W(횡증가)
    private const float				UNIT_GAP_H		= 1.14f;			// 유닛 사이간격 H(종증가)
    private const float				UNIT_GAP_LAST_W	= 0.88f;			// 유닛 사이간격 W(횡증가-last전용)
    private const float				TIME_GAP		= 0.05f;			// 시간 간격 0.05초 
    /// <summary>
    /// Passed as the cap to StringUtil.GetCountString together with the HP each time the label is
    /// written.
    /// </summary>
    private const long              MAX_COUNT		= 9999999;
    
    public BattleUnitData     m_BattleUnitData;
    public GLEnum.BattleAttackFlag m_AttackFlag;
    public Dictionary<string, UIAtlas>  m_BattleHeroProfileAtlasDict;
    public Action<GLEnum.ArmSectionType,long>     m_ReduceUnitDataCallBack;
    public Action<BattleUnitProfileUI>  m_DestroyUnitCallBack;
    /// <summary>
    /// Slot 0 is the main point. A value equal to m_LastPositionIndex is the last point. Any other
    /// value is stacked out from the start point.
    /// </summary>
    public int                  m_PositionIndex;
    public int                  m_LastPositionIndex;
    /// <summary>
    /// Only handed on to the weapon effect in InitScripts.
    /// </summary>
    public int                  m_CreateDepth;            
    public GameObject           m_MainPointObj;
    public GameObject           m_StartPointObj;
    public GameObject           m_LastPointObj;     
    public GameObject           m_CenterPointObj;
    public GameObject           m_EffectParentObj;

    private GameObject			m_ProfileUIObj;
    private GameObject			m_ProfileObj;
    private GameObject			m_ProfileSpriteObj;
    private GameObject			m_ProfileFGSpriteObj;
    private GameObject			m_ProfileNameLabelObj;
    private GameObject			m_GaugeBGSpriteObj;
    private GameObject			m_RedBGSpriteObj;
    private GameObject			m_NameBGSpriteObj;

    private GameObject			m_EffectUIObj;
    private GameObject			m_ShoutEffectObj;
    private GameObject			m_WeaponEffectUIObj;
    private GameObject          m_HitEffectUIObj;

    private UISprite			m_ProfileSprite;
    private UISprite			m_ProfileFGSprite;
    private UISprite			m_GaugeBGSprite;
    private UISprite			m_RedBGSprite;
    private UISprite			m_NameBGSprite;
    private UILabel				m_ProfileNameLabel;

    private UIAtlas             m_BattleUnitProfileAtlas;

    private TweenPosition		m_TweenPos;

    private BattleUnitShoutEffect m_BattleUnitShoutEffect;
    private BattleUnitWeaponEffect m_BattleUnitWeaponEffect;
    private BattleUnitHitEffect m_BattleUnitHitEffect;

    private Vector3	            m_CurProfileScale;

    /// <summary>
    /// Filled only for the Unit type in SetUIData. While it is null or empty, GetWeaponType returns
    /// None.
    /// </summary>
    private List<GLEnum.WeaponType>		m_WeaponTypeList;

    // 기존 Depth 정보 저장
    private int                 m_DefaultProfileDepth;

    //==================================================================//
    //	Default Func
    //==================================================================//   
    void Awake()
    {
        m_WeaponTypeList = null;
        m_CurProfileScale = Vector3.one;

        // The widget lookups must come first, because every later step writes through these
        // references.
        FindGameObject();

        SetUIData();       
        UpdateDataUI();

        // SetPosition must run before FirstAppear, because FirstAppear takes the current
        // localPosition as the slide's end point and moves the start point away from it.
        SetPosition();
        FirstAppear();

        // The effect scripts are added last, and the weapon effect copies the tween's target (the
        // final localPosition) rather than the slide-in start point.
        InitScripts();
    }

    //==================================================================//
    //	Init
    //==================================================================//       
    // ResetShow
    public void ResetShow()
    {
        // The hit effect holds its own reference, so it is refreshed in case m_BattleUnitData was
        // replaced. ResetShow only works after Awake, because the effect components are created
        // there and InitScripts is not run again.
        m_BattleUnitHitEffect.m_BattleUnitData = m_BattleUnitData;

        SetUIData();        
        UpdateDataUI();

        SetPosition();
        FirstAppear();
    }

     // UpdateDataUI
    public void UpdateDataUI()
    {
        // A HeroID above -1 marks a hero. The main hero's portrait from
        // m_BattleHeroProfileAtlasDict replaces the sprite that SetUIData chose, but only when
        // both names are non-empty and the atlas key exists. Otherwise the earlier sprite stays.
        if( m_BattleUnitData.HeroID > -1 )                      // HeroUnit
        {
            string _ProfileSpriteName = null;
            string _ProfileSpriteString = null;
            m_BattleUnitData.GetMainHeroProfileInfo(out _ProfileSpriteName,out _ProfileSpriteString);           
            
            if( !string.IsNullOrEmpty(_ProfileSpriteName) && !string.IsNullOrEmpty(_ProfileSpriteString) &&
                    m_BattleHeroProfileAtlasDict.ContainsKey(_ProfileSpriteName) )
            {
                m_ProfileSprite.atlas = m_BattleHeroProfileAtlasDict[_ProfileSpriteName];               
                m_ProfileSprite.spriteName = _ProfileSpriteString;
            }             
        }  
        
        m_ProfileNameLabel.text = StringUtil.GetCountString(MAX_COUNT, m_BattleUnitData.HP);        
        // Both bars get the same fill. SetPosition and UpdatePosition show only one of them,
        // depending on the slot.
        m_GaugeBGSprite.fillAmount = m_BattleUnitData.progress;
        m_RedBGSprite.fillAmount = m_BattleUnitData.progress;
    }

    // FindGameObject
    private void FindGameObject()
    {
        // Profile
        m_ProfileUIObj = transform.Find("ProfileUI").gameObject;
        // The child paths are fixed. If one is missing, Find returns null and the .gameObject
        // access throws.
        m_ProfileObj = m_ProfileUIObj.transform.Find("Profile").gameObject;
        m_ProfileSpriteObj = m_ProfileObj.transform.Find("ProfileSprite").gameObject;
        m_ProfileFGSpriteObj = m_ProfileSpriteObj.transform.Find("FGSprite").gameObject;        
        m_GaugeBGSpriteObj = m_ProfileObj.transform.Find("GaugeBGSprite").gameObject;
        m_RedBGSpriteObj = m_ProfileObj.transform.Find("RedBGSprite").gameObject;
        m_NameBGSpriteObj = m_ProfileObj.transform.Find("NameBGSprite").gameObject;
        m_ProfileNameLabelObj = m_ProfileObj.transform.Find("LabelOffset/NameLabel").gameObject;

        // EffectUI        
        m_EffectUIObj = transform.Find("EffectUI").gameObject;
        m_ShoutEffectObj = m_EffectUIObj.transform.Find("ShoutEffect").gameObject;
        // WeaponUI and HitEffectUI sit under ProfileUI, not under EffectUI, so they move and scale
        // with the profile.
        m_WeaponEffectUIObj = m_ProfileUIObj.transform.Find("WeaponUI").gameObject;
        m_HitEffectUIObj = m_ProfileUIObj.transform.Find("HitEffectUI").gameObject;

        m_ProfileSprite = m_ProfileSpriteObj.GetComponent<UISprite>();        
        m_ProfileFGSprite = m_ProfileFGSpriteObj.GetComponent<UISprite>();
        m_GaugeBGSprite = m_GaugeBGSpriteObj.GetComponent<UISprite>();
        m_RedBGSprite = m_RedBGSpriteObj.GetComponent<UISprite>();
        m_NameBGSprite = m_NameBGSpriteObj.GetComponent<UISprite>();
        m_ProfileNameLabel = m_ProfileNameLabelObj.GetComponent<UILabel>();

        m_TweenPos = transform.GetComponent<TweenPosition>();

        // Attacker cards are mirrored by a 180-degree Y rotation of the portrait and the weapon
        // UI. This matches the sign flips for attackers in FirstAppear and GetPositionAndScale.
        if( m_AttackFlag == GLEnum.BattleAttackFlag.Attacker )
        {
            m_ProfileSpriteObj.transform.localRotation = Quaternion.Euler(0,180,0);            
            m_WeaponEffectUIObj.transform.localRotation = Quaternion.Euler(0,180,0);            
        }
        
        // 기존Depth저장
        m_DefaultProfileDepth = m_ProfileSprite.depth;
    }

    // InitScripts
    private void InitScripts()
    {
        m_BattleUnitShoutEffect = m_ShoutEffectObj.AddComponent<BattleUnitShoutEffect>();
        m_BattleUnitShoutEffect.m_ParentObj = gameObject;
      
        m_BattleUnitWeaponEffect = m_WeaponEffectUIObj.AddComponent<BattleUnitWeaponEffect>();
        m_BattleUnitWeaponEffect.m_ProfileRootObj = gameObject;
        m_BattleUnitWeaponEffect.m_ProfileUIObj = m_ProfileUIObj;
        m_BattleUnitWeaponEffect.m_CenterPointObj = m_CenterPointObj;
        m_BattleUnitWeaponEffect.m_CurPosition = m_TweenPos.to;
        m_BattleUnitWeaponEffect.m_CreateDepth = m_CreateDepth;
        m_BattleUnitWeaponEffect.m_ProfileSprite = m_ProfileSprite;
        m_BattleUnitWeaponEffect.m_ProfileFGSprite = m_ProfileFGSprite;
        m_BattleUnitWeaponEffect.m_NameBGSprite = m_NameBGSprite;
        m_BattleUnitWeaponEffect.m_RedBGSprite = m_RedBGSprite;
        m_BattleUnitWeaponEffect.m_GaugeBGSprite = m_GaugeBGSprite;
        m_BattleUnitWeaponEffect.m_NameLabel = m_ProfileNameLabel;        

        m_BattleUnitHitEffect = m_HitEffectUIObj.AddComponent<BattleUnitHitEffect>();
        m_BattleUnitHitEffect.m_BattleUnitProfileUI = this;
        m_BattleUnitHitEffect.m_ParentObj = m_EffectParentObj;
        m_BattleUnitHitEffect.m_ProfileUIObj = gameObject;
        m_BattleUnitHitEffect.m_ProfileObj = m_ProfileObj;
        m_BattleUnitHitEffect.m_BattleUnitData = m_BattleUnitData;
        m_BattleUnitHitEffect.m_HitPointLabel = m_ProfileNameLabel;
        m_BattleUnitHitEffect.m_DestroyUnitCallBack = m_DestroyUnitCallBack;
    }

    // SetUIData
    private void SetUIData()
    {
        m_ProfileNameLabel.text = StringUtil.GetCountString(MAX_COUNT, m_BattleUnitData.HP);

        // ProfileSprite
        string _ProfileSpriteString = null;                                

        switch( m_BattleUnitData.BattleUnitType )
        {
            case GLEnum.BattleUnitType.Hero :
                {
                    // For a hero, the atlas is chosen by the hero's profile sprite name.
                    HeroUnitData _HeroUnitData = DM.Inst.GetHeroUnitData(m_BattleUnitData.HeroID);
                    _ProfileSpriteString = _HeroUnitData.ProfileSpriteName;
                    m_BattleUnitProfileAtlas = GL.Inst.LoadResMgrHeroProfileAtlas(_ProfileSpriteString);
                    m_ProfileSprite.atlas = m_BattleUnitProfileAtlas;
                    // If the loaded atlas lacks the sprite, the name falls back to "TransParent"
                    // instead of keeping a name the atlas cannot draw.
                    m_ProfileSprite.spriteName = GL.Inst.HasAtlasSprite(m_BattleUnitProfileAtlas,_ProfileSpriteString) ? _ProfileSpriteString : "TransParent" ; 
                    // Depth is rebuilt from m_DefaultProfileDepth, which FindGameObject captured
                    // once, so repeated ResetShow calls do not add up. The hero portrait is raised
                    // by the atlas number GL reports, and the FG frame always sits one above the
                    // portrait.
                    m_ProfileSprite.depth = m_DefaultProfileDepth + GL.Inst.GetAtlasNumber(m_BattleUnitProfileAtlas);
                    m_ProfileFGSprite.depth = m_DefaultProfileDepth + GL.Inst.GetAtlasNumber(m_BattleUnitProfileAtlas) + 1 ;
                }
                break;
            case GLEnum.BattleUnitType.Building :
                {
                    m_BattleUnitProfileAtlas = GL.Inst.LoadResMgrArmUnitProfileAtlas();
                    m_ProfileSprite.atlas = m_BattleUnitProfileAtlas;
                    m_ProfileSprite.spriteName = "AP_CastleGate";                    
                    m_ProfileSprite.depth = m_DefaultProfileDepth;
                    m_ProfileFGSprite.depth = m_DefaultProfileDepth + 1;
                }
                break;
            case GLEnum.BattleUnitType.Unit :
                {
                    ArmUnitData _ArmUnitData = DM.Inst.GetArmUnitData(m_BattleUnitData.ArmUnitType);
                    _ProfileSpriteString = _ArmUnitData.ProfileSpriteName;
                    m_BattleUnitProfileAtlas = GL.Inst.LoadResMgrArmUnitProfileAtlas();
                    m_ProfileSprite.atlas = m_BattleUnitProfileAtlas;
                    m_ProfileSprite.spriteName = GL.Inst.HasAtlasSprite(m_BattleUnitProfileAtlas,_ProfileSpriteString) ? _ProfileSpriteString : "TransParent" ; 
                    m_ProfileSprite.depth = m_DefaultProfileDepth;
                    m_ProfileFGSprite.depth = m_DefaultProfileDepth + 1;

                    // Only this branch fills the weapon list. Awake sets it to null beforehand, so
                    // heroes and buildings start out with no weapon types.
                    m_WeaponTypeList = _ArmUnitData.GetAttackWeaponTypeList();                    
                }
                break;
        }        
    }

    public GLEnum.ArmAttackType GetArmAttackType()
    {
        // With no data, Normal is returned.
        if( m_BattleUnitData == null )  return GLEnum.ArmAttackType.Normal;

        return m_BattleUnitData.ArmAttackType;        
    }

    public GLEnum.WeaponType GetWeaponType()
    {
        GLEnum.WeaponType _WeaponType = GLEnum.WeaponType.None;
        if( m_WeaponTypeList != null && m_WeaponTypeList.Count > 0 )
        {
            if( m_WeaponTypeList.Count == 1 )
            {
                _WeaponType = m_WeaponTypeList[0];
            }
            else
            {
                // Random.Range with int arguments excludes the maximum, so each index from 0 to
                // Count-1 is equally likely.
                _WeaponType = m_WeaponTypeList[ UnityEngine.Random.Range(0,m_WeaponTypeList.Count)];
            }
        }

        return _WeaponType;
    }

    //==================================================================//
    //	Effect
    //==================================================================//

    // Appear
    public void FirstAppear()
    {
        float _Duration = 0.5f;
        float _OffsetValue = 0.7f;

        Vector3 _FromValue = gameObject.transform.localPosition;
        Vector3 _ToValue = gameObject.transform.localPosition;  

        // The start point is shifted by 0.7 of the card's scaled width, to the left for attackers.
        // For example, a width of 100 at scale 0.8 gives an offset of 56, so an attacker starts at
        // x-56 and slides right to its slot.
        _FromValue.x += m_ProfileSprite.width * gameObject.transform.localScale.x * _OffsetValue * (m_AttackFlag == GLEnum.BattleAttackFlag.Attacker ? -1 : 1);
        gameObject.transform.localPosition = _FromValue;        
        
        // The widgets start transparent, and SetAlphaEffect fades them to 1 over the same 0.5 s as
        // the slide.
        m_ProfileSprite.alpha = 0;
        m_NameBGSprite.alpha = 0;
        m_GaugeBGSprite.alpha = 0;
        m_RedBGSprite.alpha = 0;
        m_ProfileNameLabel.alpha = 0;        

        m_TweenPos.from = _FromValue;
        m_TweenPos.to = _ToValue;	
        m_TweenPos.duration = _Duration;		
        m_TweenPos.method = UITweener.Method.EaseInOut;		
        
        // With ignoreTimeScale false, the slide follows Time.timeScale.
        m_TweenPos.ignoreTimeScale = false;		
        m_TweenPos.enabled = true;        

        SetAlphaEffect(0.0f,1.0f,_Duration);
    }

    public void SetPosition()
    {
        Vector3 _PositionValue = Vector3.zero;
        Vector3 _ScaleValue = Vector3.zero;
        
        GetPositionAndScale(out _PositionValue, out _ScaleValue);

        gameObject.transform.localPosition = _PositionValue;
        gameObject.transform.localScale = _ScaleValue;

        // The main and last slots show the HP label and red bar. Every other slot shows only the
        // gauge bar.
        if( m_PositionIndex == 0 || m_PositionIndex == m_LastPositionIndex )
        {
            m_ProfileNameLabelObj.SetActive(true);                        
            m_RedBGSpriteObj.SetActive(true);
            m_GaugeBGSpriteObj.SetActive(false);
        }
        else
        {
            m_ProfileNameLabelObj.SetActive(false);            
            m_RedBGSpriteObj.SetActive(false);
            m_GaugeBGSpriteObj.SetActive(true);
        }
    }

    public void UpdatePosition()
    {
        Vector3 _PositionValue = Vector3.zero;
        Vector3 _ScaleValue = Vector3.zero;

        GetPositionAndScale(out _PositionValue, out _ScaleValue);
        if( m_BattleUnitWeaponEffect != null )
        {
            // The weapon effect is told the new slot, so later attacks start from there.
            m_BattleUnitWeaponEffect.m_CurPosition = _PositionValue;
        }
        // The new tween starts from the previous target rather than from the current
        // localPosition, and it moves to the new slot over 1 s.
        Vector3 _FromValue = m_TweenPos.to;        

        m_TweenPos.ResetToBeginning();
        m_TweenPos.from = _FromValue;
        m_TweenPos.to = _PositionValue;	
        m_TweenPos.duration = 1;		
        m_TweenPos.method = UITweener.Method.EaseInOut;		
        
        m_TweenPos.ignoreTimeScale = false;		
        m_TweenPos.PlayForward();

        // 스케일값 조정        
        if( gameObject.transform.localScale.x != _ScaleValue.x )
        {
            // The scale changes over 0.5 s while the move takes 1 s. SetScale writes a Vector2, so
            // the z scale becomes 0 through the implicit conversion.
            SetScale(gameObject.transform.localScale.x,_ScaleValue.x,0.5f);
        }
                
        if( m_PositionIndex == 0 || m_PositionIndex == m_LastPositionIndex )
        {
            m_ProfileNameLabelObj.SetActive(true);            
            m_RedBGSpriteObj.SetActive(true);
            m_GaugeBGSpriteObj.SetActive(false);
        }
        else
        {
            m_ProfileNameLabelObj.SetActive(false);            
            m_RedBGSpriteObj.SetActive(false);
            m_GaugeBGSpriteObj.SetActive(true);
        }
    }

    /// <summary>
    /// Computes a slot's local position and scale from the anchor objects. Position index 0 is
    /// checked first, so if the last index is also 0, the main point wins.
    /// </summary>
    private void GetPositionAndScale(out Vector3 posValue, out Vector3 scaleValue)
    {
        Vector3 _PositionValue = Vector3.zero;
        Vector3 _ScaleValue = Vector3.zero;

        if( m_PositionIndex == 0 )      // MainPoint
        {            
            _PositionValue = m_MainPointObj.transform.localPosition;            
            _ScaleValue = m_MainPointObj.transform.localScale;
        }
        else if( m_PositionIndex == m_LastPositionIndex )      // LastPoint            
        {            
            _PositionValue = m_StartPointObj.transform.localPosition;            
            _ScaleValue = m_StartPointObj.transform.localScale;
            int _TempValue = (m_PositionIndex-2);
            if( m_AttackFlag == GLEnum.BattleAttackFlag.Attacker )
            {
                _PositionValue.x -= ( m_ProfileSprite.localSize.x * _ScaleValue.x * UNIT_GAP_W * (_TempValue % UNIT_PER_LINE) ) + 
                            (_TempValue / UNIT_PER_LINE * m_ProfileSprite.localSize.x * _ScaleValue.x * UNIT_GAP_H);

                _PositionValue.x -= m_ProfileSprite.localSize.x * m_LastPointObj.transform.localScale.x * UNIT_GAP_LAST_W;
            }
            else
            {
                _PositionValue.x += ( m_ProfileSprite.localSize.x * _ScaleValue.x * UNIT_GAP_W * (_TempValue % UNIT_PER_LINE) ) + 
                            (_TempValue / UNIT_PER_LINE * m_ProfileSprite.localSize.x * _ScaleValue.x * UNIT_GAP_H);

                _PositionValue.x += m_ProfileSprite.localSize.x * m_LastPointObj.transform.localScale.x * UNIT_GAP_LAST_W;
            }
            
            // The y position and the scale come from the last point, so the last slot gets no
            // column drop in y.
            _PositionValue.y = m_LastPointObj.transform.localPosition.y;
            _ScaleValue = m_LastPointObj.transform.localScale;
        }
        else                            // Unit
        {            
            _PositionValue = m_StartPointObj.transform.localPosition;            
            _ScaleValue = m_StartPointObj.transform.localScale;
            int _TempValue = (m_PositionIndex-1);
            if( m_AttackFlag == GLEnum.BattleAttackFlag.Attacker )
            {
                _PositionValue.x -= ( m_ProfileSprite.localSize.x * _ScaleValue.x * UNIT_GAP_W * (_TempValue % UNIT_PER_LINE) ) + 
                            (_TempValue / UNIT_PER_LINE * m_ProfileSprite.localSize.x * _ScaleValue.x * UNIT_GAP_H);
            }
            else
            {
                _PositionValue.x += ( m_ProfileSprite.localSize.x * _ScaleValue.x * UNIT_GAP_W * (_TempValue % UNIT_PER_LINE) ) + 
                            (_TempValue / UNIT_PER_LINE * m_ProfileSprite.localSize.x * _ScaleValue.x * UNIT_GAP_H);
            }
            // The y drop depends on the column, not on the line, so each line of five steps down
            // diagonally and the next line starts again at the top.
            _PositionValue.y -= (m_ProfileSprite.localSize.y * _ScaleValue.y * UNIT_GAP_H) * (_TempValue % UNIT_PER_LINE);
        }

        posValue = _PositionValue;
        scaleValue = _ScaleValue;
    }

    public void ReduceUnitData(long reduceCnt)
    {        
        // Only cards whose HeroID is exactly -1 forward losses to the callback, keyed by their arm
        // section. Hero cards ignore the call.
        if( m_BattleUnitData.HeroID == -1 && m_ReduceUnitDataCallBack != null )
        {
            m_ReduceUnitDataCallBack(m_BattleUnitData.ArmSectionType, reduceCnt);
        }
    }

    // Acction
    public void SetAlphaEffect(float fromValue, float toValue, float duration)    
    {
        // This runs as a coroutine on this component, so it stops if the GameObject is
        // deactivated.
        StartCoroutine(SetProfileAlpha(fromValue,toValue,duration));

    }

    // SetProfileAlpha
    private IEnumerator SetProfileAlpha(float fromValue, float toValue, float duration)
    {
        // The step splits the change into duration/TIME_GAP steps. For example, 0 to 1 over 0.5 s
        // gives 10 steps of 0.1, one every 0.05 s.
        float alphaGap = ((toValue - fromValue) / (duration / TIME_GAP));
        bool isIncrease = fromValue < toValue;
        float alphaValue = fromValue;
        bool isLoop = true;
        while( isLoop )
        {
            // The loop ends only once the value has gone past the target. It then clamps to the
            // target and applies it one last time, so the widgets always finish at exactly
            // toValue.
            if( (isIncrease == true && alphaValue > toValue) || (isIncrease == false && alphaValue < toValue) )
            {
                isLoop = false;
                alphaValue = toValue;
            }            

            m_ProfileSprite.alpha = alphaValue;
            m_NameBGSprite.alpha = alphaValue;            
            m_GaugeBGSprite.alpha = alphaValue;
            m_RedBGSprite.alpha = alphaValue;
            m_ProfileNameLabel.alpha = alphaValue;            

            alphaValue = alphaValue + alphaGap;

            yield return new WaitForSeconds(TIME_GAP);
        }
    }

    public void SetScale(float fromValue, float toValue, float duration)    
    {
        StartCoroutine(SetScaleUI(fromValue,toValue,duration));  
    }

    // SetScaleUI
    private IEnumerator SetScaleUI(float fromValue, float toValue, float duration)
    {
        float aniTime = duration;
        // This uses the same stepping as SetProfileAlpha. It scales the root object, so the card's
        // position offsets, which are children, scale with it.
        float scaleGap = ((toValue - fromValue) / (aniTime / TIME_GAP));

        bool isIncrease = fromValue < toValue;
        float scaleValue = fromValue;
        bool isLoop = true;
        while( isLoop )
        {
            if( (isIncrease == true && scaleValue > toValue) || (isIncrease == false && scaleValue < toValue) )
            {
                isLoop = false;
                scaleValue = toValue;
            }

            gameObject.transform.localScale = new Vector2(scaleValue,scaleValue);
            scaleValue = scaleValue + scaleGap;

            yield return new WaitForSeconds(TIME_GAP);
        }       
    }

    public void SetScaleEffect(float fromValue, float toValue, float duration, bool isReturnScale)    
    {
        // Equal values return at once, and no coroutine is started.
        if( fromValue == toValue )       return;

        StartCoroutine(SetProfileScale(fromValue,toValue,duration,isReturnScale));  
    }

    // SetProfileScale
    private IEnumerator SetProfileScale(float fromValue, float toValue, float duration, bool isReturnScale)
    {
        // With isReturnScale, half the duration is spent going out. The remaining half plays back
        // from toValue to fromValue, so the round trip lasts duration in total.
        float aniTime = isReturnScale ? duration / 2f : duration;
        float scaleGap = ((toValue - fromValue) / (aniTime / TIME_GAP));

        bool isIncrease = fromValue < toValue;
        float scaleValue = fromValue;
        bool isLoop = true;
        while( isLoop )
        {
            if( (isIncrease == true && scaleValue > toValue) || (isIncrease == false && scaleValue < toValue) )
            {
                isLoop = false;
                scaleValue = toValue;
            }
            
            // This scales the ProfileUI child, not the root, so it combines with the slot scale
            // that SetScale sets on the root.
            m_ProfileUIObj.transform.localScale = new Vector2(scaleValue,scaleValue);                        
            scaleValue = scaleValue + scaleGap;

            yield return new WaitForSeconds(TIME_GAP);
        }

        if( isReturnScale )
        {            
            // The return leg passes false, so it does not bounce again.
            SetScaleEffect(toValue,fromValue,aniTime,false);
        }
    }    

    //==================================================================//
    //	OtherAction Handling
    //==================================================================//

    // AttackEffect
    public void AttackEffect(GLEnum.WeaponType  weaponType)
    {        
        m_BattleUnitWeaponEffect.Action(weaponType);
    }

    public void HeroAttackEffect(GLEnum.WeaponType  weaponType)
    {
        Vector3 _PositionValue = Vector3.zero;
        Vector3 _ScaleValue = Vector3.zero;

        // The slot's target position is recomputed, so the hero attack starts from the slot even
        // if the card is still sliding.
        GetPositionAndScale(out _PositionValue, out _ScaleValue);
        
        m_BattleUnitWeaponEffect.m_CurPosition = _PositionValue;
        m_BattleUnitWeaponEffect.HeroAction(weaponType);
    }


    // AttackActionCoroutin
    private IEnumerator AttackActionCoroutin(GLEnum.WeaponType weaponType)
    {
        float _CurScale = m_CurProfileScale.x;
        float _NextScale = _CurScale * 1.1f;

        SetScaleEffect(_CurScale,_NextScale,0.13f,false);

        m_BattleUnitWeaponEffect.Action(weaponType);

        yield return new WaitForSeconds(0.5f);

        SetScaleEffect(_NextScale,_CurScale,0.13f,false);
    }

    // SetDamageData
    public void SetDamageData(GLEnum.ArmAttackType atkType, BattleLogInfoData.TurnAttackTargetData targetData)
    {
        // The hit animation is started first, and then the damage is applied.
        m_BattleUnitHitEffect.Action(atkType);
        m_BattleUnitHitEffect.SetDamage(targetData);
    }

    // UnitDestroy
    public void DestroyUnit()
    {
        // This only fades the card out over 0.8 s. The GameObject itself is left in place.
        SetAlphaEffect(1.0f,0.0f,0.8f);
    }

    public void SetHeroProfile(int heroID)
    {                
        string _ProfileSpriteName = null;
        string _ProfileSpriteString = null;
        
        m_BattleUnitData.GetHeroProfileInfo(heroID,out _ProfileSpriteName,out _ProfileSpriteString);
        // This uses the same rule as UpdateDataUI. If the names are missing or no atlas is
        // registered for them, the current portrait stays.
        if( !string.IsNullOrEmpty(_ProfileSpriteName) && !string.IsNullOrEmpty(_ProfileSpriteString) &&
            m_BattleHeroProfileAtlasDict.ContainsKey(_ProfileSpriteName) )
        {
            m_ProfileSprite.atlas = m_BattleHeroProfileAtlasDict[_ProfileSpriteName];               
            m_ProfileSprite.spriteName = _ProfileSpriteString;
        }        
    }

    public void ShoutEffect(string message)
    {
        // Empty or null messages are ignored.
        if( string.IsNullOrEmpty(message) )     return;

        m_BattleUnitShoutEffect.SetMessage(message);
    }

    //==================================================================//
    //	Comment
    //==================================================================//
    public class BattleUnitShoutEffect : MonoBehaviour
    {
        /// <summary>
        /// The flip in and the flip out each take EFFECT_TIME, and the bubble stays fully shown for
        /// HIDE_INTERVAL between them.
        /// </summary>
        private const float EFFECT_TIME = 0.2f;
        private const float HIDE_INTERVAL = 1.0f;

        public string 		m_MsgString;
        public GameObject 	m_ParentObj;

        private GameObject 	m_BGSpriteObj;
        private GameObject 	m_ShoutLabelObj;    
    
        private UISprite 	m_BGSprite;
        private UILabel 	m_ShoutLabel;

        private TweenRotation m_TweenRotation;

        private bool m_IsShow;
        
        public void SetMessage(string message)
        {
            // Only one bubble is shown at a time. Messages that arrive while one is showing are
            // dropped, not queued.
            if( m_IsShow )    return;

            m_IsShow = true;
            
            m_ShoutLabel.text = message;
            DoStretch();
            ShowShoutEffect();
        }
    
        void Awake()
        {
            m_IsShow = false;
            FindGameObject();
        }
        
        private void FindGameObject()
        {
            m_BGSpriteObj = transform.Find("BGSprite").gameObject;
            m_ShoutLabelObj = transform.Find("LabelOffset/ShoutLabel").gameObject;

            m_BGSprite = m_BGSpriteObj.transform.GetComponent<UISprite>();
            m_ShoutLabel = m_ShoutLabelObj.transform.GetComponent<UILabel>();

            m_TweenRotation = transform.GetComponent<TweenRotation>();

            // The bubble starts hidden, and PlayShoutEffect turns it on.
            m_BGSpriteObj.SetActive(false);
            m_ShoutLabelObj.SetActive(false);
        }

        private void DoStretch()
        {
            // The scale is 0.6 divided by the card root's x scale, so the bubble keeps the same
            // on-screen size on every slot. For example, a root scale of 0.5 gives 1.2.
            float _ParentScale = 1.0f / m_ParentObj.transform.localScale.x * 0.6f;

            transform.localScale = new Vector3(_ParentScale,_ParentScale,_ParentScale);
            
            Vector3 _PositionValue = transform.localPosition;
            // The bubble is lifted by half its scaled height plus 20, so its bottom edge sits 20
            // units above the anchor.
            _PositionValue.y = (m_BGSprite.height * _ParentScale / 2) + 20;
            transform.localPosition = _PositionValue;

            // The background is at least 160 wide, or as wide as the printed label at its scale
            // plus 70 for padding.
            GL.Inst.StretchUIWidget((UIWidget)m_BGSprite,System.Math.Max(160, (m_ShoutLabel.printedSize.x * m_ShoutLabelObj.transform.localScale.x + 70)));
        }

        private void ShowShoutEffect()
        {
            StartCoroutine(PlayShoutEffect());        
        }

        private IEnumerator PlayShoutEffect()
        {
            m_BGSpriteObj.SetActive(true);
            m_ShoutLabelObj.SetActive(true);

            // The tween is reset and disabled before from and to are changed, so re-enabling it
            // plays the new values from the start. It flips in from edge-on at 90 degrees.
            m_TweenRotation.ResetToBeginning();
            m_TweenRotation.enabled = false;            
            m_TweenRotation.from = new Vector3(0,90,0);
            m_TweenRotation.to = Vector3.zero;	
            m_TweenRotation.duration = EFFECT_TIME;	
            m_TweenRotation.ignoreTimeScale = false;		
            m_TweenRotation.enabled = true;

            // The wait covers the 0.2 s flip plus the 1 s hold.
            yield return new WaitForSeconds(HIDE_INTERVAL + EFFECT_TIME);

            m_TweenRotation.ResetToBeginning();
            m_TweenRotation.enabled = false;            
            m_TweenRotation.from = Vector3.zero;
            m_TweenRotation.to = new Vector3(0,90,0);	
            m_TweenRotation.duration = EFFECT_TIME;	
            m_TweenRotation.ignoreTimeScale = false;		
            m_TweenRotation.enabled = true;

            yield return new WaitForSeconds(EFFECT_TIME);

            m_BGSpriteObj.SetActive(false);
            m_ShoutLabelObj.SetActive(false);

            // The flag is cleared only after the bubble is hidden, which lets the next SetMessage
            // through.
            m_IsShow = false;
        }
    }
}
