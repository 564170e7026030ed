using System.Collections;
using UnityEngine;

/// <summary>
/// One staged effect of a scene, cloned from Anchor_MM/Effects/EffectSrc by VisualNovelUI (MAP
/// effects are put under the map texture). It waits the effect's delay, plays its sound and shows
/// its widget at m_Depth for the effect's duration, fading in and out.
/// </summary>
[AddComponentMenu("Project/Scenes/VisualNovelScene/UI/VNEffectUI")]
public class VNEffectUI : MonoBehaviour
{
	public VisualNovelUI m_VisualNovelUI = null;
	public VNSceneEffectData m_SceneEffectData = null;
	public int m_Depth = 0;

	private UIWidget m_Widget;

	void Start()
	{
		m_Widget = GetComponent<UIWidget>();

		if (m_Widget != null)
		{
			m_Widget.depth = m_Depth;
			m_Widget.alpha = 0f;
		}

		StartCoroutine(ShowEffect());
	}

	private IEnumerator ShowEffect()
	{
		if (m_SceneEffectData.EffectDelay > 0f)
		{
			yield return new WaitForSeconds(m_SceneEffectData.EffectDelay);
		}

		if (!string.IsNullOrEmpty(m_SceneEffectData.Sound))
		{
			GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.OneShot, m_SceneEffectData.Sound);
		}

		if (m_Widget == null)
		{
			yield break;
		}

		// 時間なしは表示したまま
		if (m_SceneEffectData.EffectDuration <= 0f)
		{
			m_Widget.alpha = 1f;
			yield break;
		}

		TweenAlpha tween = gameObject.AddComponent<TweenAlpha>();
		tween.from = 0f;
		tween.to = 1f;
		tween.duration = m_SceneEffectData.EffectDuration;
		tween.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.2f, 1f), new Keyframe(0.8f, 1f), new Keyframe(1f, 0f));
		tween.useFixedUpdate = true;

		yield return new WaitForSeconds(m_SceneEffectData.EffectDuration);

		gameObject.SetActive(false);
	}
}
