/*
 * Shows a floating damage number for one hit target. On activation it shows a block message or a
 * placeholder, then a coroutine counts the displayed value up toward a running total that
 * UpdateDamage keeps raising. Once the count has stayed at the total for TIME_LIMIT seconds, it
 * tweens the label upward and fades it out, calls m_LifeTimeEndCallBack as that starts, and
 * destroys itself when the text fade ends. m_DamageValue must be set while the object is still
 * inactive, because Awake reads it for the first text.
 */
using UnityEngine;
using System.Collections;
using System;

public class BattleUnitHitDamage : MonoBehaviour {
	private const long MAX_COUNT = 99999;
	private const float TIME_LIMIT = 0.5f;
	private const float UPDATE_TIME_LIMIT = 1.5f;
	private const float HIT_HIDE_LABEL_TIME = 0.8f;

	public long m_DamageValue = 0;
	public Action m_LifeTimeEndCallBack;

	public GameObject m_ProfileUIObj = null;
	public UILabel m_HitPointLabel = null;
	
	private GameObject m_BGSpriteObj = null;
	private GameObject m_DamageLabelObj = null;
	private UILabel m_DamageLabel = null;

	private long m_CurrentValue = 0;
	private long m_TotalDamage = 0;
	/// <summary>
	/// Displayed value, held as a double so fractional per-frame steps accumulate; Awake starts it
	/// at 1, so a total of 0 never satisfies the counting condition.
	/// </summary>
	private double m_CurrentDamage = 0;
	private float m_Time = 0;
	private bool m_IsReachEnd = false;

	public BattleUnitData m_BattleUnitData = null;
	public BattleUnitProfileUI m_BattleUnitProfileUI = null;

	public Action<BattleUnitProfileUI> m_DestroyUnitCallBack;

	/// <summary>
	/// Resetting the timer and end flag resumes counting and keeps the label up another TIME_LIMIT
	/// after it catches up; once DamageUpdate has finished, calls change nothing on screen.
	/// </summary>
	public void UpdateDamage(long damage) {
		m_Time = 0;
		m_IsReachEnd = false;
		m_TotalDamage += damage;
	}
	private void Awake() {
		m_TotalDamage = 0;
		m_CurrentDamage = 1;
		m_IsReachEnd = false;
		FindGameObject();
		SetUIData();
		StartCoroutine (DamageUpdate ());
	}

	private void FindGameObject() {
		m_BGSpriteObj = transform.Find("BGSprite").gameObject;
		m_DamageLabelObj = transform.Find("LabelOffset/DamageLabel").gameObject;
		
		m_DamageLabel = m_DamageLabelObj.GetComponent<UILabel>();
	}

	private void SetUIData() {
		m_DamageLabel.color = new Color32(254, 244, 152, 255);
		// With zero first damage and no later damage, the total stays 0, below m_CurrentDamage, so
		// the coroutine only runs its timer and this message stays until hiding starts.
		if (m_DamageValue == 0) {
			m_DamageLabel.text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.BattleDamageBlock);	// 공격무시..
		}
		else {
			m_DamageLabel.text = "-1";
		}
	}

	private IEnumerator DamageUpdate () {
		m_Time = 0;
		m_IsReachEnd = false;
		// m_Time advances only while not counting, so the loop ends TIME_LIMIT seconds after the
		// count last caught up.
		while (m_Time < TIME_LIMIT) {
			if (m_TotalDamage >= m_CurrentDamage && !m_IsReachEnd) {
				// The step is total/UPDATE_TIME_LIMIT per second, so a full count takes about 1.5
				// s at any size: a total of 300 with 0.02 s frames steps by 4 and arrives in 75
				// frames; damage added mid-count raises the rate.
				m_CurrentDamage += (m_TotalDamage * Time.deltaTime / UPDATE_TIME_LIMIT);

				// Clamps the last overshooting step and sets the flag that sends later frames to
				// the timer branch.
				if (m_CurrentDamage > m_TotalDamage) {
					m_CurrentDamage = m_TotalDamage;
					m_IsReachEnd = true;
				}

				m_DamageLabel.text = string.Format("-{0}",
				                                   StringUtil.GetCountString(MAX_COUNT, (long)m_CurrentDamage));
			}
			else {
				m_Time += Time.deltaTime;
			}
			yield return null;
		}
		
		SetHideAction();
	}

	private void SetHideAction() {
		m_DamageLabel.color = new Color(1, 1, 1);
		m_DamageLabelObj.transform.localScale = new Vector3(2.4f, 2.4f, 2.4f);

		TweenPosition tweenPosition = gameObject.AddComponent<TweenPosition>();
		Vector3 nextPosition = transform.localPosition;
		tweenPosition.from = nextPosition;
		nextPosition.y += 100 * m_ProfileUIObj.transform.localScale.y;	// 윗방향으로 100 만큼 움직임..
		tweenPosition.to = nextPosition;
		tweenPosition.delay = 0;
		tweenPosition.duration = HIT_HIDE_LABEL_TIME;
		tweenPosition.ignoreTimeScale = false;
		
		TweenAlpha tweenBGAlpha = m_BGSpriteObj.AddComponent<TweenAlpha>();
		tweenBGAlpha.from = 1.0f;
		tweenBGAlpha.to = 0;
		// Both fades wait 0.4 s and run 0.4 s, so they finish together with the 0.8 s rise.
		tweenBGAlpha.delay = 0.4f;
		tweenBGAlpha.duration = 0.4f;
		tweenBGAlpha.ignoreTimeScale = false;
		
		TweenAlpha tweenTextAlpha = m_DamageLabelObj.AddComponent<TweenAlpha>();
		tweenTextAlpha.from = 1.0f;
		tweenTextAlpha.to = 0;
		tweenTextAlpha.delay = 0.4f;
		tweenTextAlpha.duration = 0.4f;
		tweenTextAlpha.ignoreTimeScale = false;
		tweenTextAlpha.eventReceiver = gameObject;
		// The tween calls SelfDestroy by name on this object, so renaming that method stops the
		// label from being removed.
		tweenTextAlpha.callWhenFinished = "SelfDestroy";

		// This fires when hiding begins, not at destruction, so the owner routes new hits to a
		// fresh label while this one is still fading.
		if (m_LifeTimeEndCallBack != null) {
			m_LifeTimeEndCallBack();
		}
	}
	private void SelfDestroy() {
		m_DamageLabelObj.SetActive(false);
		m_BGSpriteObj.SetActive(false);
		gameObject.SetActive(false);

		Destroy(gameObject);
	}
}
