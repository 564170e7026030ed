/*
 * Plays a two-layer hit flash on the children "EffectSprite" and "SubEffectSprite". Awake caches
 * both children and their UISprites and hides them. Action waits the given delay and then calls
 * InitScripts. InitScripts removes the tweens left from the previous run and resets alpha and
 * scale. It then adds fresh TweenScale and TweenAlpha components whose delays stagger them into a
 * timeline of about a third of a second. m_tweenerList is the only state shared between runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleUnitHitHeavyThrough : MonoBehaviour, IBattleEffect
{
	GameObject m_EffectSpriteObj = null;
	GameObject m_SubEffectSpriteObj = null;
	UISprite m_EffectSprite = null;
	UISprite m_SubEffectSprite = null;
	/// <summary>
	/// Holds every tween added by the last InitScripts run, so that the next run can destroy them
	/// before adding new ones.
	/// </summary>
	List<UITweener> m_tweenerList = null;

	/// <summary>
	/// WaitForSeconds follows Time.timeScale, so the delay is in scaled seconds. Each call starts
	/// its own coroutine, so two calls replay the effect twice, and the later run replaces the
	/// earlier run's tweens.
	/// </summary>
	public void Action(float delay)
	{
		StartCoroutine(ActionDelay(delay));
	}

	IEnumerator ActionDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		InitScripts();
	}

	void Awake()
	{
		m_tweenerList = new List<UITweener>();
		FindGameObject();
	}

	void FindGameObject()
	{
		// transform.Find returns null for a missing child, so a prefab without both named children
		// throws here in Awake.
		m_EffectSpriteObj = transform.Find("EffectSprite").gameObject;
		m_SubEffectSpriteObj = transform.Find("SubEffectSprite").gameObject;

		m_EffectSprite = m_EffectSpriteObj.GetComponent<UISprite>();
		m_SubEffectSprite = m_SubEffectSpriteObj.GetComponent<UISprite>();

		// Both layers stay hidden until InitScripts makes them visible.
		m_EffectSprite.alpha = 0f;
		m_SubEffectSprite.alpha = 0f;
	}

	void InitScripts()
	{
		// Old tweens must go first, or they would keep driving scale and alpha alongside the new
		// ones.
		foreach (UITweener tweener in m_tweenerList)
			Destroy(tweener);
		m_tweenerList.Clear();

		//Effect1
		//設定初期Sprite
		m_EffectSprite.alpha = 1f;
		m_SubEffectSprite.alpha = 0f;
		// These scales equal the first "from" values below, so the tweens start without a jump.
		m_EffectSpriteObj.transform.localScale = new Vector3(0.32f, 0.32f, 0.32f);
		m_SubEffectSpriteObj.transform.localScale = new Vector3(0.17f, 0.17f, 0.17f);
		
		//Scale 0.72
		TweenScale ts0 = m_EffectSpriteObj.AddComponent<TweenScale>();
		// Chained by delay: ts0 runs from 0.033 to 0.183 s (0.033 + 0.15), and ts1 starts exactly
		// at 0.183 s and ends at 0.316 s.
		ts0.delay = 0.033f;
		ts0.duration = 0.15f;
		ts0.from = new Vector3(0.32f, 0.32f, 0.32f);
		ts0.to = new Vector3(0.72f, 0.72f, 0.72f);
		// With ignoreTimeScale false, slow motion or a paused timeScale also slows or stops the
		// effect.
		ts0.ignoreTimeScale = false;

		//Scale 1.32 
		TweenScale ts1 = m_EffectSpriteObj.AddComponent<TweenScale>();
		ts1.delay = 0.183f;
		ts1.duration = 0.133f;
		ts1.from = new Vector3(0.72f, 0.72f, 0.72f);
		ts1.to = new Vector3(1.32f, 1.32f, 1.32f);
		ts1.ignoreTimeScale = false;

		//Alpha
		TweenAlpha ta0 = m_EffectSpriteObj.AddComponent<TweenAlpha>();
		// Fade chain on the main layer: 1 to 0.8 from 0.033 to 0.099 s, 0.8 to 0.3 from 0.1 to
		// 0.183 s, then 0.3 to 0 from 0.183 to 0.333 s.
		ta0.delay = 0.033f;
		ta0.duration = 0.066f;
		ta0.from = 1f;
		ta0.to = 0.8f;
		ta0.ignoreTimeScale = false;

		TweenAlpha ta1 = m_EffectSpriteObj.AddComponent<TweenAlpha>();
		ta1.delay = 0.1f;
		ta1.duration = 0.083f;
		ta1.from = 0.8f;
		ta1.to = 0.3f;
		ta1.ignoreTimeScale = false;

		TweenAlpha ta2 = m_EffectSpriteObj.AddComponent<TweenAlpha>();
		ta2.delay = 0.183f;
		ta2.duration = 0.15f;
		ta2.from = 0.3f;
		ta2.to = 0f;
		ta2.ignoreTimeScale = false;

		m_tweenerList.Add(ts0);
		m_tweenerList.Add(ts1);
		m_tweenerList.Add(ta0);
		m_tweenerList.Add(ta1);
		m_tweenerList.Add(ta2);

		//Effect2.
		// Scale 0.65
		TweenScale ts2 = m_SubEffectSpriteObj.AddComponent<TweenScale>();
		// Sub layer pops in three steps: 0.17 to 0.65 from 0.033 to 0.066 s, to 1.0 from 0.116 to
		// 0.166 s, then to 1.07 from 0.166 to 0.316 s.
		ts2.delay = 0.033f;
		ts2.duration = 0.033f;
		ts2.from = new Vector3(0.17f, 0.17f, 0.17f);
		ts2.to = new Vector3(0.65f, 0.65f, 0.65f);
		ts2.ignoreTimeScale = false;

		// Scale 1.0
		TweenScale ts3 = m_SubEffectSpriteObj.AddComponent<TweenScale>();
		ts3.delay = 0.116f;
		ts3.duration = 0.05f;
		ts3.from = new Vector3(0.65f, 0.65f, 0.65f);
		ts3.to = new Vector3(1.0f, 1.0f, 1.0f);
		ts3.ignoreTimeScale = false;

		// Scale 1.07 
		TweenScale ts4 = m_SubEffectSpriteObj.AddComponent<TweenScale>();
		ts4.delay = 0.166f;
		ts4.duration = 0.15f;
		ts4.from = new Vector3(1.0f, 1.0f, 1.0f);
		ts4.to = new Vector3(1.07f, 1.07f, 1.07f);
		ts4.ignoreTimeScale = false;
		
		//Alpha
		TweenAlpha ta3 = m_SubEffectSpriteObj.AddComponent<TweenAlpha>();
		// From and to are equal, so ta3 does not fade; it just sets the sub layer to 0.7 after its
		// delay. ta4 then fades it from 0.7 to 0 between 0.2 and 0.316 s.
		ta3.delay = 0.033f;
		ta3.duration = 0.01f;
		ta3.from = 0.7f;
		ta3.to = 0.7f;
		ta3.ignoreTimeScale = false;

		TweenAlpha ta4 = m_SubEffectSpriteObj.AddComponent<TweenAlpha>();
		ta4.delay = 0.2f;
		ta4.duration = 0.116f;
		ta4.from = 0.7f;
		ta4.to = 0f;
		ta4.ignoreTimeScale = false;

		m_tweenerList.Add(ts2);
		m_tweenerList.Add(ts3);
		m_tweenerList.Add(ts4);
		m_tweenerList.Add(ta3);
		m_tweenerList.Add(ta4);
	}

	void SetUIData()
	{
	}
}
