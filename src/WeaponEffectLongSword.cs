/*
 * Plays the long sword's swing with NGUI rotation and alpha tweens, added on each Action after the
 * previous run's tweeners are destroyed. Positions and rotations are not reset here. The blade's
 * tweens end back at 0°, while the effect ends turned to -105° but hidden. TestLoop replays the
 * swing ten times, two scaled seconds apart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeaponEffectLongSword : MonoBehaviour,IBattleEffect
{
	private GameObject m_WeaponObj;
	private GameObject m_WeaponSpriteObj;
	private GameObject m_WeaponEffectObj;
	private GameObject m_WeaponEffectSpriteObj;

	private UISprite m_WeaponSprite;
	private UISprite m_WeaponEffectSprite;

	private List<UITweener> m_tweenerList;

	public void Action(float delay)
	{
        InitScripts ();
    }

	public void TestLoop()
	{
		StartCoroutine (TestLoopAction ());
	}

	/// <summary>
	/// Each pass calls InitScripts, which destroys the previous pass's tweeners, so only one set
	/// exists at a time.
	/// </summary>
	private IEnumerator TestLoopAction()
	{
		for (int i = 0; i < 10; i++) {
			
			InitScripts ();
			yield return new WaitForSeconds (2);
		}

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

        //모양
        TweenRotation tr1 = m_WeaponObj.AddComponent<TweenRotation>();
		// The blade winds back to 15° over 0–0.2s and slashes to -105° at 0.3–0.333s. It then
		// returns to 0° while fading over 0.433–0.648s.
		tr1.duration = 0.2f;
		tr1.delay = 0.0f;
		tr1.from = new Vector3(0,0,0);
		tr1.to = new Vector3(0,0,15);
		tr1.ignoreTimeScale = false;

		TweenRotation tr2 = m_WeaponObj.AddComponent<TweenRotation>();
		tr2.duration = 0.033f;
		tr2.delay = 0.3f;
		tr2.from = new Vector3(0,0,15);
		tr2.to = new Vector3(0,0,-105);
		tr2.ignoreTimeScale = false;

		TweenRotation tr3 = m_WeaponObj.AddComponent<TweenRotation>();
		tr3.duration = 0.215f;
		tr3.delay = 0.433f;
		tr3.from = new Vector3(0,0,-105);
		tr3.to = new Vector3(0,0,0);
		tr3.ignoreTimeScale = false;

		TweenAlpha ta1 = m_WeaponSpriteObj.AddComponent<TweenAlpha>();
		ta1.duration = 0.215f;
		ta1.delay = 0.433f;
		ta1.from = 1f;
		ta1.to = 0f;
		ta1.ignoreTimeScale = false;

		m_tweenerList.Add (tr1);
		m_tweenerList.Add (tr2);
		m_tweenerList.Add (tr3);
		m_tweenerList.Add (ta1);

		//이펙트
		TweenRotation tr4 = m_WeaponEffectObj.AddComponent<TweenRotation>();
		// The slash trail turns from 15° to -105° in the same window as the blade while its sprite
		// fades in, then fades out over 0.45–0.55s. Its alpha starts at 0, so the rotation left
		// over from the last swing is not seen.
		tr4.duration = 0.033f;
		tr4.delay = 0.3f;
		tr4.from = new Vector3(0,0,15);
		tr4.to = new Vector3(0,0,-105);
		tr4.ignoreTimeScale = false;

		TweenAlpha ta2 = m_WeaponEffectSpriteObj.AddComponent<TweenAlpha>();
		ta2.duration = 0.033f;
		ta2.delay = 0.3f;
		ta2.from = 0f;
		ta2.to = 1f;
		ta2.ignoreTimeScale = false;

		TweenAlpha ta3 = m_WeaponEffectSpriteObj.AddComponent<TweenAlpha>();
		ta3.duration = 0.1f;
		ta3.delay = 0.45f;
		ta3.from = 1f;
		ta3.to = 0f;
		ta3.ignoreTimeScale = false;

		m_tweenerList.Add (tr4);
		m_tweenerList.Add (ta2);
		m_tweenerList.Add (ta3);
	}

	private void SetUIData()
	{

	}
}
