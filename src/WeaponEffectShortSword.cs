/*
 * Plays a short-sword swing by stacking tweener components on a fixed child hierarchy. Awake
 * caches the Weapon and Effect objects and their sprites, then hides both sprites. Each Action
 * call runs InitScripts, which removes the tweeners from the previous run, resets the sprite
 * alphas and adds a fresh set with staggered delays. Together these form one swing of about 0.65
 * s. Awake must run before Action, because m_tweenerList is created there.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponEffectShortSword : MonoBehaviour, IBattleEffect
{
    private GameObject m_WeaponObj;
    private GameObject m_WeaponSpriteObj;
    private GameObject m_WeaponEffectObj;
    private GameObject m_WeaponEffectSpriteObj;

    private UISprite m_WeaponSprite;
    private UISprite m_WeaponEffectSprite;

    /// <summary>
    /// Holds the tweeners added by the last InitScripts call so the next call can remove them
    /// before adding new ones.
    /// </summary>
    private List<UITweener> m_tweenerList;

    /// <summary>
    /// Restarts the swing from its first frame. A call made mid-swing drops the running tweeners
    /// and starts over.
    /// </summary>
    public void Action(float delay)
    {
        InitScripts();
    }

    void Awake()
    {
        m_tweenerList = new List<UITweener>();

        FindGameObject();
    }

    void FindGameObject()
    {
        // transform.Find returns null for a missing child, so reading .gameObject throws if any of
        // these four paths is absent.
        m_WeaponObj = transform.Find("Weapon").gameObject;
        m_WeaponSpriteObj = transform.Find("Weapon/Sprite").gameObject;
        m_WeaponEffectObj = transform.Find("Effect").gameObject;
        m_WeaponEffectSpriteObj = transform.Find("Effect/Sprite").gameObject;

        m_WeaponSprite = m_WeaponSpriteObj.GetComponent<UISprite>();
        m_WeaponEffectSprite = m_WeaponEffectSpriteObj.GetComponent<UISprite>();

        // Both sprites start hidden, so nothing shows until the first Action call.
        m_WeaponSprite.alpha = 0.0f;
        m_WeaponEffectSprite.alpha = 0.0f;
    }

    void InitScripts()
    {
        // Without this, one full set of tweener components would pile up on the objects per call.
        // Unity's Destroy takes effect at the end of the frame.
        foreach (UITweener obj in m_tweenerList)
            Destroy(obj);

        m_tweenerList.Clear();
        m_tweenerList.Clear();

        // Undoes the end state of the last run, where both sprites had faded to zero.
        m_WeaponSprite.alpha = 1.0f;
        m_WeaponEffectSprite.alpha = 0.0f;

        // The three weapon rotations run back to back without overlapping: 0 to 15 degrees over
        // 0–0.2 s, a hold, 15 to -105 over 0.3–0.333 s, then back to 0 over 0.383–0.599 s. Each
        // from equals the previous to, so changing one angle means changing the next from as well,
        // or the weapon jumps.
        var weaponRotate = m_WeaponObj.AddComponent<TweenRotation>();
        weaponRotate.duration = 0.2f;
        weaponRotate.delay = 0.0f;
        weaponRotate.from = new Vector3(0.0f, 0.0f, 0.0f);
        weaponRotate.to = new Vector3(0.0f, 0.0f, 15.0f);
        weaponRotate.ignoreTimeScale = false;

        var weaponRotate2 = m_WeaponObj.AddComponent<TweenRotation>();
        weaponRotate2.duration = 0.033f;
        weaponRotate2.delay = 0.3f;
        weaponRotate2.from = new Vector3(0.0f, 0.0f, 15.0f);
        weaponRotate2.to = new Vector3(0.0f, 0.0f, -105.0f);
        weaponRotate2.ignoreTimeScale = false;

        var weaponRotate3 = m_WeaponObj.AddComponent<TweenRotation>();
        weaponRotate3.duration = 0.216f;
        weaponRotate3.delay = 0.383f;
        weaponRotate3.from = new Vector3(0.0f, 0.0f, -105.0f);
        weaponRotate3.to = new Vector3(0.0f, 0.0f, 0.0f);
        weaponRotate3.ignoreTimeScale = false;

        // The weapon fades out over 0.433–0.648 s, while it is still rotating back.
        var weaponSprAlpha = m_WeaponSpriteObj.AddComponent<TweenAlpha>();
        weaponSprAlpha.duration = 0.215f;
        weaponSprAlpha.delay = 0.433f;
        weaponSprAlpha.from = 1.0f;
        weaponSprAlpha.to = 0.0f;
        weaponSprAlpha.ignoreTimeScale = false;

        m_tweenerList.Add(weaponRotate);
        m_tweenerList.Add(weaponRotate2);
        m_tweenerList.Add(weaponRotate3);
        m_tweenerList.Add(weaponSprAlpha);

        //effect ani
        var effectRotate = m_WeaponEffectObj.AddComponent<TweenRotation>();
        // The effect arc copies the timing and angles of the weapon's 15 to -105 slash, so it
        // sweeps together with the blade.
        effectRotate.duration = 0.033f;
        effectRotate.delay = 0.3f;
        effectRotate.from = new Vector3(0.0f, 0.0f, 15.0f);
        effectRotate.to = new Vector3(0.0f, 0.0f, -105.0f);
        effectRotate.ignoreTimeScale = false;

        var effectSprAlpha = m_WeaponEffectSpriteObj.AddComponent<TweenAlpha>();
        // The effect flashes in over the same 0.3–0.333 s window as the slash and fades again over
        // 0.45–0.55 s.
        effectSprAlpha.duration = 0.033f;
        effectSprAlpha.delay = 0.3f;
        effectSprAlpha.from = 0.0f;
        effectSprAlpha.to = 1.0f;
        effectSprAlpha.ignoreTimeScale = false;

        var effectSprAlpha2 = m_WeaponEffectSpriteObj.AddComponent<TweenAlpha>();
        effectSprAlpha2.duration = 0.1f;
        effectSprAlpha2.delay = 0.45f;
        effectSprAlpha2.from = 1.0f;
        effectSprAlpha2.to = 0.0f;
        effectSprAlpha2.ignoreTimeScale = false;

        m_tweenerList.Add(effectRotate);
        m_tweenerList.Add(effectSprAlpha);
        m_tweenerList.Add(effectSprAlpha2);
    }

    void SetUIData()
    {
        
    }
}
