/*
 * Drives one battle unit's attack display. Start caches the resting depth of every profile widget
 * and builds the weapon children; Action or HeroAction then enlarges the profile UI, plays a sound
 * and the matching weapon effect, holds, and shrinks it back. Control runs Action →
 * SetWeaponEffect → ProfileScaleUP → ProfileScaleDown → ProfileScaleDownEnd, and the last step
 * arrives as an NGUI tween-finished message. m_TweenScale, m_IsDeShowing, m_Time and m_Scale are
 * shared across these steps, so a call made while a cycle is running reuses or replaces the
 * current tween instead of adding another. Start must run before either entry point, because it
 * fills every child reference.
 */
using UnityEngine;
using System.Collections;

public class BattleUnitWeaponEffect : MonoBehaviour
{
	private const int DEPTH_GAP = 15;

	#region "Public Params"
	public GLEnum.ArmSectionType m_ArmSectionType = GLEnum.ArmSectionType.Archery;
	public UISprite m_ProfileSprite;
	public UISprite m_ProfileFGSprite;
	public UISprite m_NameBGSprite;
	public UISprite m_RedBGSprite;
	public UISprite m_GaugeBGSprite;
	public UILabel m_NameLabel;
	public GameObject m_ProfileRootObj;
	public GameObject m_ProfileUIObj;
	public GameObject m_CenterPointObj;
	public Vector3 m_CurPosition;
	public int m_CreateDepth;
	#endregion

	#region "Private Params"
	private GameObject m_AuraEffect;
	private GameObject m_AuraEffectSpriteObj;
	private GameObject m_AuraEffectSprite2Obj;

	private GameObject m_LongSwordObj;
	private GameObject m_ShortSwordObj;
	private GameObject m_BowObj;
	private GameObject m_CrossBowObj;
	private GameObject m_SpearObj;
	private GameObject m_CatapultObj;
	private GameObject m_WizardObj;
	private GameObject m_SiegeObj;
	private GameObject m_TitanObj;

	private UISprite m_AuraEffectSprite;
	private UISprite m_AuraEffectSprite2;

	private WeaponEffectLongSword 	m_LongSwordEffect;
	private WeaponEffectShortSword 	m_ShortSwordEffect;
	private WeaponEffectBow 		m_BowEffect;
	private WeaponEffectCrossBow 	m_CrossBowEffect;
	private WeaponEffectSpear 		m_SpearEffect;
	private WeaponEffectCatapult 	m_CatapultEffect;
	private WeaponEffectWizard 		m_WizardEffect;
	private WeaponEffectSiegeUnit 	m_SiegeUnitEffect;
	private WeaponEffectTitan 		m_TitanEffect;

	private TweenPosition m_TweenPosition;
	private TweenScale m_TweenScale;

	/// <summary>
	/// SetWeaponEffect sets this. It stays null for an unmapped weapon type, which skips the sound
	/// and effect but still runs the scale animation.
	/// </summary>
	private IBattleEffect m_WeaponEffect;
	private float m_Delay = 0;

	private int m_ProfileSpriteDepth;
	private int m_ProfileFGSpriteDepth;
	private int m_NameBGSpriteDepth;
	private int m_RedBGSpriteDepth;
	private int m_GaugeBGSpriteDepth;
	private int m_NameLabelDepth;
	private int m_AuraDepth;

	private float m_Scale = 0;
	/// <summary>
	/// Set while the shrink tween runs and cleared in ProfileScaleDownEnd. ProfileScaleUP reads it
	/// to cancel a shrink in progress.
	/// </summary>
	private bool m_IsDeShowing;
	/// <summary>
	/// Hold timer for ProfileScaleUP. Because it is a field, a new call that resets it to 0 also
	/// lengthens the hold of an earlier coroutine still in its loop.
	/// </summary>
	private float m_Time;
    #endregion

    void Start()
	{
		m_IsDeShowing = false;

		m_ProfileSpriteDepth = m_ProfileSprite.depth;
		m_ProfileFGSpriteDepth = m_ProfileFGSprite.depth;
		m_NameBGSpriteDepth = m_NameBGSprite.depth;
		m_RedBGSpriteDepth = m_RedBGSprite.depth;
		m_GaugeBGSpriteDepth = m_GaugeBGSprite.depth;
		m_NameLabelDepth = m_NameLabel.depth;

		FindGameObject ();
	}

	/// <summary>
	/// Child names are fixed paths. A missing child makes Transform.Find return null, and the
	/// .gameObject access then throws, so the prefab hierarchy must keep these names.
	/// </summary>
	private void FindGameObject()
	{
		m_AuraEffect = transform.Find("AuraEffect").gameObject;
		m_AuraEffectSpriteObj = m_AuraEffect.transform.Find("EffectSprite").gameObject;
		m_AuraEffectSprite2Obj = m_AuraEffect.transform.Find("Effect2Sprite").gameObject;

		m_LongSwordObj = transform.Find("LongSword").gameObject;
		m_ShortSwordObj = transform.Find("ShortSword").gameObject;
		m_BowObj = transform.Find("Bow").gameObject;
		m_CrossBowObj = transform.Find("CrossBow").gameObject;
		m_SpearObj = transform.Find("Spear").gameObject;
		m_CatapultObj = transform.Find("Catapult").gameObject;
		m_WizardObj = transform.Find("Wizard").gameObject;
		m_SiegeObj = transform.Find("SiegeUnit").gameObject;
		m_TitanObj = transform.Find("Titan").gameObject;

		m_AuraEffectSprite = m_AuraEffectSpriteObj.GetComponent<UISprite>();
		m_AuraEffectSprite2 = m_AuraEffectSprite2Obj.GetComponent<UISprite>();

		// The effect scripts are attached at runtime. Each one's Awake finds its own Weapon and
		// Effect children and sets both sprites to alpha 0.
		m_LongSwordEffect = m_LongSwordObj.AddComponent<WeaponEffectLongSword>();
		m_ShortSwordEffect = m_ShortSwordObj.AddComponent<WeaponEffectShortSword>();
		m_BowEffect = m_BowObj.AddComponent<WeaponEffectBow>();
		m_CrossBowEffect = m_CrossBowObj.AddComponent<WeaponEffectCrossBow>();
		m_SpearEffect = m_SpearObj.AddComponent<WeaponEffectSpear>();
		m_CatapultEffect = m_CatapultObj.AddComponent<WeaponEffectCatapult>();
		m_WizardEffect = m_WizardObj.AddComponent<WeaponEffectWizard>();
		m_SiegeUnitEffect = m_SiegeObj.AddComponent<WeaponEffectSiegeUnit>();
		m_TitanEffect = m_TitanObj.AddComponent<WeaponEffectTitan>();

		m_AuraEffect.SetActive(false);

		// Activating the weapon children lets any Awake that an inactive object deferred run now.
		// The children stay invisible because of the zero alpha set in that Awake.
		m_LongSwordObj.SetActive(true);
		m_ShortSwordObj.SetActive(true);
		m_BowObj.SetActive(true);
		m_CrossBowObj.SetActive(true);
		m_SpearObj.SetActive(true);
		m_CatapultObj.SetActive(true);
		m_WizardObj.SetActive(true);
		m_SiegeObj.SetActive(true);
		m_TitanObj.SetActive(true);

		// Only the first aura sprite's depth is cached, and ResetPosition gives this value to both
		// aura sprites.
		m_AuraDepth = m_AuraEffectSprite.depth;
	}
	public void HeroAction(GLEnum.WeaponType weaponType)
	{
		m_Scale = 1.8f;
		m_AuraEffect.SetActive(true);
		SetWeaponEffect (weaponType);
		SetProfileScaleUP (weaponType);
	}

	public void Action(GLEnum.WeaponType weaponType)
	{
		m_Scale = 1.4f;
		m_AuraEffect.SetActive(true);
		SetWeaponEffect (weaponType);
		SetProfileScaleUP (weaponType);
	}

	/// <summary>
	/// Maps a weapon type to one of nine effect components. For example, MagicBolt picks the Wizard
	/// child's effect and Stone picks the SiegeUnit one.
	/// </summary>
	private void SetWeaponEffect(GLEnum.WeaponType weaponType)
	{
		m_WeaponEffect = null;

		switch (weaponType)
		{
		case GLEnum.WeaponType.LongSword:
			m_WeaponEffect= m_LongSwordEffect;
			break;
		case GLEnum.WeaponType.ShortSword:
			m_WeaponEffect= m_ShortSwordEffect;
			break;
		case GLEnum.WeaponType.Bow:
			m_WeaponEffect= m_BowEffect;
			break;
		case GLEnum.WeaponType.CrossBow:
			m_WeaponEffect= m_CrossBowEffect;
			break;
		case GLEnum.WeaponType.Spear:
			m_WeaponEffect= m_SpearEffect;
			break;
		case GLEnum.WeaponType.Catapult:
			m_WeaponEffect = m_CatapultEffect;
			break;
		case GLEnum.WeaponType.MagicBolt:
			m_WeaponEffect = m_WizardEffect;
			break;
		case GLEnum.WeaponType.Stone:
			m_WeaponEffect= m_SiegeUnitEffect;
			break;
		case GLEnum.WeaponType.Titan:
			m_WeaponEffect= m_TitanEffect;
			break;
		}
	}

	private void SetProfileScaleUP(GLEnum.WeaponType weaponType)
	{
		StartCoroutine (ProfileScaleUP (weaponType));
	}

	/// <summary>
	/// Timeline: grow from 1 to m_Scale over 0.2s, play the sound and weapon effect at 0.3s, hold
	/// until m_Time passes 0.5s, then shrink over 0.15s. All of it follows Time.timeScale, since
	/// ignoreTimeScale is false.
	/// </summary>
	private IEnumerator ProfileScaleUP(GLEnum.WeaponType weaponType)
	{
		m_Time = 0;

		// Cancels a shrink still running, so the profile grows again with a new tween instead of
		// finishing the shrink.
		if (m_IsDeShowing == true) {
			Destroy (m_TweenScale);
			m_TweenScale = null;
			m_IsDeShowing = false;
		}

		// A grow tween that is still alive is reused as is, so a second call during the grow
		// neither restarts it nor applies a new m_Scale. Once ProfileScaleDownEnd destroys the
		// tween, Unity's overloaded == reports it as null and a fresh one is built.
		if (m_TweenScale == null) {

			SetTopPositon ();

			m_TweenScale = m_ProfileUIObj.AddComponent<TweenScale> ();
			m_TweenScale.from = new Vector3 (1, 1, 1);
			m_TweenScale.to = new Vector3 (m_Scale, m_Scale, m_Scale);
			// The curve keys run 0, -0.2, 1.2, 1. The tween factor therefore dips below zero and
			// peaks above one before it settles at the target scale.
			m_TweenScale.animationCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.25f, -0.2f), new Keyframe (0.75f, 1.2f), new Keyframe (1, 1));
			m_TweenScale.delay = 0.0f;
			m_TweenScale.duration = 0.2f;
			m_TweenScale.ignoreTimeScale = false;
		}

		yield return new WaitForSeconds(0.3f);

		if(m_WeaponEffect != null)
		{
			GLEnum.BattleSceneSound battleSceneSound = GLEnum.BattleSceneSound.None;

			// The sound depends on this unit's arm section, not on the weapon. Any arm type not
			// listed keeps None.
			switch(m_ArmSectionType)
			{
				case GLEnum.ArmSectionType.Infantry:
					battleSceneSound = GLEnum.BattleSceneSound.EFM_Sound_17;
					break;
				case GLEnum.ArmSectionType.Cavalry:
					battleSceneSound = GLEnum.BattleSceneSound.EFM_Sound_08;
					break;
				case GLEnum.ArmSectionType.Archery:
					battleSceneSound = GLEnum.BattleSceneSound.EFM_Sound_31;
					break;
				case GLEnum.ArmSectionType.Wizardry:
					battleSceneSound = GLEnum.BattleSceneSound.EFM_Sound_14;
					break;
				case GLEnum.ArmSectionType.SiegeUnit:
					battleSceneSound = GLEnum.BattleSceneSound.EFM_Sound_10;
					break;
			}

			GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.OneShot, battleSceneSound);
			m_WeaponEffect.Action (m_Delay);
		}

        while (m_Time < 0.5f)
        {
            m_Time += Time.deltaTime;
            yield return null;
        }

        StartCoroutine(ProfileScaleDown());
    }

	private IEnumerator ProfileScaleDown()
	{
		m_IsDeShowing = true;

        Destroy(m_TweenScale);

        m_TweenScale = m_ProfileUIObj.AddComponent<TweenScale>();
		m_TweenScale.from = new Vector3(m_Scale, m_Scale, m_Scale);
		m_TweenScale.to = new Vector3(1, 1, 1);
		m_TweenScale.delay = 0.0f;
		m_TweenScale.duration = 0.15f;
		m_TweenScale.ignoreTimeScale = false;
		// NGUI sends the named message to this object when the tween finishes, so renaming
		// ProfileScaleDownEnd would stop the reset.
		m_TweenScale.eventReceiver = gameObject;
		m_TweenScale.callWhenFinished = "ProfileScaleDownEnd";
        yield break;
    }

	/// <summary>
	/// Ends the cycle: restores the depths, hides the aura and clears the shrink flag. The
	/// destroyed m_TweenScale makes the next ProfileScaleUP build a new tween.
	/// </summary>
	private void ProfileScaleDownEnd()
	{
		ResetPosition ();
		m_AuraEffect.SetActive (false);

		m_IsDeShowing = false;
		Destroy (m_TweenScale);
	}

	/// <summary>
	/// Lifts each widget by m_CreateDepth × 15 + 300 over its cached depth. For example,
	/// m_CreateDepth 2 and a cached profile depth of 5 give 5 + 30 + 300 = 335, and both aura
	/// sprites go to 333, so the glow sits just behind the raised profile.
	/// </summary>
	private void SetTopPositon()
	{
		int gap = 300;

		m_ProfileSprite.depth = m_ProfileSpriteDepth + (m_CreateDepth * DEPTH_GAP) + gap;
		m_ProfileFGSprite.depth = m_ProfileFGSpriteDepth + (m_CreateDepth * DEPTH_GAP) + gap;
		m_NameBGSprite.depth = m_NameBGSpriteDepth + (m_CreateDepth * DEPTH_GAP) + gap;
		m_RedBGSprite.depth = m_RedBGSpriteDepth + (m_CreateDepth * DEPTH_GAP) + gap;
		m_GaugeBGSprite.depth = m_GaugeBGSpriteDepth + (m_CreateDepth * DEPTH_GAP) + gap;
		m_NameLabel.depth = m_NameLabelDepth + (m_CreateDepth * DEPTH_GAP) + gap;
		m_AuraEffectSprite.depth = m_ProfileSpriteDepth + (m_CreateDepth * DEPTH_GAP) + gap - 2;
		m_AuraEffectSprite2.depth = m_ProfileSpriteDepth + (m_CreateDepth * DEPTH_GAP) + gap - 2;
	}

	private void ResetPosition()
	{
		m_ProfileSprite.depth = m_ProfileSpriteDepth;
		m_ProfileFGSprite.depth = m_ProfileFGSpriteDepth;
		m_NameBGSprite.depth = m_NameBGSpriteDepth;
		m_RedBGSprite.depth = m_RedBGSpriteDepth;
		m_GaugeBGSprite.depth = m_GaugeBGSpriteDepth;
		m_NameLabel.depth = m_NameLabelDepth;
		m_AuraEffectSprite.depth = m_AuraDepth;
		m_AuraEffectSprite2.depth = m_AuraDepth;
	}
}
