using UnityEngine;

/// <summary>
/// The rise, scale and fade that CommonPopupEffect and CommonRewardEffect share; when the fade ends
/// the effect is removed through the EffectManager.
/// </summary>
public static class CommonEffectTween
{
	public static void Play(GameObject effectObj, GLEnum.EffectType effectType, Vector3 fromPosition, Vector3 toPosition,
		Vector3 fromScale, Vector3 toScale, float duration, bool ignoreTimeScale)
	{
		EffectCommonEventDele effectEvent = effectObj.AddComponent<EffectCommonEventDele>();
		effectEvent.m_ThisEffectType = effectType;

		// The tweens work in the parent's space, so the world positions are converted first.
		Transform parent = effectObj.transform.parent;
		Vector3 from = (parent != null) ? parent.InverseTransformPoint(fromPosition) : fromPosition;
		Vector3 to = (parent != null) ? parent.InverseTransformPoint(toPosition) : toPosition;
		effectObj.transform.localPosition = from;
		effectObj.transform.localScale = fromScale;

		TweenPosition position = effectObj.AddComponent<TweenPosition>();
		position.from = from;
		position.to = to;
		position.duration = duration;
		position.method = UITweener.Method.EaseOut;
		position.ignoreTimeScale = ignoreTimeScale;

		TweenScale scale = effectObj.AddComponent<TweenScale>();
		scale.from = fromScale;
		scale.to = toScale;
		scale.duration = duration;
		scale.method = UITweener.Method.EaseOut;
		scale.ignoreTimeScale = ignoreTimeScale;

		TweenAlpha alpha = effectObj.AddComponent<TweenAlpha>();
		alpha.from = 1f;
		alpha.to = 0f;
		alpha.duration = duration;
		alpha.method = UITweener.Method.EaseIn;
		alpha.ignoreTimeScale = ignoreTimeScale;
		alpha.onFinished = GL.Inst.GetEventDelegateList(effectEvent, "DestroyViaEffectManager");
	}
}
