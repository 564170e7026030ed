/*
 * Picks the background weather effects for a territory from the active weekly event season. On
 * Start, FindObject caches the effect children under TerritoryBGPanel/EffectFX and hides them all.
 * SetEffect then turns on the season's fixed effects and sets a chance value, and ShowEffect rolls
 * against that chance to choose between rain or snow and a summer flare. The godray and bonus
 * effects stop looping after a delay through a coroutine.
 */
using System.Collections;
using UnityEngine;

public class TerritoryWeatherUI : MonoBehaviour
{
    private GameObject m_EffectFXObj;
    private GameObject m_GodrayObj;
    private GameObject m_GodrayObj2;
    private GameObject m_RainObj;
    private GameObject m_LeafObj;
    private GameObject m_SnowObj;
    private GameObject m_BonusObj;
    private GameObject m_FlareObj;
    private GLEnum.EventSeasonType m_SeasonType;

    /************************************************************/
    //	MONOBEHAVIOUR METHODS
    /************************************************************/
    void Start()
    {
        FindObject();
        SetEffect();
    }

    /************************************************************/
    //	Utils
    /************************************************************/
    private void FindObject()
    {
        // If any child path is missing, Find returns null and reading .gameObject throws.
        m_EffectFXObj = transform.Find("TerritoryBGPanel/EffectFX").gameObject;
        m_GodrayObj = m_EffectFXObj.transform.Find("TerritoryGodray").gameObject;
        m_GodrayObj2 = m_EffectFXObj.transform.Find("TerritoryGodray2").gameObject;
        m_RainObj = m_EffectFXObj.transform.Find("TerritoryRain").gameObject;
        m_LeafObj = m_EffectFXObj.transform.Find("TerritoryLeaf").gameObject;
        m_SnowObj = m_EffectFXObj.transform.Find("TerritorySnow").gameObject;
        m_BonusObj = m_EffectFXObj.transform.Find("TerritoryBonus").gameObject;
        m_FlareObj = m_EffectFXObj.transform.Find("TerritoryFlare").gameObject;
        // Every effect starts hidden, so only the ones SetEffect and ShowEffect enable are shown.
        m_GodrayObj.SetActive(false);
        m_GodrayObj2.SetActive(false);
        m_RainObj.SetActive(false);
        m_LeafObj.SetActive(false);
        m_SnowObj.SetActive(false);
        m_BonusObj.SetActive(false);
        m_FlareObj.SetActive(false);
    }

    private void SetEffect()
    {
        m_SeasonType = DM.Inst.EventData.GetActiveWeeklyEventSeasonType();
        // Seasons not listed below keep 0, so ShowEffect's roll can only take the flare branch,
        // which needs Summer.
        var showEffectPercent = 0f;
        switch (m_SeasonType)
        {
            case GLEnum.EventSeasonType.Spring:
                showEffectPercent = 0.1f;
                break;
            case GLEnum.EventSeasonType.Summer:
                showEffectPercent = 0.3f;
                m_GodrayObj.SetActive(true);
                m_GodrayObj2.SetActive(true);
                // The godrays loop for 10 seconds and then finish their current cycles.
                StopEffect(10f, m_GodrayObj);
                StopEffect(10f, m_GodrayObj2);
                break;
            case GLEnum.EventSeasonType.Fall:
                showEffectPercent = 0.1f;
                m_LeafObj.SetActive(true);
                break;
            case GLEnum.EventSeasonType.Winter:
                showEffectPercent = 0.3f;
                break;
            case GLEnum.EventSeasonType.Bonus:
                m_BonusObj.SetActive(true);
                StopEffect(15f, m_BonusObj);
                break;
        }

        // On the test server Summer gets 0, so the flare branch is taken unless the roll is
        // exactly 0, and Winter gets 1, so snow always shows.
        if (GL.Inst.IsTestServer == true)
        {
            switch (m_SeasonType)
            {
                case GLEnum.EventSeasonType.Summer:
                    showEffectPercent = 0.0f;
                    break;
                case GLEnum.EventSeasonType.Winter:
                    showEffectPercent = 1.0f;
                    break;
            }
        }
        ShowEffect(showEffectPercent);
    }

    private void ShowEffect(float effectValue)
    {
        // Random.Range with floats includes both ends. With Winter's 0.3, a roll of 0.25 gives
        // snow and a roll of 0.7 gives nothing. Spring's 0.1 means rain on about one load in ten.
        var rand = UnityEngine.Random.Range(0f, 1f);
        if (effectValue < rand)
        {
            switch (m_SeasonType)
            {
                case GLEnum.EventSeasonType.Summer:
                    m_FlareObj.SetActive(true);
                    break;
            }
        }
        else
        {
            switch (m_SeasonType)
            {
                case GLEnum.EventSeasonType.Spring:
                    m_RainObj.SetActive(true);
                    break;
                case GLEnum.EventSeasonType.Summer:
                    m_RainObj.SetActive(true);
                    break;
                case GLEnum.EventSeasonType.Winter:
                    m_SnowObj.SetActive(true);
                    break;
            }
        }
    }

    private void StopEffect(float stopTime, GameObject parentObj)
    {
        // The coroutine runs on this MonoBehaviour, so it stops if this object is destroyed or
        // deactivated before the delay ends.
        StartCoroutine(StopParticleLoop(stopTime, parentObj));
    }

    private IEnumerator StopParticleLoop(float time, GameObject particleParentObj)
    {
        yield return new WaitForSeconds(time);

        ParticleSystem[] particles = particleParentObj.GetComponentsInChildren<ParticleSystem>();
        if (particles != null)
        {
            foreach (var particle in particles)
            {
                var main = particle.main;
                // Clearing loop lets each system finish its current cycle and then stop, instead
                // of being cut off.
                main.loop = false;
            }
        }
    }
}
