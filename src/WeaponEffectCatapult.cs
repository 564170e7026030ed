/*
 * Plays the catapult's throw. Action destroys the previous tweeners, places the arm at (30,-25)
 * with no rotation, then adds rotation tweens for the arm and position and alpha tweens for the
 * projectile, all on staggered delays. Awake fills the child references and hides both sprites
 * before any call.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponEffectCatapult : MonoBehaviour,IBattleEffect
{
	private GameObject m_WeaponObj;
	private GameObject m_WeaponSpriteObj;
	private GameObject m_WeaponEffectObj;
	private GameObject m_WeaponEffectSpriteObj;
	
	private UISprite m_WeaponSprite;
	private UISprite m_WeaponEffectSprite;
	
	/// <summary>
	/// Holds the tweeners of the last throw, destroyed and cleared at the start of the next one.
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
		m_WeaponEffectSprite.alpha = 0;
		// The arm's resting offset is reset on each run, so every throw starts from the same
		// place.
		m_WeaponObj.transform.localPosition = new Vector3(30,-25,0);
		m_WeaponEffectObj.transform.localPosition = Vector3.zero;
		// Resetting the rotation makes the arm start unrotated even if an earlier run was cut off
		// mid-swing when its tweeners were destroyed.
		m_WeaponObj.transform.localRotation = Quaternion.identity;

		//모양
		TweenRotation tp1 = m_WeaponObj.AddComponent<TweenRotation>();
		// The arm tilts to 26° over 0.066–0.432s, whips to 73° at 0.566–0.599s, and returns to 0°
		// by 0.665s. Its sprite then fades out until 1.231s.
		tp1.duration = 0.366f;
		tp1.delay = 0.066f;
		tp1.from = new Vector3(0,0,0);
		tp1.to = new Vector3(0,0,26);
		tp1.ignoreTimeScale = false;
		
		TweenRotation tp2 = m_WeaponObj.AddComponent<TweenRotation>();
		tp2.duration = 0.033f;
		tp2.delay = 0.566f;
		tp2.from = new Vector3(0,0,26);
		tp2.to = new Vector3(0,0,73);
		tp2.ignoreTimeScale = false;
		
		TweenRotation tp3 = m_WeaponObj.AddComponent<TweenRotation>();
		tp3.duration = 0.066f;
		tp3.delay = 0.599f;
		tp3.from = new Vector3(0,0,73);
		tp3.to = new Vector3(0,0,0);
		tp3.ignoreTimeScale = false;
		
		TweenAlpha ta1 = m_WeaponSpriteObj.AddComponent<TweenAlpha>();
		ta1.duration = 0.566f;
		ta1.delay = 0.665f;
		ta1.from = 1f;
		ta1.to = 0f;
		ta1.ignoreTimeScale = false;
		
		m_tweenerList.Add (tp1);
		m_tweenerList.Add (tp2);
		m_tweenerList.Add (tp3);
		m_tweenerList.Add (ta1);

		//이펙트
		TweenPosition tp4 = m_WeaponEffectObj.AddComponent<TweenPosition>();
		// The projectile fades in from 0.566s, jumps to (26,13) at 0.6s, and travels to (106,61)
		// between 0.633s and 0.732s. It fades out from 0.9s to 1.233s.
		tp4.duration = 0.033f;
		tp4.delay = 0.6f;
		tp4.from = new Vector3(0,0,0);
		tp4.to = new Vector3(26,13,0);
		tp4.ignoreTimeScale = false;
		
		TweenPosition tp5 = m_WeaponEffectObj.AddComponent<TweenPosition>();
		tp5.duration = 0.099f;
		tp5.delay = 0.633f;
		tp5.from = new Vector3(26,13,0);
		tp5.to = new Vector3(106,61,0);
		tp5.ignoreTimeScale = false;
		
		TweenAlpha ta2 = m_WeaponEffectObj.AddComponent<TweenAlpha>();
		ta2.duration = 0.1f;
		ta2.delay = 0.566f;
		ta2.from = 0f;
		ta2.to = 1f;
		ta2.ignoreTimeScale = false;

		TweenAlpha ta3 = m_WeaponEffectObj.AddComponent<TweenAlpha>();
		ta3.duration = 0.333f;
		ta3.delay = 0.9f;
		ta3.from = 1f;
		ta3.to = 0f;
		ta3.ignoreTimeScale = false;
		
		m_tweenerList.Add (tp4);
		m_tweenerList.Add (tp5);
		m_tweenerList.Add (ta2);
		m_tweenerList.Add (ta3);
	}
	
	private void SetUIData()
	{
		
	}
}
