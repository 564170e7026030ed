/*
 * Animates the pierce hit: a main sprite that collapses and a sub sprite that widens, both fading
 * out. Awake finds the two named children, caches their UISprites and hides them. Action delays in
 * scaled time and then calls InitScripts. InitScripts clears the tweens from the prior run, resets
 * both layers to full alpha at their start scales, and adds staggered tweens. The new tweens are
 * tracked in m_tweenerList for the next replay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleUnitHitThrough : MonoBehaviour, IBattleEffect
{
	GameObject m_EffectSpriteObj = null;
	GameObject m_SubEffectSpriteObj = null;
	UISprite m_EffectSprite = null;
	UISprite m_SubEffectSprite = null;
	/// <summary>
	/// Tweens created by the most recent run, destroyed at the start of the next one.
	/// </summary>
	List<UITweener> m_tweenerList = null;

	public void Action(float delay)
	{
		// The delay follows Time.timeScale through WaitForSeconds.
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
		// A child missing under this transform makes Find return null, and the access throws.
		m_EffectSpriteObj = transform.Find("EffectSprite").gameObject;
		m_SubEffectSpriteObj = transform.Find("SubEffectSprite").gameObject;

		m_EffectSprite = m_EffectSpriteObj.GetComponent<UISprite>();
		m_SubEffectSprite = m_SubEffectSpriteObj.GetComponent<UISprite>();

		m_EffectSprite.alpha = 0f;
		m_SubEffectSprite.alpha = 0f;
	}

	void InitScripts()
	{
		// Removing the old tweens stops a previous hit from fighting the new timeline.
		foreach (UITweener tweener in m_tweenerList)
			Destroy(tweener);
		m_tweenerList.Clear();

		//Effect1
		//設定初期Sprite
		m_EffectSprite.alpha = 1f;
		m_SubEffectSprite.alpha = 1f;
		m_EffectSpriteObj.transform.localScale = new Vector3(1.56f, 1.56f, 1.56f);
		m_SubEffectSpriteObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		
		//Scale 0.624
		TweenScale ts0 = m_EffectSpriteObj.AddComponent<TweenScale>();
		// Main scale chain: 1.56 to 0.624 over 0.033 to 0.099 s, to 0.187 over 0.099 to 0.165 s,
		// then a slight rise to 0.224 over 0.166 to 0.332 s.
		ts0.delay = 0.033f;
		ts0.duration = 0.066f;
		ts0.from = new Vector3(1.56f, 1.56f, 1.56f);
		ts0.to = new Vector3(0.624f, 0.624f, 0.624f);
		ts0.ignoreTimeScale = false;

		//Scale 0.187
		TweenScale ts1 = m_EffectSpriteObj.AddComponent<TweenScale>();
		ts1.delay = 0.099f;
		ts1.duration = 0.066f;
		ts1.from = new Vector3(0.624f, 0.624f, 0.624f);
		ts1.to = new Vector3(0.187f, 0.187f, 0.187f);
		ts1.ignoreTimeScale = false;

		//Scale 0.224
		TweenScale ts2 = m_EffectSpriteObj.AddComponent<TweenScale>();
		ts2.delay = 0.166f;
		ts2.duration = 0.166f;
		ts2.from = new Vector3(0.187f, 0.187f, 0.187f);
		ts2.to = new Vector3(0.224f, 0.224f, 0.224f);
		ts2.ignoreTimeScale = false;

		//Alpha
		TweenAlpha ta0 = m_EffectSpriteObj.AddComponent<TweenAlpha>();
		// Main alpha drops from 1 to 0.3 over the first 0.166 s, then to 0 by 0.332 s.
		ta0.duration = 0.166f;
		ta0.delay = 0f;
		ta0.from = 1f;
		ta0.to = 0.3f;
		ta0.ignoreTimeScale = false;

		TweenAlpha ta1 = m_EffectSpriteObj.AddComponent<TweenAlpha>();
		ta1.duration = 0.166f;
		ta1.delay = 0.166f;
		ta1.from = 0.3f;
		ta1.to = 0f;
		ta1.ignoreTimeScale = false;

		m_tweenerList.Add(ts0);
		m_tweenerList.Add(ts1);
		m_tweenerList.Add(ts2);
		m_tweenerList.Add(ta0);
		m_tweenerList.Add(ta1);

		//Effect2.
		// Scale 1.13
		TweenScale ts3 = m_SubEffectSpriteObj.AddComponent<TweenScale>();
		// Sub layer widens from 0.8 to 1.13 over 0.033 to 0.099 s, then to 1.5 over 0.099 to 0.332
		// s (0.099 + 0.233).
		ts3.delay = 0.033f;
		ts3.duration = 0.066f;
		ts3.from = new Vector3(0.8f, 0.8f, 0.8f);
		ts3.to = new Vector3(1.13f, 1.13f, 1.13f);
		ts3.ignoreTimeScale = false;

		// Scale 1.5 
		TweenScale ts4 = m_SubEffectSpriteObj.AddComponent<TweenScale>();
		ts4.delay = 0.099f;
		ts4.duration = 0.233f;
		ts4.from = new Vector3(1.13f, 1.13f, 1.13f);
		ts4.to = new Vector3(1.5f, 1.5f, 1.5f);
		ts4.ignoreTimeScale = false;

		//Alpha
		TweenAlpha ta2 = m_SubEffectSpriteObj.AddComponent<TweenAlpha>();
		// Sub alpha uses the same two-step fade as the main layer, so both layers vanish together
		// at 0.332 s.
		ta2.duration = 0.166f;
		ta2.delay = 0f;
		ta2.from = 1f;
		ta2.to = 0.3f;
		ta2.ignoreTimeScale = false;

		TweenAlpha ta3 = m_SubEffectSpriteObj.AddComponent<TweenAlpha>();
		ta3.duration = 0.166f;
		ta3.delay = 0.166f;
		ta3.from = 0.3f;
		ta3.to = 0f;
		ta3.ignoreTimeScale = false;

		m_tweenerList.Add(ts3);
		m_tweenerList.Add(ts4);
		m_tweenerList.Add(ta2);
		m_tweenerList.Add(ta3);
	}

	void SetUIData()
	{
	}
}
