
/*
 * Shows the battle's weather effect from m_WeatherType, which must be set before Start runs. Start
 * finds the Sun, Cloud, Rain, Snow and Fog objects under Anchor_MM/EffectFX, hides all of them,
 * then enables the ones for the chosen weather. Cloud, Rain, Fog and Snow each also fade in the
 * cloud layer; None or any unlisted value shows nothing.
 */
using UnityEngine;


public class BattleFieldWeatherUI : MonoBehaviour
{
	//*** constant
	private const float CLOUD_TIME = 1.0f;
	private const float CLOUD_DELAY = 0.5f;
	/// <summary>
	/// The cloud sprite fades from 0 to 0.16 alpha over 1 s, after a 0.5 s delay.
	/// </summary>
	private const float CLOUD_END_ALPHA = 0.16f;

	//*** public var
	public GLEnum.BattleWeatherType m_WeatherType = GLEnum.BattleWeatherType.None;

	//*** private var
	private GameObject m_EffectFXObj;
	private GameObject m_SunObj;
	private GameObject m_CloudObj;
	private GameObject m_CloudSpriteObj;
	private GameObject m_RainObj;
	private GameObject m_SnowObj;
	private GameObject m_FogObj;


	void Start()
	{
		// find game object>>>>
		FindGameObject();

		// set UI data>>>>
		SetUIData();
	}

	void FindGameObject()
	{
		m_EffectFXObj = transform.Find("Anchor_MM/EffectFX").gameObject;
		m_SunObj = m_EffectFXObj.transform.Find("Sun").gameObject;
		m_CloudObj = m_EffectFXObj.transform.Find("Cloud").gameObject;
		m_CloudSpriteObj = m_CloudObj.transform.Find("CloudSprite").gameObject;
		m_RainObj = m_EffectFXObj.transform.Find("Rain").gameObject;
		m_SnowObj = m_EffectFXObj.transform.Find("Snow").gameObject;
		m_FogObj = m_EffectFXObj.transform.Find("Fog").gameObject;

		m_SunObj.SetActive(false);
		m_CloudObj.SetActive(false);
		m_RainObj.SetActive(false);
		m_SnowObj.SetActive(false);
		m_FogObj.SetActive(false);
	}

	void SetUIData()
	{
		switch ( m_WeatherType )
		{
			case GLEnum.BattleWeatherType.Sun:
				m_SunObj.SetActive(true);
				break;
			case GLEnum.BattleWeatherType.Cloud:
				SetCloudEffect();
				break;
			case GLEnum.BattleWeatherType.Rain:
				SetCloudEffect();
				m_RainObj.SetActive(true);
				break;
			case GLEnum.BattleWeatherType.Fog:
				SetCloudEffect();
				m_FogObj.SetActive(true);
				break;
			case GLEnum.BattleWeatherType.Snow:
				SetCloudEffect();
				m_SnowObj.SetActive(true);
				break;
		}
	}

	/// <summary>
	/// The sprite is switched off while a TweenAlpha is added and configured, and switched back on
	/// afterwards. With ignoreTimeScale false the fade follows Time.timeScale, and EaseIn starts it
	/// slowly.
	/// </summary>
	void SetCloudEffect()
	{
		m_CloudSpriteObj.SetActive(false);

		TweenAlpha tweenAlpha = m_CloudSpriteObj.AddComponent<TweenAlpha>();
		tweenAlpha.from = 0.0f;
		tweenAlpha.to = CLOUD_END_ALPHA;
		tweenAlpha.duration = CLOUD_TIME;
		tweenAlpha.delay = CLOUD_DELAY;
		tweenAlpha.ignoreTimeScale = false;
		tweenAlpha.method = UITweener.Method.EaseIn;

		m_CloudSpriteObj.SetActive(true);
		m_CloudObj.SetActive(true);
	}
}
