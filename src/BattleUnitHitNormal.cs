/*
 * Plays the plain hit flash. Awake finds two child sprites and hides them. Action waits the delay
 * and calls InitScripts. InitScripts clears the previous run's tweens and shows both layers at
 * full alpha, enlarged. Each layer then gets one shrink tween and one fade tween. m_tweenerList
 * carries those tweens to the next reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleUnitHitNormal : MonoBehaviour, IBattleEffect
{
	GameObject m_EffectSpriteObj = null;
	GameObject m_SubEffectSpriteObj = null;
	UISprite m_EffectSprite = null;
	UISprite m_SubEffectSprite = null;
	/// <summary>
	/// Tracks this run's four tweens for removal on the next InitScripts.
	/// </summary>
	List<UITweener> m_tweenerList = null;

	public void Action(float delay)
	{
		// The delay uses WaitForSeconds, so it is measured in scaled game time.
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
		// Both child names must exist, since a null result from transform.Find throws on
		// .gameObject.
		m_EffectSpriteObj = transform.Find("EffectSprite").gameObject;
		m_SubEffectSpriteObj = transform.Find("SubEffectSprite").gameObject;

		m_EffectSprite = m_EffectSpriteObj.GetComponent<UISprite>();
		m_SubEffectSprite = m_SubEffectSpriteObj.GetComponent<UISprite>();

		m_EffectSprite.alpha = 0f;
		m_SubEffectSprite.alpha = 0f;
	}

	void InitScripts()
	{
		// Clearing first keeps repeated hits from piling up tween components.
		foreach (UITweener tweener in m_tweenerList)
			Destroy(tweener);
		m_tweenerList.Clear();

		//Effect1
		//設定初期Sprite
		m_EffectSprite.alpha = 1f;
		m_SubEffectSprite.alpha = 1f;
		m_EffectSpriteObj.transform.localScale = new Vector3(2f, 2f, 2f);
		m_SubEffectSpriteObj.transform.localScale = new Vector3(2.2f, 2.2f, 2.2f);
		
		//Scale 1.5
		TweenScale ts0 = m_EffectSpriteObj.AddComponent<TweenScale>();
		// Main layer shrinks from 2 to 1.5 between 0.066 and 0.166 s, matching the scale reset
		// above.
		ts0.delay = 0.066f;
		ts0.duration = 0.1f;
		ts0.from = new Vector3(2f, 2f, 2f);
		ts0.to = new Vector3(1.5f, 1.5f, 1.5f);
		ts0.ignoreTimeScale = false;

		//Alpha
		TweenAlpha ta0 = m_EffectSpriteObj.AddComponent<TweenAlpha>();
		// The fade starts at 0.166 s, after ts0 has finished, and reaches zero alpha at 0.332 s.
		ta0.duration = 0.166f;
		ta0.delay = 0.166f;
		ta0.from = 1f;
		ta0.to = 0f;
		ta0.ignoreTimeScale = false;

		m_tweenerList.Add(ts0);
		m_tweenerList.Add(ta0);

		//Effect2.
		// Scale 1.4
		TweenScale ts1 = m_SubEffectSpriteObj.AddComponent<TweenScale>();
		// Sub layer shrinks from 2.2 to 1.4 between 0.033 and 0.166 s, then fades over the same
		// 0.166 to 0.332 s window as the main layer.
		ts1.delay = 0.033f;
		ts1.duration = 0.133f;
		ts1.from = new Vector3(2.2f, 2.2f, 2.2f);
		ts1.to = new Vector3(1.4f, 1.4f, 1.4f);
		ts1.ignoreTimeScale = false;

		TweenAlpha ta1 = m_SubEffectSpriteObj.AddComponent<TweenAlpha>();
		ta1.duration = 0.166f;
		ta1.delay = 0.166f;
		ta1.from = 1f;
		ta1.to = 0f;
		ta1.ignoreTimeScale = false;

		m_tweenerList.Add(ts1);
		m_tweenerList.Add(ta1);
	}

	void SetUIData()
	{
	}
}
