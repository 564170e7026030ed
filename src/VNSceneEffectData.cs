using System.Collections.Generic;

/// <summary>
/// One staged effect of a scene: its layer order, where it plays (background, foreground, map),
/// when it starts and how long it lasts, and the sound it plays.
/// </summary>
public class VNSceneEffectData
{
	private int m_Order;											// 연출 순서 (depth)
	private GLEnum.VNSceneEffectType m_EffectType;					// 연출 위치
	private float m_EffectDelay;									// 시작 지연 시간
	private float m_EffectDuration;									// 연출 시간
	private string m_Sound;											// 효과음 명칭

	public VNSceneEffectData(Dictionary<string, object> dataDict)
	{
		m_Order = JsonUtil.GetIntValue(dataDict, "EO");
		m_EffectType = (GLEnum.VNSceneEffectType)JsonUtil.GetIntValue(dataDict, "ET");
		m_EffectDelay = JsonUtil.GetFloatValue(dataDict, "ED");
		m_EffectDuration = JsonUtil.GetFloatValue(dataDict, "EDT");
		m_Sound = JsonUtil.GetStringValue(dataDict, "ES");
	}

	public int Order
	{
		get { return m_Order; }
	}
	public GLEnum.VNSceneEffectType EffectType
	{
		get { return m_EffectType; }
	}
	public float EffectDelay
	{
		get { return m_EffectDelay; }
	}
	public float EffectDuration
	{
		get { return m_EffectDuration; }
	}
	public string Sound
	{
		get { return m_Sound; }
	}
}
