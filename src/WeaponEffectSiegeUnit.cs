/*
 * Plays a siege-unit strike: the weapon raises, drops, recoils and fades while an effect object
 * flies outward and blinks. Awake caches the Weapon and Effect objects and their sprites and hides
 * them. Each Action call runs InitScripts, which removes the previous tweeners, resets alphas,
 * positions and rotation, and adds nine new tweeners with delays measured from the call.
 * m_tweenerList carries those tweeners from one call to the next, so Awake must run before Action.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponEffectSiegeUnit : MonoBehaviour, IBattleEffect
{
    private GameObject m_WeaponObj;
    private GameObject m_WeaponSpriteObj;
    private GameObject m_WeaponEffectObj;
    private GameObject m_WeaponEffectSpriteObj;

    private UISprite m_WeaponSprite;
    private UISprite m_WeaponEffectSprite;

    /// <summary>
    /// Holds the tweeners from the most recent run so the next run can destroy them before adding
    /// its own.
    /// </summary>
    private List<UITweener> m_tweenerList;

    /// <summary>
    /// Restarts the whole strike from the reset pose, cutting off any run still in progress.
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
        // transform.Find returns null for a missing child, so a prefab without these four paths
        // throws here.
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
        // Destroying the old components keeps them from accumulating on the objects with every
        // call. Unity's Destroy takes effect at the end of the frame.
        foreach (UITweener obj in m_tweenerList)
            Destroy(obj);

        m_tweenerList.Clear();

        m_WeaponSprite.alpha = 1.0f;
        m_WeaponEffectSprite.alpha = 0.0f;

        // Puts the weapon back at its start offset and angle and the effect at its origin, since
        // the last run's tweens left them elsewhere. The first weapon tween waits 0.033 s, so this
        // pose shows until then.
        m_WeaponObj.transform.localPosition = new Vector3(30f, -25f, 0f);
        m_WeaponEffectObj.transform.localPosition = Vector3.zero;
        m_WeaponObj.transform.localRotation = Quaternion.identity;

        // Four rotations chain with no gaps. The weapon raises from 0 to 77 degrees over
        // 0.033–0.216 s and holds until 0.283 s. It then drops to 0 by 0.299 s, recoils to -27 by
        // 0.332 s and settles at 0 by 0.365 s. Each from matches the previous to.
        var weaponRotate = m_WeaponObj.AddComponent<TweenRotation>();
        weaponRotate.duration = 0.183f;
        weaponRotate.delay = 0.033f;
        weaponRotate.from = new Vector3(0.0f, 0.0f, 0.0f);
        weaponRotate.to = new Vector3(0.0f, 0.0f, 77.0f);
        weaponRotate.ignoreTimeScale = false;

        var weaponRotate2 = m_WeaponObj.AddComponent<TweenRotation>();
        weaponRotate2.duration = 0.016f;
        weaponRotate2.delay = 0.283f;
        weaponRotate2.from = new Vector3(0.0f, 0.0f, 77.0f);
        weaponRotate2.to = new Vector3(0.0f, 0.0f, 0.0f);
        weaponRotate2.ignoreTimeScale = false;

        var weaponRotate3 = m_WeaponObj.AddComponent<TweenRotation>();
        weaponRotate3.duration = 0.033f;
        weaponRotate3.delay = 0.299f;
        weaponRotate3.from = new Vector3(0.0f, 0.0f, 0.0f);
        weaponRotate3.to = new Vector3(0.0f, 0.0f, -27.0f);
        weaponRotate3.ignoreTimeScale = false;

        var weaponRotate4 = m_WeaponObj.AddComponent<TweenRotation>();
        weaponRotate4.duration = 0.033f;
        weaponRotate4.delay = 0.332f;
        weaponRotate4.from = new Vector3(0.0f, 0.0f, -27.0f);
        weaponRotate4.to = new Vector3(0.0f, 0.0f, 0.0f);
        weaponRotate4.ignoreTimeScale = false;

        var weaponSprAlpha = m_WeaponSpriteObj.AddComponent<TweenAlpha>();
        // The fade starts as the recoil settles, at 0.332 s, and ends at 0.615 s.
        weaponSprAlpha.duration = 0.283f;
        weaponSprAlpha.delay = 0.332f;
        weaponSprAlpha.from = 1.0f;
        weaponSprAlpha.to = 0.0f;
        weaponSprAlpha.ignoreTimeScale = false;

        m_tweenerList.Add(weaponRotate);
        m_tweenerList.Add(weaponRotate2);
        m_tweenerList.Add(weaponRotate3);
        m_tweenerList.Add(weaponRotate4);
        m_tweenerList.Add(weaponSprAlpha);

        //effect ani
        var effectPos = m_WeaponEffectObj.AddComponent<TweenPosition>();
        // The effect moves in two legs. It goes from its origin to (26,13) starting at 0.3 s, then
        // on to (106,61) over 0.316–0.365 s. The second from repeats the first to, so the path has
        // no jump.
        effectPos.duration = 0.0165f;
        effectPos.delay = 0.3f;
        effectPos.from = new Vector3(0.0f, 0.0f, 0.0f);
        effectPos.to = new Vector3(26, 13, 0f);
        effectPos.ignoreTimeScale = false;

        var effectPos2 = m_WeaponEffectObj.AddComponent<TweenPosition>();
        effectPos2.duration = 0.049f;
        effectPos2.delay = 0.316f;
        effectPos2.from = new Vector3(26, 13, 0f);
        effectPos2.to = new Vector3(106f, 61, 0f);
        effectPos2.ignoreTimeScale = false;

        var effectSprAlpha = m_WeaponEffectObj.AddComponent<TweenAlpha>();
        // These alpha tweens sit on the Effect object itself rather than its Sprite child. The
        // fade-in runs 0.288–0.338 s and the fade-out 0.45–0.616 s.
        effectSprAlpha.duration = 0.05f;
        effectSprAlpha.delay = 0.288f;
        effectSprAlpha.from = 0.0f;
        effectSprAlpha.to = 1.0f;
        effectSprAlpha.ignoreTimeScale = false;

        var effectSprAlpha2 = m_WeaponEffectObj.AddComponent<TweenAlpha>();
        effectSprAlpha2.duration = 0.166f;
        effectSprAlpha2.delay = 0.45f;
        effectSprAlpha2.from = 1.0f;
        effectSprAlpha2.to = 0.0f;
        effectSprAlpha2.ignoreTimeScale = false;

        m_tweenerList.Add(effectPos);
        m_tweenerList.Add(effectPos2);
        m_tweenerList.Add(effectSprAlpha);
        m_tweenerList.Add(effectSprAlpha2);
    }

    void SetUIData()
    {
        
    }
}
