/*
 * Plays a wizard cast: the weapon dips, jabs and returns while fading, and an effect fades in and
 * travels diagonally outward. Awake caches the Weapon and Effect objects and their sprites and
 * hides both sprites. Action and the TestLoop coroutine both restart the animation through
 * InitScripts. InitScripts destroys the tweeners held in m_tweenerList, resets alphas and
 * positions, and adds seven new tweeners. Awake must run before either entry point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeaponEffectWizard : MonoBehaviour, IBattleEffect
{
    private GameObject m_WeaponObj;
    private GameObject m_WeaponSpriteObj;
    private GameObject m_WeaponEffectObj;
    private GameObject m_WeaponEffectSpriteObj;

    private UISprite m_WeaponSprite;
    private UISprite m_WeaponEffectSprite;

    /// <summary>
    /// Holds the tweeners of the current run so a restart can destroy them first.
    /// </summary>
    private List<UITweener> m_tweenerList;

    public void Action(float delay)
    {
        // Restarts the cast from its reset pose.
        InitScripts();
    }

    /// <summary>
    /// Replays the animation repeatedly through a coroutine owned by this component.
    /// </summary>
    public void TestLoop()
    {
        StartCoroutine( TestLoopAction() );
    }

    /// <summary>
    /// There are ten passes, each restarting the animation and then waiting 2 s of scaled time,
    /// about 20 s in all. One run ends by about 0.62 s, so each plays through before the next
    /// reset. The coroutine stops if the GameObject is deactivated or destroyed.
    /// </summary>
    IEnumerator TestLoopAction()
    {
        for (int i=0; i<10; i++)
        {
            InitScripts();
            yield return new WaitForSeconds(2.0f);
        }
    }

    void Awake()
    {
        m_tweenerList = new List<UITweener>();

        FindGameObject();
    }

    void FindGameObject()
    {
        // transform.Find returns null for a missing child, so these lines throw if the prefab
        // lacks any path.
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
        // Removes the previous run's tweeners so components do not stack up on each replay.
        foreach (UITweener obj in m_tweenerList)
            Destroy(obj);

        m_tweenerList.Clear();

        m_WeaponSprite.alpha = 1.0f;
        m_WeaponEffectSprite.alpha = 0.0f;

        // Both objects return to their origin because every position tween below starts from zero.
        m_WeaponObj.transform.localPosition = Vector3.zero;
        m_WeaponEffectObj.transform.localPosition = Vector3.zero;

        var weaponPos = m_WeaponObj.AddComponent<TweenPosition>();
        // The weapon dips to (-10,-6) over 0.033–0.213 s, jabs to (15,12) over 0.3–0.333 s, and
        // returns to zero over 0.433–0.498 s. Each from matches the previous to.
        weaponPos.duration = 0.18f;
        weaponPos.delay = 0.033f;
        weaponPos.from = new Vector3(0.0f, 0.0f, 0.0f);
        weaponPos.to = new Vector3(-10f, -6f, 0f);
        weaponPos.ignoreTimeScale = false;

        var weaponPos2 = m_WeaponObj.AddComponent<TweenPosition>();
        weaponPos2.duration = 0.033f;
        weaponPos2.delay = 0.3f;
        weaponPos2.from = new Vector3(-10f, -6f, 0.0f);
        weaponPos2.to = new Vector3(15f, 12f, 0.0f);
        weaponPos2.ignoreTimeScale = false;

        var weaponPos3 = m_WeaponObj.AddComponent<TweenPosition>();
        weaponPos3.duration = 0.065f;
        weaponPos3.delay = 0.433f;
        weaponPos3.from = new Vector3(15f, 12f, 0.0f);
        weaponPos3.to = new Vector3(0.0f, 0f, 0.0f);
        weaponPos3.ignoreTimeScale = false;

        var weaponSprAlpha = m_WeaponObj.AddComponent<TweenAlpha>();
        // This alpha tween sits on the Weapon object rather than its Sprite child. It fades over
        // the same 0.433–0.498 s window as the return move.
        weaponSprAlpha.duration = 0.065f;
        weaponSprAlpha.delay = 0.433f;
        weaponSprAlpha.from = 1.0f;
        weaponSprAlpha.to = 0.0f;
        weaponSprAlpha.ignoreTimeScale = false;

        m_tweenerList.Add(weaponPos);
        m_tweenerList.Add(weaponPos2);
        m_tweenerList.Add(weaponPos3);
        m_tweenerList.Add(weaponSprAlpha);

        //effect ani
        var effectPos = m_WeaponEffectObj.AddComponent<TweenPosition>();
        // The effect travels from zero to (86,70) over 0.3–0.515 s.
        effectPos.duration = 0.215f;
        effectPos.delay = 0.3f;
        effectPos.from = new Vector3(0.0f, 0.0f, 0.0f);
        effectPos.to = new Vector3(86, 70, 0.0f);
        effectPos.ignoreTimeScale = false;

        var effectSprAlpha = m_WeaponEffectSpriteObj.AddComponent<TweenAlpha>();
        // The effect sprite fades in over 0.2136–0.3786 s, before and during the start of its
        // move. It fades out over 0.416–0.616 s, and the two windows do not overlap.
        effectSprAlpha.duration = 0.165f;
        effectSprAlpha.delay = 0.2136f;
        effectSprAlpha.from = 0.0f;
        effectSprAlpha.to = 1.0f;
        effectSprAlpha.ignoreTimeScale = false;

        var effectSprAlpha2 = m_WeaponEffectSpriteObj.AddComponent<TweenAlpha>();
        effectSprAlpha2.duration = 0.2f;
        effectSprAlpha2.delay = 0.416f;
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
