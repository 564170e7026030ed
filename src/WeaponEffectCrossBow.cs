/*
 * Plays the crossbow's shot. Each Action destroys the last run's tweeners, resets both children to
 * the origin and their alphas, and adds position and alpha tweens whose delays stagger the recoil
 * and the bolt's flight. Awake must already have found the children and hidden both sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponEffectCrossBow : MonoBehaviour,IBattleEffect
{
	private GameObject m_WeaponObj;
	private GameObject m_WeaponSpriteObj;
	private GameObject m_WeaponEffectObj;
	private GameObject m_WeaponEffectSpriteObj;

	private UISprite m_WeaponSprite;
	private UISprite m_WeaponEffectSprite;

	/// <summary>
	/// Holds the tweeners of the previous shot, destroyed before a new set is added.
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

		m_WeaponSprite.alpha = 1;
		// The bolt starts hidden and ta2 fades it in, so it is not seen at the origin before
		// launch.
		m_WeaponEffectSprite.alpha = 0;
		m_WeaponObj.transform.localPosition = Vector3.zero;
		m_WeaponEffectObj.transform.localPosition = Vector3.zero;

		//모양
		TweenPosition tp1 = m_WeaponObj.AddComponent<TweenPosition>();
		// The crossbow draws back to (-4,0) over the first 0.2s, kicks to (4,1) at 0.3–0.333s, and
		// fades out between 0.4s and 0.633s.
		tp1.duration = 0.2f;
		tp1.delay = 0.0f;
		tp1.from = new Vector3(0,0,0);
		tp1.to = new Vector3(-4,0,0);
		tp1.ignoreTimeScale = false;

		TweenPosition tp2 = m_WeaponObj.AddComponent<TweenPosition>();
		tp2.duration = 0.033f;
		tp2.delay = 0.3f;
		tp2.from = new Vector3(-4,0,0);
		tp2.to = new Vector3(4,1,0);
		tp2.ignoreTimeScale = false;

		TweenAlpha ta1 = m_WeaponSpriteObj.AddComponent<TweenAlpha>();
		ta1.duration = 0.233f;
		ta1.delay = 0.4f;
		ta1.from = 1f;
		ta1.to = 0f;
		ta1.ignoreTimeScale = false;

		m_tweenerList.Add (tp1);
		m_tweenerList.Add (tp2);
		m_tweenerList.Add (ta1);

		//이펙트
		TweenPosition tp3 = m_WeaponEffectObj.AddComponent<TweenPosition>();
		// From 0.266s the bolt moves to (20,4) and on to (122,19). It fades in over 0.033–0.299s
		// and fades out over 0.333–0.599s.
		tp3.duration = 0.0165f;
		tp3.delay = 0.266f;
		tp3.from = new Vector3(0,0,0);
		tp3.to = new Vector3(20,4,0);
		tp3.ignoreTimeScale = false;

		TweenPosition tp4 = m_WeaponEffectObj.AddComponent<TweenPosition>();
		tp4.duration = 0.0165f;
		tp4.delay = 0.266f;
		tp4.from = new Vector3(20,4,0);
		tp4.to = new Vector3(122,19,0);
		tp4.ignoreTimeScale = false;

		TweenAlpha ta2 = m_WeaponEffectObj.AddComponent<TweenAlpha>();
		ta2.duration = 0.266f;
		ta2.delay = 0.033f;
		ta2.from = 0f;
		ta2.to = 1f;
		ta2.ignoreTimeScale = false;

		TweenAlpha ta3 = m_WeaponEffectObj.AddComponent<TweenAlpha>();
		ta3.duration = 0.266f;
		ta3.delay = 0.333f;
		ta3.from = 1f;
		ta3.to = 0f;
		ta3.ignoreTimeScale = false;

		m_tweenerList.Add (tp3);
		m_tweenerList.Add (tp4);
		m_tweenerList.Add (ta2);
		m_tweenerList.Add (ta3);
	}


	private void SetUIData()
	{

	}
}
