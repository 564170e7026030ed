/*
 * Shows a two-layer magic hit: a main sprite that shrinks and fades and a sub sprite that grows
 * and fades. Awake finds the children "EffectSprite" and "SubEffectSprite" and hides them. Action
 * waits the given delay, in scaled time, and then runs InitScripts. InitScripts destroys the
 * tweens from the previous run, sets the starting alpha and scale, and attaches staggered
 * TweenScale and TweenAlpha components. Those tweens are recorded in m_tweenerList for the next
 * reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleUnitHitMagic : MonoBehaviour, IBattleEffect
{
	GameObject m_EffectSpriteObj = null;
	GameObject m_SubEffectSpriteObj = null;
	UISprite m_EffectSprite = null;
	UISprite m_SubEffectSprite = null;
	/// <summary>
	/// The tweens from the latest run, kept only so that they can be destroyed when the effect
	/// replays.
	/// </summary>
	List<UITweener> m_tweenerList = null;

	public void Action(float delay)
	{
		// Repeated calls each start a coroutine. Every one that finishes resets the effect and
		// restarts its timeline.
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
		// A missing child makes transform.Find return null, and .gameObject then throws here.
		m_EffectSpriteObj = transform.Find("EffectSprite").gameObject;
		m_SubEffectSpriteObj = transform.Find("SubEffectSprite").gameObject;

		m_EffectSprite = m_EffectSpriteObj.GetComponent<UISprite>();
		m_SubEffectSprite = m_SubEffectSpriteObj.GetComponent<UISprite>();

		m_EffectSprite.alpha = 0f;
		m_SubEffectSprite.alpha = 0f;
	}

	void InitScripts()
	{
		// Without this cleanup, tweens from an earlier hit would stack with the new ones on the
		// same objects.
		foreach (UITweener tweener in m_tweenerList)
			Destroy(tweener);
		m_tweenerList.Clear();

		//Effect1
		//設定初期Sprite

		m_EffectSprite.alpha = 0.95f;
		// Both layers start partly visible: main at 0.95 and sub at 0.5. These match ta0.from and
		// ta3.from, so the fades begin without a jump.
		m_SubEffectSprite.alpha = 0.5f;
		m_EffectSpriteObj.transform.localScale = new Vector3(1.13f, 1.13f, 1.13f);
		m_SubEffectSpriteObj.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		
		//Scale 0.565
		TweenScale ts0 = m_EffectSpriteObj.AddComponent<TweenScale>();
		// ts0 shrinks the main layer from its reset scale of 1.13 to 0.565 between 0.033 and 0.166
		// s.
		ts0.delay = 0.033f;
		ts0.duration = 0.133f;
		ts0.from = new Vector3(1.13f, 1.13f, 1.13f);
		ts0.to = new Vector3(0.565f, 0.565f, 0.565f);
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
		// ts2 runs from 0.166 to 0.332 s, the same window as the final fade in ta2.
		ts2.delay = 0.166f;
		ts2.duration = 0.166f;
		ts2.from = new Vector3(0.187f, 0.187f, 0.187f);
		ts2.to = new Vector3(0.224f, 0.224f, 0.224f);
		ts2.ignoreTimeScale = false;

		//Alpha
		TweenAlpha ta0 = m_EffectSpriteObj.AddComponent<TweenAlpha>();
		// Main alpha runs as a chain with no gaps: 0.95 to 0.7 over 0 to 0.083 s, 0.7 to 0.5 over
		// 0.083 to 0.166 s, then 0.5 to 0 over 0.166 to 0.332 s.
		ta0.duration = 0.083f;
		ta0.delay = 0f;
		ta0.from = 0.95f;
		ta0.to = 0.7f;
		ta0.ignoreTimeScale = false;

		TweenAlpha ta1 = m_EffectSpriteObj.AddComponent<TweenAlpha>();
		ta1.duration = 0.083f;
		ta1.delay = 0.083f;
		ta1.from = 0.7f;
		ta1.to = 0.5f;
		ta1.ignoreTimeScale = false;

		TweenAlpha ta2 = m_EffectSpriteObj.AddComponent<TweenAlpha>();
		ta2.duration = 0.166f;
		ta2.delay = 0.166f;
		ta2.from = 0.5f;
		ta2.to = 0f;
		ta2.ignoreTimeScale = false;

		m_tweenerList.Add(ts0);
		m_tweenerList.Add(ts1);
		m_tweenerList.Add(ts2);
		m_tweenerList.Add(ta0);
		m_tweenerList.Add(ta1);
		m_tweenerList.Add(ta2);

		//Effect2.
		// Scale 0.5
		TweenScale ts3 = m_SubEffectSpriteObj.AddComponent<TweenScale>();
		// Sub layer grows 0.4 to 0.5 over the first 0.033 s, then 0.5 to 0.77 from 0.033 to 0.093
		// s.
		ts3.delay = 0f;
		ts3.duration = 0.033f;
		ts3.from = new Vector3(0.4f, 0.4f, 0.4f);
		ts3.to = new Vector3(0.5f, 0.5f, 0.5f);
		ts3.ignoreTimeScale = false;

		// Scale 0.77
		TweenScale ts4 = m_SubEffectSpriteObj.AddComponent<TweenScale>();
		ts4.delay = 0.033f;
		ts4.duration = 0.06f;
		ts4.from = new Vector3(0.5f, 0.5f, 0.5f);
		ts4.to = new Vector3(0.77f, 0.77f, 0.77f);
		ts4.ignoreTimeScale = false;

		// Scale 0.92 
		TweenScale ts5 = m_SubEffectSpriteObj.AddComponent<TweenScale>();
		ts5.delay = 0.83f;
		ts5.duration = 0.83f;
		ts5.from = new Vector3(0.77f, 0.77f, 0.77f);
		ts5.to = new Vector3(0.92f, 0.92f, 0.92f);
		ts5.ignoreTimeScale = false;

		// Scale 1 
		TweenScale ts6 = m_SubEffectSpriteObj.AddComponent<TweenScale>();
		// ts6 runs from 0.166 to 0.332 s, ending at full size just as ta4 reaches zero alpha.
		ts6.delay = 0.166f;
		ts6.duration = 0.166f;
		ts6.from = new Vector3(0.92f, 0.92f, 0.92f);
		ts6.to = new Vector3(1f, 1f, 1f);
		ts6.ignoreTimeScale = false;
		
		//Alpha
		TweenAlpha ta3 = m_SubEffectSpriteObj.AddComponent<TweenAlpha>();
		// Sub alpha starts from the 0.5 set above: 0.5 to 0.3 over 0.083 to 0.166 s, then 0.3 to 0
		// over 0.166 to 0.332 s.
		ta3.delay = 0.083f;
		ta3.duration = 0.083f;
		ta3.from = 0.5f;
		ta3.to = 0.3f;
		ta3.ignoreTimeScale = false;

		TweenAlpha ta4 = m_SubEffectSpriteObj.AddComponent<TweenAlpha>();
		ta4.duration = 0.166f;
		ta4.delay = 0.166f;
		ta4.from = 0.3f;
		ta4.to = 0f;
		ta4.ignoreTimeScale = false;

		m_tweenerList.Add(ts3);
		m_tweenerList.Add(ts4);
		m_tweenerList.Add(ts5);
		m_tweenerList.Add(ts6);
		m_tweenerList.Add(ta3);
		m_tweenerList.Add(ta4);
	}

	void SetUIData()
	{
	}
}
