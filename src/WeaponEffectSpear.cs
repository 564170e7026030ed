/*
 * Plays a spear thrust: the weapon pulls back, lunges forward and returns while fading, and an
 * effect shoots ahead along x. Awake caches the Weapon and Effect objects and their sprites and
 * hides the sprites. Each Action call goes through InitScripts, which destroys the tweeners kept
 * in m_tweenerList from the previous run, resets alphas and positions, and adds seven new
 * tweeners. Awake must run before Action so the list exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponEffectSpear : MonoBehaviour, IBattleEffect
{
    private GameObject m_WeaponObj;
    private GameObject m_WeaponSpriteObj;
    private GameObject m_WeaponEffectObj;
    private GameObject m_WeaponEffectSpriteObj;

    private UISprite m_WeaponSprite;
    private UISprite m_WeaponEffectSprite;

    /// <summary>
    /// Holds the tweeners from the last run so they can be destroyed when the thrust restarts.
    /// </summary>
    private List<UITweener> m_tweenerList;

    public void Action(float delay)
    {
        // Restarts the thrust from the reset pose on every call.
        InitScripts();
    }

    void Awake()
    {
        m_tweenerList = new List<UITweener>();

        FindGameObject();
    }

    void FindGameObject()
    {
        // transform.Find returns null when a child is missing, so these lines throw if the prefab
        // lacks the expected paths.
        m_WeaponObj = transform.Find("Weapon").gameObject;
        m_WeaponSpriteObj = transform.Find("Weapon/Sprite").gameObject;
        m_WeaponEffectObj = transform.Find("Effect").gameObject;
        m_WeaponEffectSpriteObj = transform.Find("Effect/Sprite").gameObject;

        m_WeaponSprite = m_WeaponSpriteObj.GetComponent<UISprite>();
        m_WeaponEffectSprite = m_WeaponEffectSpriteObj.GetComponent<UISprite>();

        m_WeaponSprite.alpha = 0.0f;
        m_WeaponEffectSprite.alpha = 0.0f;
    }

    void InitScripts()
    {
        // Removes the previous run's tweeners so components do not pile up on the objects.
        foreach (UITweener obj in m_tweenerList)
            Destroy(obj);

        m_tweenerList.Clear();

        m_WeaponSprite.alpha = 1.0f;
        m_WeaponEffectSprite.alpha = 0.0f;
        // The weapon ends the last run at x = -6 and the effect at x = 110, so both return to zero
        // before the new tweens start from there.
        m_WeaponObj.transform.localPosition = Vector3.zero;
        m_WeaponEffectObj.transform.localPosition = Vector3.zero;

        var tp = m_WeaponObj.AddComponent<TweenPosition>();
        // Windup and thrust: the weapon moves back to x -6 over 0–0.2 s, forward to 46 over
        // 0.216–0.249 s, then back to -6 over 0.4–0.6 s. Each from equals the previous to, which
        // avoids jumps.
        tp.duration = 0.2f;
        tp.delay = 0.0f;
        tp.from = new Vector3(0.0f, 0.0f, 0.0f);
        tp.to = new Vector3(-6f, 0f, 0.0f);
        tp.ignoreTimeScale = false;

        var tp2 = m_WeaponObj.AddComponent<TweenPosition>();
        tp2.duration = 0.033f;
        tp2.delay = 0.216f;
        tp2.from = new Vector3(-6f, 0f, 0f);
        tp2.to = new Vector3(46f, 0f, 0.0f);
        tp2.ignoreTimeScale = false;

        var tp3 = m_WeaponObj.AddComponent<TweenPosition>();
        tp3.duration = 0.2f;
        tp3.delay = 0.4f;
        tp3.from = new Vector3(46f, 0f, 0f);
        tp3.to = new Vector3(-6f, 0f, 0.0f);
        tp3.ignoreTimeScale = false;

        var weaponSprAlpha = m_WeaponSpriteObj.AddComponent<TweenAlpha>();
        // The weapon fades over 0.366–0.599 s, ending just as its return move does.
        weaponSprAlpha.duration = 0.233f;
        weaponSprAlpha.delay = 0.366f;
        weaponSprAlpha.from = 1.0f;
        weaponSprAlpha.to = 0.0f;
        weaponSprAlpha.ignoreTimeScale = false;

        m_tweenerList.Add(tp);
        m_tweenerList.Add(tp2);
        m_tweenerList.Add(tp3);
        m_tweenerList.Add(weaponSprAlpha);

        //effect ani
        var effectPos = m_WeaponEffectObj.AddComponent<TweenPosition>();
        // The effect shoots from 0 to 110 along x during 0.3–0.333 s, just after the thrust peaks
        // at 0.249 s.
        effectPos.duration = 0.033f;
        effectPos.delay = 0.3f;
        effectPos.from = new Vector3(0.0f, 0.0f, 0.0f);
        effectPos.to = new Vector3(110, 0f, 0.0f);
        effectPos.ignoreTimeScale = false;

        var effectSprAlpha = m_WeaponEffectObj.AddComponent<TweenAlpha>();
        // These alpha tweens target the Effect object itself. The fade-in runs 0.283–0.349 s and
        // the fade-out 0.466–0.599 s.
        effectSprAlpha.duration = 0.066f;
        effectSprAlpha.delay = 0.283f;
        effectSprAlpha.from = 0.0f;
        effectSprAlpha.to = 1.0f;
        effectSprAlpha.ignoreTimeScale = false;

        var effectSprAlpha2 = m_WeaponEffectObj.AddComponent<TweenAlpha>();
        effectSprAlpha2.duration = 0.133f;
        effectSprAlpha2.delay = 0.466f;
        effectSprAlpha2.from = 1.0f;
        effectSprAlpha2.to = 0.0f;
        effectSprAlpha2.ignoreTimeScale = false;

        m_tweenerList.Add(effectPos);
        m_tweenerList.Add(effectSprAlpha);
        m_tweenerList.Add(effectSprAlpha2);
    }

    void SetUIData()
    {
        
    }
}
