/*
 * Animates the bow's draw and shot. Action destroys the previous run's tweeners and adds a fresh
 * set of NGUI position and alpha tweens, whose staggered delays make them play in sequence. Awake
 * must run first, because it fills the child references and hides both sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponEffectBow : MonoBehaviour,IBattleEffect
{
	private GameObject m_WeaponObj;
	private GameObject m_WeaponSpriteObj;
	private GameObject m_WeaponEffectObj;
	private GameObject m_WeaponEffectSpriteObj;

	private UISprite m_WeaponSprite;
	private UISprite m_WeaponEffectSprite;

	/// <summary>
	/// Holds the tweeners from the last Action. They are destroyed at the start of the next one, so
	/// repeated calls do not pile up components.
	/// </summary>
	private List<UITweener> m_tweenerList;

	public void Action(float delay)
	{
		InitScripts ();
	}

	void Awake()
	{
		m_tweenerList = new List<UITweener> ();
		FindGameObject ();
	}

	private void FindGameObject()
	{
		m_WeaponObj = transform.Find("Weapon").gameObject;
		m_WeaponSpriteObj = transform.Find("Weapon/Sprite").gameObject;
		m_WeaponEffectObj = transform.Find("Effect").gameObject;
		m_WeaponEffectSpriteObj = transform.Find("Effect/Sprite").gameObject;

		m_WeaponSprite = m_WeaponSpriteObj.GetComponent<UISprite >();
		m_WeaponEffectSprite = m_WeaponEffectSpriteObj.GetComponent<UISprite>();

		m_WeaponSprite.alpha = 0;
		m_WeaponEffectSprite.alpha = 0;
	}

	private void InitScripts()
	{
		foreach (UITweener t in m_tweenerList)
		{
			Destroy(t);
		}
		m_tweenerList.Clear ();

		// Unlike the other weapon effects here, the bow's effect starts at full alpha instead of
		// fading in.
		m_WeaponSprite.alpha = 1;
		m_WeaponEffectSprite.alpha = 1;
		m_WeaponObj.transform.localPosition = Vector3.zero;
		m_WeaponEffectObj.transform.localPosition = Vector3.zero;

		//모양
		TweenPosition tp1 = m_WeaponObj.AddComponent<TweenPosition>();
		// The bow moves to (7,2) between 0.066s and 0.466s, snaps to (-4,-2) at 0.6–0.63s, then
		// fades out from 0.733s to 1.266s.
		tp1.duration = 0.4f;
		tp1.delay = 0.066f;
		tp1.from = new Vector3(0,0,0);
		tp1.to = new Vector3(7,2,0);
		tp1.ignoreTimeScale = false;

		TweenPosition tp2 = m_WeaponObj.AddComponent<TweenPosition>();
		tp2.duration = 0.03f;
		tp2.delay = 0.6f;
		tp2.from = new Vector3(7,2,0);
		tp2.to = new Vector3(-4,-2,0);
		tp2.ignoreTimeScale = false;

		TweenAlpha ta1 = m_WeaponSpriteObj.AddComponent<TweenAlpha>();
		ta1.duration = 0.533f;
		ta1.delay = 0.733f;
		ta1.from = 1f;
		ta1.to = 0f;
		ta1.ignoreTimeScale = false;

		m_tweenerList.Add (tp1);
		m_tweenerList.Add (tp2);
		m_tweenerList.Add (ta1);

		//이펙트
		TweenPosition tp3 = m_WeaponEffectObj.AddComponent<TweenPosition>();
		// The effect pulls back to (-13,-3), eases to (-9,-2) at 0.6s, and flies to (93,37)
		// between 0.633s and 0.733s. It then fades out on the same schedule as the bow.
		tp3.duration = 0.4f;
		tp3.delay = 0.066f;
		tp3.from = new Vector3(0,0,0);
		tp3.to = new Vector3(-13,-3,0);
		tp3.ignoreTimeScale = false;

		TweenPosition tp4 = m_WeaponEffectObj.AddComponent<TweenPosition>();
		tp4.duration = 0.033f;
		tp4.delay = 0.6f;
		tp4.from = new Vector3(-13,-3,0);
		tp4.to = new Vector3(-9,-2,0);
		tp4.ignoreTimeScale = false;

		TweenPosition tp5 = m_WeaponEffectObj.AddComponent<TweenPosition>();
		tp5.duration = 0.1f;
		tp5.delay = 0.633f;
		tp5.from = new Vector3(-9,-2,0);
		tp5.to = new Vector3(93,37,0);
		tp5.ignoreTimeScale = false;

		TweenAlpha ta2 = m_WeaponEffectObj.AddComponent<TweenAlpha>();
		ta2.duration = 0.533f;
		ta2.delay = 0.733f;
		ta2.from = 1f;
		ta2.to = 0f;
		ta2.ignoreTimeScale = false;

		m_tweenerList.Add (tp3);
		m_tweenerList.Add (tp4);
		m_tweenerList.Add (tp5);
		m_tweenerList.Add (ta2);
	}


	private void SetUIData()
	{

	}
}
