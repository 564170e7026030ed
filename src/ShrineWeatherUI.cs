/*
 * Sets up the shrine background's weather particles from the active weekly event season. Start
 * first finds every effect object under ShrineBGPanel/EffectFX and hides it. SetEffect then turns
 * on the season's fixed effects, picks a chance for rain or snow, and hands it to ShowEffect for
 * one random roll. Some effects are told to stop looping after a delay.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Shrine weather ui.
/// </summary>
public class ShrineWeatherUI : MonoBehaviour
{
	private GameObject m_EffectFXObj = null;
	
	private GameObject m_GodrayObj = null;
	private GameObject m_GodrayObj2 = null;
	private GameObject m_RainObj = null;
	private GameObject m_LeafObj = null;
	private GameObject m_SnowObj = null;
	private GameObject m_BonusObj = null;
	private GameObject m_FlareObj = null;
	
	private GLEnum.EventSeasonType m_SeasonType = GLEnum.EventSeasonType.None;

	private void Start()
	{
		FindObject();
		SetEffect();
	}
	
	// 오브젝트 Find
	private void FindObject()
	{
		m_EffectFXObj = transform.Find("ShrineBGPanel/EffectFX").gameObject;
		
		m_GodrayObj = m_EffectFXObj.transform.Find("TerritoryGodray").gameObject;
		m_GodrayObj2 = m_EffectFXObj.transform.Find("TerritoryGodray2").gameObject;
		m_RainObj = m_EffectFXObj.transform.Find("TerritoryRain").gameObject;
		m_LeafObj = m_EffectFXObj.transform.Find("TerritoryLeaf").gameObject;
		m_SnowObj = m_EffectFXObj.transform.Find("TerritorySnow").gameObject;
		m_BonusObj = m_EffectFXObj.transform.Find("TerritoryBonus").gameObject;
		m_FlareObj = m_EffectFXObj.transform.Find("TerritoryFlare").gameObject;

		m_GodrayObj.SetActive(false);
		m_GodrayObj2.SetActive(false);
		m_RainObj.SetActive(false);
		m_LeafObj.SetActive(false);
		m_SnowObj.SetActive(false);
		m_BonusObj.SetActive(false);
		m_FlareObj.SetActive(false);
	}
	
	// Weather Effect 세팅
	private void SetEffect()
	{
		// None, or a season not listed below, leaves effectValue at zero and enables no fixed
		// effect.
		m_SeasonType = DM.Inst.EventData.GetActiveWeeklyEventSeasonType();

		float effectValue = 0f;
		
		switch(m_SeasonType)
		{
			case GLEnum.EventSeasonType.Spring:
				// effectValue is the chance of the rolled weather in ShowEffect, so 0.1 gives
				// about a one-in-ten chance of rain in spring.
				effectValue = 0.1f;
				break;
			
			case GLEnum.EventSeasonType.Summer:
				effectValue = 0.3f;
				m_GodrayObj.SetActive(true);
				m_GodrayObj2.SetActive(true);

				// Godrays run for 10 seconds before their loops are turned off, and bonus effects
				// get 15.
				StopEffect(10f, m_GodrayObj);
				StopEffect(10f, m_GodrayObj2);
				
				m_FlareObj.SetActive(true);
				break;
			
			case GLEnum.EventSeasonType.Fall:
				effectValue = 0.1f;
				m_LeafObj.SetActive(true);
				break;
			
			case GLEnum.EventSeasonType.Winter:
				effectValue = 0.3f;
				break;
			
			case GLEnum.EventSeasonType.Bonus:
				m_BonusObj.SetActive(true);

				StopEffect(15f, m_BonusObj);
				break;
		}
		
		ShowEffect(effectValue);
	}
	
	// Weather Effect 보여줌
	private void ShowEffect(float effectValue)
	{
		// Example: Spring with effectValue 0.1 and a roll of 0.05 takes the else branch and shows
		// rain, while a roll of 0.6 shows nothing new.
		float randValue = UnityEngine.Random.Range(0f, 1f);
		
		if(effectValue < randValue)
		{
			switch(m_SeasonType)
			{
				case GLEnum.EventSeasonType.Summer:
					m_FlareObj.SetActive(true);
					break;
			}
		}
		else
		{
			// Fall has no case here, so a winning roll adds nothing to its falling leaves.
			switch(m_SeasonType)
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
				
				case GLEnum.EventSeasonType.Bonus:
					break;
			}
		}
	}

	private void StopEffect(float stopTime, GameObject parentObj)
	{
		// The coroutine runs on this component, so it ends if the object is disabled or destroyed
		// before the delay is over.
		StartCoroutine(StopParticleLoop(stopTime, parentObj));
	}

	private IEnumerator StopParticleLoop(float time, GameObject particleParentObj)
	{
		yield return new WaitForSeconds(time);

		ParticleSystem[] particles = particleParentObj.GetComponentsInChildren<ParticleSystem>();
		if(particles != null)
		{
			foreach(ParticleSystem particle in particles)
			{
				var main = particle.main;
				// Turning off loop lets each particle system finish its current cycle and stop
				// emitting instead of being cut off abruptly.
				main.loop = false;
			}
		}
	}
	
}
