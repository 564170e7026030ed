using UnityEngine;

/// <summary>
/// One standing character of a scene, cloned from Anchor_MM/Characters/CharacterSrc by
/// VisualNovelUI. Its body, head and effect textures take the three depth slots from m_Depth,
/// it stands left, centre or right, and it enters or leaves by the scene's fade type.
/// </summary>
[AddComponentMenu("Project/Scenes/VisualNovelScene/UI/VNCharacterUI")]
public class VNCharacterUI : MonoBehaviour
{
	/// <summary>
	/// SetTexture appends the atlas name and a slash to this base path to form the folder it loads
	/// from.
	/// </summary>
	private const string TEXTURE_PATH = "Textures/VisualNovel/Character/";
	private const float CHAR_X_GAP = 300f;		// 左右位置の中央からの距離
	private const float MOVE_GAP = 200f;		// イン・アウト演出の移動量
	/// <summary>
	/// Used by every alpha, move and shake tween this character adds.
	/// </summary>
	private const float FADE_DURATION = 0.5f;

	public VisualNovelUI m_VisualNovelUI = null;
	public VNSceneCharData m_SceneCharacterData = null;
	public VisualNovelCharData m_CharacterCodeData = null;
	/// <summary>
	/// The body draws at this depth, the head at +1 and the effect at +2, so the head draws over
	/// the body and the effect over both.
	/// </summary>
	public int m_Depth = 0;

	private UIWidget m_Widget;
	private UITexture m_BodyTexture;
	private UITexture m_HeadTexture;
	private UITexture m_EffectTexture;

	void Start()
	{
		FindGameObjects();
		SetUIData();
		// Runs after SetUIData because it takes the position set there as the base of every move.
		ShowFadeEffect();
	}

	private void FindGameObjects()
	{
		m_Widget = GetComponent<UIWidget>();
		m_BodyTexture = transform.Find("BodyTexture").GetComponent<UITexture>();
		m_HeadTexture = transform.Find("HeadTexture").GetComponent<UITexture>();
		m_EffectTexture = transform.Find("EffectTexture").GetComponent<UITexture>();
	}

	private void SetUIData()
	{
		Vector3 pos = transform.localPosition;

		switch (m_SceneCharacterData.CharacterPos)
		{
			// Left puts x at -300 and Right at 300; any other value centres it at 0, and y and z
			// are kept.
			case GLEnum.VNSceneCharPos.Left: pos.x = -CHAR_X_GAP; break;
			case GLEnum.VNSceneCharPos.Right: pos.x = CHAR_X_GAP; break;
			default: pos.x = 0f; break;
		}

		transform.localPosition = pos;

		// データなしは何も表示しない
		if (m_CharacterCodeData == null)
		{
			m_BodyTexture.gameObject.SetActive(false);
			m_HeadTexture.gameObject.SetActive(false);
			m_EffectTexture.gameObject.SetActive(false);
			return;
		}

		// The body sits at the local origin; the head and effect are offset by their own data
		// positions.
		SetTexture(m_BodyTexture, m_CharacterCodeData.BodySprite, m_Depth, 0f, 0f);
		SetTexture(m_HeadTexture, m_CharacterCodeData.HeadSprite, m_Depth + 1, m_CharacterCodeData.HeadPosX, m_CharacterCodeData.HeadPosY);
		SetTexture(m_EffectTexture, m_CharacterCodeData.EffectSprite, m_Depth + 2, m_CharacterCodeData.EffectPosX, m_CharacterCodeData.EffectPosY);
	}

	private void SetTexture(UITexture texture, string name, int depth, float posX, float posY)
	{
		// An empty name skips the load, and the texture object is hidden whenever no texture comes
		// back.
		Texture tex = string.IsNullOrEmpty(name) ? null : GL.Inst.ResourceMgr.GetVNCharacterTexture(TEXTURE_PATH + m_CharacterCodeData.AtlasName + "/", name);

		texture.gameObject.SetActive(tex != null);

		if (tex == null)
		{
			return;
		}

		texture.mainTexture = tex;
		texture.depth = depth;
		// The widget is sized to the texture before it is placed.
		texture.MakePixelPerfect();
		texture.transform.localPosition = new Vector3(posX, posY, 0f);
	}

	private void ShowFadeEffect()
	{
		Vector3 basePos = transform.localPosition;

		switch (m_SceneCharacterData.FadeType)
		{
			case GLEnum.VNSpriteFadeType.FadeIn:
			case GLEnum.VNSpriteFadeType.ZoomOutFadeIn:
				AddAlphaTween(0f, 1f);
				break;
			// The "In" moves start 200 away from the base and slide onto it while fading in; a
			// right-side character entering from the left starts at x 100 and ends at 300.
			case GLEnum.VNSpriteFadeType.LeftIn: AddMoveTween(basePos + Vector3.left * MOVE_GAP, basePos); AddAlphaTween(0f, 1f); break;
			case GLEnum.VNSpriteFadeType.RightIn: AddMoveTween(basePos + Vector3.right * MOVE_GAP, basePos); AddAlphaTween(0f, 1f); break;
			case GLEnum.VNSpriteFadeType.TopIn: AddMoveTween(basePos + Vector3.up * MOVE_GAP, basePos); AddAlphaTween(0f, 1f); break;
			case GLEnum.VNSpriteFadeType.BottomIn: AddMoveTween(basePos + Vector3.down * MOVE_GAP, basePos); AddAlphaTween(0f, 1f); break;
			case GLEnum.VNSpriteFadeType.FadeOut:
			case GLEnum.VNSpriteFadeType.DoubleFadeOut:
			case GLEnum.VNSpriteFadeType.ZoomOutFadeOut:
			case GLEnum.VNSpriteFadeType.ZoomInFadeOut:
				AddAlphaTween(1f, 0f);
				break;
			// The "Out" moves slide from the base to 200 away while fading out.
			case GLEnum.VNSpriteFadeType.LeftOut: AddMoveTween(basePos, basePos + Vector3.left * MOVE_GAP); AddAlphaTween(1f, 0f); break;
			case GLEnum.VNSpriteFadeType.RightOut: AddMoveTween(basePos, basePos + Vector3.right * MOVE_GAP); AddAlphaTween(1f, 0f); break;
			case GLEnum.VNSpriteFadeType.TopOut: AddMoveTween(basePos, basePos + Vector3.up * MOVE_GAP); AddAlphaTween(1f, 0f); break;
			case GLEnum.VNSpriteFadeType.BottomOut: AddMoveTween(basePos, basePos + Vector3.down * MOVE_GAP); AddAlphaTween(1f, 0f); break;
			case GLEnum.VNSpriteFadeType.Shake:
			case GLEnum.VNSpriteFadeType.Vibrate:
				AddShakeTween(basePos);
				break;
			case GLEnum.VNSpriteFadeType.ShakeOut:
				AddShakeTween(basePos);
				AddAlphaTween(1f, 0f);
				break;
			case GLEnum.VNSpriteFadeType.FadeInOut:
				TweenAlpha inOutTween = AddAlphaTween(0f, 1f);
				// The curve reaches full alpha at the halfway point and falls back to 0, so the
				// character shows and is gone again within 0.5 seconds.
				inOutTween.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
				break;
			case GLEnum.VNSpriteFadeType.Invert:
				// Invert only mirrors the character by negating its x scale and adds no tween;
				// fade types not listed add nothing.
				Vector3 scale = transform.localScale;
				scale.x = -scale.x;
				transform.localScale = scale;
				break;
		}
	}

	private TweenAlpha AddAlphaTween(float from, float to)
	{
		if (m_Widget != null)
		{
			// The widget starts at the tween's first value, so it is not drawn at its old alpha
			// before the tween starts.
			m_Widget.alpha = from;
		}

		TweenAlpha tween = gameObject.AddComponent<TweenAlpha>();
		tween.from = from;
		tween.to = to;
		tween.duration = FADE_DURATION;
		tween.method = UITweener.Method.EaseOut;
		tween.useFixedUpdate = true;
		return tween;
	}

	private void AddMoveTween(Vector3 from, Vector3 to)
	{
		// The character jumps to the start point before sliding.
		transform.localPosition = from;

		TweenPosition tween = gameObject.AddComponent<TweenPosition>();
		tween.from = from;
		tween.to = to;
		tween.duration = FADE_DURATION;
		tween.method = UITweener.Method.EaseOut;
		tween.useFixedUpdate = true;
	}

	private void AddShakeTween(Vector3 basePos)
	{
		TweenPosition tween = gameObject.AddComponent<TweenPosition>();
		tween.from = basePos;
		tween.to = basePos + Vector3.right * 30f;
		tween.duration = FADE_DURATION;
		// The curve scales a 30 unit offset to the right: +30 at 0.2, -21 at 0.4, +15, -9, then
		// back to the base position.
		tween.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.2f, 1f), new Keyframe(0.4f, -0.7f), new Keyframe(0.6f, 0.5f), new Keyframe(0.8f, -0.3f), new Keyframe(1f, 0f));
		tween.useFixedUpdate = true;
	}
}
