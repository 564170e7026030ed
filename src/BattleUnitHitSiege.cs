/*
 * Drives the siege hit: the main sprite collapses and fades while the sub sprite expands like a
 * ring and fades. Awake locates "EffectSprite" and "SubEffectSprite", caches their UISprites and
 * hides both. Action waits the delay in scaled time and then calls InitScripts. InitScripts
 * destroys the prior run's tweens, resets alpha and scale, and adds six tweens per layer on a
 * staggered timeline. The whole effect ends at about 0.332 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleUnitHitSiege : MonoBehaviour, IBattleEffect
{
	GameObject m_EffectSpriteObj = null;
	GameObject m_SubEffectSpriteObj = null;
	UISprite m_EffectSprite = null;
	UISprite m_SubEffectSprite = null;
	/// <summary>
	/// Holds this run's twelve tweens so that the next InitScripts can destroy them.
	/// </summary>
	List<UITweener> m_tweenerList = null;

	public void Action(float delay)
	{
		// Each call starts its own coroutine, and each completed wait restarts the effect.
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
		// transform.Find yields null for an absent child, so the effect cannot initialise without
		// both children.
		m_EffectSpriteObj = transform.Find("EffectSprite").gameObject;
		m_SubEffectSpriteObj = transform.Find("SubEffectSprite").gameObject;

		m_EffectSprite = m_EffectSpriteObj.GetComponent<UISprite>();
		m_SubEffectSprite = m_SubEffectSpriteObj.GetComponent<UISprite>();

		m_EffectSprite.alpha = 0f;
		m_SubEffectSprite.alpha = 0f;
	}

	void InitScripts()
	{
		// Removes the previous run's tweens so that they do not keep animating the same sprites.
		foreach (UITweener tweener in m_tweenerList)
			Destroy(tweener);
		m_tweenerList.Clear();

		//Effect1
		//設定初期Sprite
		
		m_EffectSprite.alpha = 0.95f;
		// The sub layer begins at alpha 0.5, which equals ta3.from, so its first fade-in has no
		// jump.
		m_SubEffectSprite.alpha = 0.5f;
		m_EffectSpriteObj.transform.localScale = new Vector3(1.27f, 1.27f, 1.27f);
		m_SubEffectSpriteObj.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
		
		//Scale 0.87
		TweenScale ts0 = m_EffectSpriteObj.AddComponent<TweenScale>();
		// Main scale chain: 1.27 to 0.87 over 0.033 to 0.099 s, to 0.3 over 0.099 to 0.165 s, then
		// to 0.2 over 0.166 to 0.332 s.
		ts0.delay = 0.033f;
		ts0.duration = 0.066f;
		ts0.from = new Vector3(1.27f, 1.27f, 1.27f);
		ts0.to = new Vector3(0.87f, 0.87f, 0.87f);
		ts0.ignoreTimeScale = false;

		//Scale 0.3
		TweenScale ts1 = m_EffectSpriteObj.AddComponent<TweenScale>();
		ts1.delay = 0.099f;
		ts1.duration = 0.066f;
		ts1.from = new Vector3(0.87f, 0.87f, 0.87f);
		ts1.to = new Vector3(0.3f, 0.3f, 0.3f);
		ts1.ignoreTimeScale = false;

		//Scale 0.2
		TweenScale ts2 = m_EffectSpriteObj.AddComponent<TweenScale>();
		ts2.delay = 0.166f;
		ts2.duration = 0.166f;
		ts2.from = new Vector3(0.3f, 0.3f, 0.3f);
		ts2.to = new Vector3(0.2f, 0.2f, 0.2f);
		ts2.ignoreTimeScale = false;

		//Alpha
		TweenAlpha ta0 = m_EffectSpriteObj.AddComponent<TweenAlpha>();
		// Main alpha chain: 0.9 to 0.5 over 0.066 to 0.099 s, 0.5 to 0.3 over 0.099 to 0.165 s,
		// then 0.3 to 0 over 0.166 to 0.332 s.
		ta0.duration = 0.033f;
		ta0.delay = 0.066f;
		ta0.from = 0.9f;
		ta0.to = 0.5f;
		ta0.ignoreTimeScale = false;

		TweenAlpha ta1 = m_EffectSpriteObj.AddComponent<TweenAlpha>();
		ta1.duration = 0.066f;
		ta1.delay = 0.099f;
		ta1.from = 0.5f;
		ta1.to = 0.3f;
		ta1.ignoreTimeScale = false;

		TweenAlpha ta2 = m_EffectSpriteObj.AddComponent<TweenAlpha>();
		ta2.duration = 0.166f;
		ta2.delay = 0.166f;
		ta2.from = 0.3f;
		ta2.to = 0f;
		ta2.ignoreTimeScale = false;

		m_tweenerList.Add(ts0);
		m_tweenerList.Add(ts1);
		m_tweenerList.Add(ts2);
		m_tweenerList.Add(ta0);
		m_tweenerList.Add(ta1);
		m_tweenerList.Add(ta2);

		//Effect2
		// Scale 1.2
		TweenScale ts3 = m_SubEffectSpriteObj.AddComponent<TweenScale>();
		// Sub layer expands in the same time windows as the main layer shrinks: 0.75 to 1.2, then
		// 1.8, then 2.8 by 0.332 s.
		ts3.delay = 0.033f;
		ts3.duration = 0.066f;
		ts3.from = new Vector3(0.75f, 0.75f, 0.75f);
		ts3.to = new Vector3(1.2f, 1.2f, 1.2f);
		ts3.ignoreTimeScale = false;

		// Scale 1.8 
		TweenScale ts4 = m_SubEffectSpriteObj.AddComponent<TweenScale>();
		ts4.delay = 0.099f;
		ts4.duration = 0.066f;
		ts4.from = new Vector3(1.2f, 1.2f, 1.2f);
		ts4.to = new Vector3(1.8f, 1.8f, 1.8f);
		ts4.ignoreTimeScale = false;

		// Scale 2.8
		TweenScale ts5 = m_SubEffectSpriteObj.AddComponent<TweenScale>();
		ts5.delay = 0.166f;
		ts5.duration = 0.166f;
		ts5.from = new Vector3(1.8f, 1.8f, 1.8f);
		ts5.to = new Vector3(2.8f, 2.8f, 2.8f);
		ts5.ignoreTimeScale = false;

		
		//Alpha
		TweenAlpha ta3 = m_SubEffectSpriteObj.AddComponent<TweenAlpha>();
		// Sub alpha rises first: 0.5 to 0.8 over 0 to 0.1 s, back to 0.5 over 0.1 to 0.166 s, then
		// to 0 by 0.332 s.
		ta3.delay = 0f;
		ta3.duration = 0.1f;
		ta3.from = 0.5f;
		ta3.to = 0.8f;
		ta3.ignoreTimeScale = false;

		TweenAlpha ta4 = m_SubEffectSpriteObj.AddComponent<TweenAlpha>();
		ta4.delay = 0.1f;
		ta4.duration = 0.066f;
		ta4.from = 0.8f;
		ta4.to = 0.5f;
		ta4.ignoreTimeScale = false;

		TweenAlpha ta5 = m_SubEffectSpriteObj.AddComponent<TweenAlpha>();
		ta5.delay = 0.166f;
		ta5.duration = 0.166f;
		ta5.from = 0.5f;
		ta5.to = 0f;
		ta5.ignoreTimeScale = false;

		m_tweenerList.Add(ts3);
		m_tweenerList.Add(ts4);
		m_tweenerList.Add(ts5);
		m_tweenerList.Add(ta3);
		m_tweenerList.Add(ta4);
		// The last tween recorded, so the list now holds all six tweens per layer for the next
		// reset.
		m_tweenerList.Add(ta5);
	}

	void SetUIData()
	{
	}
}
