/*
 * Plays a titan swing in which the weapon and an effect rotate together on the raise. Then the
 * weapon slashes and swings back while the effect flies off and fades. Awake caches the Weapon and
 * Effect objects and their sprites and hides them. Each Action call runs InitScripts, which
 * destroys the tweeners left in m_tweenerList, resets alphas, the effect position and the
 * rotations, and adds eight new tweeners. Awake must run before Action.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponEffectTitan : MonoBehaviour, IBattleEffect
{
    private GameObject m_WeaponObj;
    private GameObject m_WeaponSpriteObj;
    private GameObject m_WeaponEffectObj;
    private GameObject m_WeaponEffectSpriteObj;

    private UISprite m_WeaponSprite;
    private UISprite m_WeaponEffectSprite;

    /// <summary>
    /// Keeps the last run's tweeners so the next InitScripts can remove them.
    /// </summary>
    private List<UITweener> m_tweenerList;

    public void Action(float delay)
    {
        // Restarts the swing from its reset pose every time it is called.
        InitScripts();
    }

    void Awake()
    {
        m_tweenerList = new List<UITweener>();

        FindGameObject();
    }

    void FindGameObject()
    {
        // transform.Find returns null for a missing child, so .gameObject throws if any path is
        // absent.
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
        // Prevents tweener components from accumulating with each call. Unity's Destroy takes
        // effect at the end of the frame.
        foreach (UITweener obj in m_tweenerList)
            Destroy(obj);

        m_tweenerList.Clear();

        m_WeaponSprite.alpha = 1.0f;
        // Unlike the other weapon effects here, the effect sprite starts fully visible rather than
        // hidden.
        m_WeaponEffectSprite.alpha = 1.0f;

        // This position equals effectPos.from, so the effect does not jump when its move begins at
        // 0.3 s.
        m_WeaponEffectObj.transform.localPosition = new Vector3(-35f, -25f, 0f);
        m_WeaponObj.transform.localRotation = Quaternion.identity;
        m_WeaponEffectSpriteObj.transform.localRotation = Quaternion.identity;

        var weaponRotate = m_WeaponObj.AddComponent<TweenRotation>();
        // The weapon raises from 0 to 35 degrees over 0.033–0.233 s, slashes to -75 over 0.3–0.333
        // s, then swings back to 35 over 0.333–0.463 s. It ends at 35, and the identity reset
        // above undoes that on the next call.
        weaponRotate.duration = 0.2f;
        weaponRotate.delay = 0.033f;
        weaponRotate.from = new Vector3(0.0f, 0.0f, 0.0f);
        weaponRotate.to = new Vector3(0.0f, 0.0f, 35f);
        weaponRotate.ignoreTimeScale = false;

        var weaponRotate2 = m_WeaponObj.AddComponent<TweenRotation>();
        weaponRotate2.duration = 0.033f;
        weaponRotate2.delay = 0.3f;
        weaponRotate2.from = new Vector3(0.0f, 0.0f, 35f);
        weaponRotate2.to = new Vector3(0.0f, 0.0f, -75f);
        weaponRotate2.ignoreTimeScale = false;

        var weaponRotate3 = m_WeaponObj.AddComponent<TweenRotation>();
        weaponRotate3.duration = 0.13f;
        weaponRotate3.delay = 0.333f;
        weaponRotate3.from = new Vector3(0.0f, 0.0f, -75f);
        weaponRotate3.to = new Vector3(0.0f, 0.0f, 35f);
        weaponRotate3.ignoreTimeScale = false;

        var weaponSprAlpha = m_WeaponSpriteObj.AddComponent<TweenAlpha>();
        // The fade shares the window of the return swing, 0.333–0.463 s.
        weaponSprAlpha.duration = 0.13f;
        weaponSprAlpha.delay = 0.333f;
        weaponSprAlpha.from = 1.0f;
        weaponSprAlpha.to = 0.0f;
        weaponSprAlpha.ignoreTimeScale = false;

        m_tweenerList.Add(weaponRotate);
        m_tweenerList.Add(weaponRotate2);
        m_tweenerList.Add(weaponRotate3);
        m_tweenerList.Add(weaponSprAlpha);

        //effect ani
        var effectRotate = m_WeaponEffectObj.AddComponent<TweenRotation>();
        // The effect rotation copies the weapon's raise in both timing and angle, then straightens
        // from 35 to 0 during the slash window of 0.3–0.333 s.
        effectRotate.duration = 0.2f;
        effectRotate.delay = 0.033f;
        effectRotate.from = new Vector3(0.0f, 0.0f, 0.0f);
        effectRotate.to = new Vector3(0.0f, 0.0f, 35f);
        effectRotate.ignoreTimeScale = false;

        var effectRotate2 = m_WeaponEffectObj.AddComponent<TweenRotation>();
        effectRotate2.duration = 0.033f;
        effectRotate2.delay = 0.3f;
        effectRotate2.from = new Vector3(0.0f, 0.0f, 35f);
        effectRotate2.to = new Vector3(0.0f, 0.0f, 0.0f);
        effectRotate2.ignoreTimeScale = false;

        var effectPos = m_WeaponEffectObj.AddComponent<TweenPosition>();
        // The effect flies from (-35,-25) to (128,68) over 0.3–0.365 s.
        effectPos.duration = 0.065f;
        effectPos.delay = 0.3f;
        effectPos.from = new Vector3(-35f, -25f, 0f);
        effectPos.to = new Vector3(128, 68f, 0f);
        effectPos.ignoreTimeScale = false;
        
        var effectSprAlpha2 = m_WeaponEffectObj.AddComponent<TweenAlpha>();
        // The effect fades out over 0.333–0.383 s, overlapping the end of its flight.
        effectSprAlpha2.duration = 0.05f;
        effectSprAlpha2.delay = 0.333f;
        effectSprAlpha2.from = 1.0f;
        effectSprAlpha2.to = 0.0f;
        effectSprAlpha2.ignoreTimeScale = false;

        m_tweenerList.Add(effectRotate);
        m_tweenerList.Add(effectRotate2);
        m_tweenerList.Add(effectPos);
        m_tweenerList.Add(effectSprAlpha2);
    }

    void SetUIData()
    {
        
    }
}
