/*
 * Plays hit feedback for one battle unit. Action spawns a copy of an effect template chosen by
 * attack type. SetDamage waits one second, shakes the profile, applies the damage to the unit data
 * and profile UI, and feeds the amount into a floating damage label. The label is reused across
 * hits until its own callback clears m_CurHitDamage as it begins hiding, so hits close together
 * add into one counting number. Start's FindGameObject must run before Action or SetDamage, since
 * the templates are looked up there.
 */
using UnityEngine;
using System.Collections;
using System;

public class BattleUnitHitEffect : MonoBehaviour {
	private const long MAX_COUNT = 9999999;
	private const float DAMAGE_CONTINUE_TIME = 1.5f;

	public GameObject m_ParentObj = null;
	public GameObject m_ProfileUIObj = null;
	public GameObject m_ProfileObj = null;

	public UILabel m_HitPointLabel = null;

	private GameObject m_NormalObj = null;
	private GameObject m_ThroughObj = null;
	private GameObject m_MagicObj = null;
	private GameObject m_SiegeObj = null;
	private GameObject m_HeavyThroughObj = null;
	private GameObject m_DamageObj = null;

	private BattleUnitHitNormal m_HitNormalEffect = null;
	private BattleUnitHitThrough m_HitThroughEffect = null;
	private BattleUnitHitMagic m_HitMagicEffect = null;
	private BattleUnitHitSiege m_HitSiegeEffect = null;
	private BattleUnitHitHeavyThrough m_HitHeavyThroughEffect = null;
	private GameObject m_CurDamageObj = null;
	/// <summary>
	/// Label currently collecting damage; null means the next hit creates a new one.
	/// </summary>
	private BattleUnitHitDamage m_CurHitDamage = null;
	/// <summary>
	/// Shake in progress; while this is set, further hits do not start another shake.
	/// </summary>
	private TweenPosition m_ShakePosition = null;

	public BattleUnitData m_BattleUnitData = null;
	public BattleUnitProfileUI m_BattleUnitProfileUI = null;

	public Action<BattleUnitProfileUI> m_DestroyUnitCallBack;
	private void Start() {
		m_ShakePosition = null;
		FindGameObject();
	}

	// 전투에 대한 액션
	public void Action(GLEnum.ArmAttackType hitType) {
		GameObject newEffectObj = null;
		IBattleEffect armActionEffect = null;

		// Critical uses the siege template, Light the through one and Heavy the heavy-through one;
		// any other type gets the normal effect.
		switch(hitType) {
		case GLEnum.ArmAttackType.Critical:
			newEffectObj = Instantiate(m_SiegeObj);
			newEffectObj.SetActive(false);
			armActionEffect = newEffectObj.AddComponent<BattleUnitHitSiege>();
			break;
		case GLEnum.ArmAttackType.Normal:
			newEffectObj = Instantiate(m_NormalObj);
			newEffectObj.SetActive(false);
			armActionEffect = newEffectObj.AddComponent<BattleUnitHitNormal>();
			break;
		case GLEnum.ArmAttackType.Light:
			newEffectObj = Instantiate(m_ThroughObj);
			newEffectObj.SetActive(false);
			armActionEffect = newEffectObj.AddComponent<BattleUnitHitThrough>();
			break;
		case GLEnum.ArmAttackType.Magic:
			newEffectObj = Instantiate(m_MagicObj);
			newEffectObj.SetActive(false);
			armActionEffect = newEffectObj.AddComponent<BattleUnitHitMagic>();
			break;
		case GLEnum.ArmAttackType.Heavy:
			newEffectObj = Instantiate(m_HeavyThroughObj);
			newEffectObj.SetActive(false);
			armActionEffect = newEffectObj.AddComponent<BattleUnitHitHeavyThrough>();
			break;
		default:
			newEffectObj = Instantiate(m_NormalObj);
			newEffectObj.SetActive(false);
			armActionEffect = newEffectObj.AddComponent<BattleUnitHitNormal>();
			break;
		}

		// Parenting keeps world scale and so changes localScale, which is why the template's local
		// scale is saved and restored; the zero local position puts the effect on this object.
		Vector3 originalScale = newEffectObj.transform.localScale;
		newEffectObj.transform.parent = transform;
		newEffectObj.transform.localPosition = Vector3.zero;
		newEffectObj.transform.localScale = originalScale;

		// Reparenting keeps the world position and scale just set, so the effect stays in place
		// but is no longer a child of this object.
		newEffectObj.transform.parent = m_ParentObj.transform;
		newEffectObj.SetActive(true);

		SelfDestructUI selfDestructUI = newEffectObj.AddComponent<SelfDestructUI>();
		selfDestructUI.SetSelfDestructUI(2);

		armActionEffect.Action(1);
	}

	// 데미지 처리를 해줌.
	public void SetDamage(BattleLogInfoData.TurnAttackTargetData targetData) {
		SetDamageUI(1, targetData);
	}

	// 데미지 라벨을 출력
	private void SetDamageUI(float delay, BattleLogInfoData.TurnAttackTargetData targetData) {
		StartCoroutine(SetDamageUICoroutine(delay, targetData));
	}

	private IEnumerator SetDamageUICoroutine(float delay, BattleLogInfoData.TurnAttackTargetData targetData) {
		// WaitForSeconds follows Time.timeScale, so the one-second delay stretches when the game
		// is slowed.
		yield return new WaitForSeconds(delay);

		// -1 means no hero; otherwise the profile switches to that hero before the damage is
		// applied.
		if (targetData.ATKTGHeroID != -1) {
			m_BattleUnitProfileUI.SetHeroProfile(targetData.ATKTGHeroID);
		}

		SetShakeEffect();
		// The returned amount drives both the floating label and the profile UI reduction below.
		long damageValue = m_BattleUnitData.SetDamageData(targetData);
		if (m_CurHitDamage == null) {
			GameObject newDamageLabel = Instantiate(m_DamageObj);
			// The label stays inactive until its fields are set, because its Awake reads
			// m_DamageValue and starts counting on activation.
			newDamageLabel.SetActive(false);
			newDamageLabel.transform.parent = transform;
			// Placed 50 units below this object's origin, then moved under m_ParentObj while
			// keeping that world position.
			newDamageLabel.transform.localPosition = new Vector3(0, -50.0f, 0);
			newDamageLabel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			newDamageLabel.transform.parent = m_ParentObj.transform;
			m_CurHitDamage = newDamageLabel.AddComponent<BattleUnitHitDamage>();
			m_CurHitDamage.m_DamageValue = damageValue;
			m_CurHitDamage.m_ProfileUIObj = m_ProfileUIObj;
			m_CurHitDamage.m_LifeTimeEndCallBack = DamageLabelLifeTimeEndCallBack;
			newDamageLabel.SetActive(true);
		}
		// Every hit, including the one that created the label, goes through here: hits of 120 and
		// 80 during one label's life make it count to 200.
		m_CurHitDamage.UpdateDamage(damageValue);
		m_BattleUnitProfileUI.ReduceUnitData(damageValue);
		m_BattleUnitProfileUI.UpdateDataUI();
		// Checked after the UI update, so a killing hit still shows its damage before DestroyUnit
		// and the destroy callback run.
		if (m_BattleUnitData.HP <= 0) {
			m_BattleUnitProfileUI.DestroyUnit();
			if (m_DestroyUnitCallBack != null) {
				m_DestroyUnitCallBack(m_BattleUnitProfileUI);
			}
		}
	}
	private void DamageLabelLifeTimeEndCallBack() {
		m_CurHitDamage = null;
	}

	private void SetShakeEffect() {
		if (m_ShakePosition == null) {
			Vector3 posVector = Vector3.zero;
			m_ShakePosition = m_ProfileObj.AddComponent<TweenPosition>();
			m_ShakePosition.from = posVector;
			posVector.x += 10;
			m_ShakePosition.to = posVector;
			m_ShakePosition.delay = 0;
			// The curve scales the 10-unit x offset: +10 at a quarter, -5 at half, +3 at three
			// quarters, and 0 at the end of the 0.3 s.
			m_ShakePosition.animationCurve = new AnimationCurve(new Keyframe(0.00f, 0), 
			                                                   new Keyframe(0.25f, 1), 
			                                                   new Keyframe(0.50f, -0.5f), 
			                                                   new Keyframe(0.75f, 0.3f), 
			                                                   new Keyframe(1.00f, 0));
			m_ShakePosition.duration = 0.3f;
			m_ShakePosition.ignoreTimeScale = false;
			m_ShakePosition.eventReceiver = gameObject;
			m_ShakePosition.callWhenFinished = "ShakeEffectEnd";
		}
	}

	private void ShakeEffectEnd() {
		// Removing the component and clearing the reference lets the next hit add a fresh shake.
		Destroy(m_ShakePosition);
		m_ShakePosition = null;
	}

	private void FindGameObject() {
		m_NormalObj = transform.Find("NormalEffect").gameObject;
		m_ThroughObj = transform.Find("ThroughEffect").gameObject;
		m_MagicObj = transform.Find("MagicEffect").gameObject;
		m_SiegeObj = transform.Find("SiegeEffect").gameObject;
		m_HeavyThroughObj = transform.Find("HeavyThroughEffect").gameObject;

		m_DamageObj = transform.Find("DamageEffect").gameObject;

		// Templates stay hidden; only the copies made in Action and SetDamageUICoroutine are
		// activated.
		m_NormalObj.SetActive(false);
		m_ThroughObj.SetActive(false);
		m_MagicObj.SetActive(false);
		m_SiegeObj.SetActive(false);
		m_HeavyThroughObj.SetActive(false);

		m_DamageObj.SetActive(false);
	}
}
