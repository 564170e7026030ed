/*
 * Fades between scenes using a full-screen panel kept under the game UI root. It adds a
 * cloud-and-decoration transition when both scenes are map-type scenes and the config allows it.
 * The constructor picks cloud mode and the fade colour. LoadScene finds or builds the panel and
 * its parts. LaunchNextScene starts a fade-out and passes its duration to the scene manager.
 * UpdateScene advances whichever fade is running each frame, and both fades feed the same alpha
 * into UpdateEffect to move the clouds. Derived scenes tune durations and colours through
 * protected members and hook the end of each fade through the virtual callbacks.
 */
using UnityEngine;
using System;

public class FadableScene : SceneBase {

	//---------------------------------------------------------------//
	// scene resource path
	//---------------------------------------------------------------//
	private	const string	SCENE_RES_PATH		= "Prefabs/FadableScene/";
	private const string	FADABLE_PANEL_NAME	= "FadablePanel";
	private const string	FADABLE_PLANE_NAME	= "FadablePlane";
	private const string	FADABLE_CLOUD_NAME	= "CloudPlane";
	private const string	BG_PANEL_NAME		= "BGPanel";

	//---------------------------------------------------------------//
	// control values
	//---------------------------------------------------------------//
	private const float		DEFAULT_FADEIN_DURATION	= 0.5f;
	private const float		DEFAULT_FADEOUT_DURATION= 0.5f;
	/// <summary>
	/// Side and top cloud positions: each cloud slides from its START offset toward its END offset
	/// as the cover alpha rises; see UpdateEffect.
	/// </summary>
	private const float		X_START_POS				= 1500f;
	private const float		X_END_POS				= 700f;
	private const float		Y_START_POS				= 900f;
	private const float		Y_END_POS				= 300f;

	//---------------------------------------------------------------//
	// cached fields
	//---------------------------------------------------------------//
	protected GameObject	m_FadablePanelObj;
	protected GameObject	m_FadablePlaneObj;
	protected GameObject	m_FadableCloudObj;
	protected UIPanel		m_FadablePanel;
	protected UISprite		m_FadablePlane;

	protected GameObject	m_BGPanelObj;
	protected GameObject	m_BGSpriteObj;
	protected GameObject	m_EmptyBGSpriteObj;
	protected UISprite		m_BGSprite;
	protected UISprite		m_EmptyBGSprite;

	GameObject				m_DecoObj;

	Transform				m_CloudLeftTrans;
	Transform				m_CloudRightTrans;
	Transform				m_CloudTopTrans;
	Transform				m_CloudBottomTrans;
	Transform				m_CloudTopLeftTrans;
	Transform				m_CloudTopRightTrans;
	Transform				m_CloudBottomLeftTrans;
	Transform				m_CloudBottomRightTrans;

	//---------------------------------------------------------------//
	// values
	//---------------------------------------------------------------//
	protected float		m_FadeInDuration;
	protected float		m_FadeOutDuration;
	private float		m_FadeInDeltaTime;
	private float		m_FadeOutDeltaTime;
	private bool		m_DoFadeIn;
	private bool		m_DoFadeOut;
	private Color		m_FadeColor;
	private Color		m_CurrColor;

	/// <summary>
	/// Applied to the background panel in FindGameObjects, so a derived class must set these before
	/// LoadScene runs.
	/// </summary>
	protected bool		m_ShowBGPattern = true;
	protected Color		m_BGColor = Color.white;

	//---------------------------------------------------------------//
	// others
	//---------------------------------------------------------------//
	private ConfigData	m_ConfigData;
	/// <summary>
	/// Static, so it is shared by every instance and reset by each new scene's constructor;
	/// UpdateEffect reads it on every fade frame.
	/// </summary>
	private static bool	m_IsCloudMode;

	public FadableScene() : base() {
		m_FadeInDuration	= DEFAULT_FADEIN_DURATION;
		m_FadeOutDuration	= DEFAULT_FADEOUT_DURATION;
		m_FadeInDeltaTime	= 0f;
		m_FadeOutDeltaTime	= 0f;
		m_DoFadeIn			= false;
		m_DoFadeOut			= false;
		m_IsCloudMode		= false;
		m_ConfigData		= DM.Inst.ConfigData;

		// FindGameObjects has not run yet, so the cloud fields are still null here; this call only
		// sets cloud mode and the fade colours. The plane gets its colour later, in LoadScene.
		SetCloudMode(GL.Inst.SceneMgr.PrevSceneType, GL.Inst.SceneMgr.CurrSceneType);
	}

	#region SceneBase Interface Override Function
	public override void LoadScene() {
		// 다음 씬에 사용할 자원들을 등록한다.
		PrepareLoadScene();

		FindGameObjects();
		// Applies the colour that SetCloudMode chose in the constructor: white for the cloud
		// transition, black otherwise.
		m_FadablePlane.color = m_CurrColor;
	}

	public override void LaunchNextScene(GLEnum.SceneType nextSceneType, bool isReload) {
		if (GL.Inst.IsInitManager == true) {
			Firebase.Analytics.FirebaseAnalytics.SetCurrentScreen(nextSceneType.ToString(), string.Empty);
		}

		GLEnum.SceneType currSceneType	= GL.Inst.SceneMgr.CurrSceneType;

		// Runs even when no transition follows. Because the panel is found by now, this also shows
		// or hides the cloud and decoration objects for the coming fade.
		SetCloudMode(currSceneType, nextSceneType);

		// The popups, effects, fade and launch run only for a real scene change or a forced
		// reload. A request for the current scene without reload does nothing beyond the
		// cloud-mode update.
		if (currSceneType != nextSceneType || isReload == true) {
			GL.Inst.PopupMgr.CloseAllPopup();
			GL.Inst.EffectMgr.DestroyAllEffects();

			// Territory requests turn into the shrine scene when the current territory is a
			// shrine. Any exception in this lookup, such as missing user or territory data, sends
			// the game to the logo scene instead.
			try {
				if (nextSceneType == GLEnum.SceneType.TerritoryScene && DM.Inst.UserInfoData.CurrTerritoryData.IsShrine == true) {
					nextSceneType = GLEnum.SceneType.ShrineScene;
				}
			}
			catch {
				Debug.LogWarning("FadableScene::LaunchNextScene:CurrTerritoryData is NULL!!!");
				nextSceneType = GLEnum.SceneType.LogoScene;
			}

			DoFadeOut();
			// The scene manager receives the fade-out duration, so the next scene can load once
			// the screen is covered.
			GL.Inst.SceneMgr.LaunchScene(nextSceneType, m_FadeOutDuration, isReload);
		}
	}

	public override void DestroyScene() {
	}

	/// <summary>
	/// Both flags are checked, but DoFadeIn and DoFadeOut each clear the other flag, so at most one
	/// fade advances per frame.
	/// </summary>
	public override void UpdateScene() {
		if (m_DoFadeIn == true) DoFadeInUpdate();
		if (m_DoFadeOut == true) DoFadeOutUpdate();
	}
	#endregion

	//---------------------------------------------------------------//
	// properties
	//---------------------------------------------------------------//
	protected Color		FadeColor		{ get { return m_FadeColor; } set { m_FadeColor = value; } }
	protected float		FadeInDuration	{ get { return m_FadeInDuration; } set { m_FadeInDuration = value; } }
	protected float		FadeOutDuration	{ get { return m_FadeOutDuration; } set { m_FadeOutDuration = value; } }
	protected bool		IsFadeIn		{ get { return m_DoFadeIn; } }
	protected bool		IsFadeOut		{ get { return m_DoFadeOut; } }
	
	//---------------------------------------------------------------//
	// commonly controlled
	//---------------------------------------------------------------//
	protected void	DoFadeIn() {
		// No alpha is set here; the first DoFadeInUpdate frame sets it to just under 1, so the
		// panel starts fully covering.
		m_FadablePlane.color	= m_CurrColor = m_FadeColor;

		m_FadablePanelObj.SetActive(true);
		m_FadeInDeltaTime		= 0.0f;
		m_DoFadeOut				= false;
		m_DoFadeIn				= true;
	}

	protected void DoFadeOut() {
		m_FadablePlane.color	= m_CurrColor = m_FadeColor;

		// Alpha is zeroed before activation so the panel does not flash fully opaque for a frame
		// before the first update.
		m_FadablePanel.alpha	= 0f;
		m_FadablePanelObj.SetActive(true);
		m_FadeOutDeltaTime		= 0f;
		m_DoFadeIn				= false;
		m_DoFadeOut				= true;
	}

	protected virtual void PrepareLoadScene() {
		GL.Inst.SoundMgr.MakeSceneSoundList(GL.Inst.SceneMgr.CurrSceneType);
	}

	protected virtual void	OnFadeInEnd() {
	}

	protected virtual void	OnFadeOutEnd() {
	}

	//---------------------------------------------------------------//
	// find referenced objects
	//---------------------------------------------------------------//
	private void FindGameObjects() {
		// Once created, the panel stays under the UI root across scenes, so later scenes take the
		// else branch and reuse it, decorations included.
		Transform fadabletrans	= GL.Inst.GameUIRootObj.transform.Find(FADABLE_PANEL_NAME);
		if (fadabletrans == null) {
			m_FadablePanelObj					= UnityEngine.Object.Instantiate(Resources.Load(SCENE_RES_PATH + FADABLE_PANEL_NAME)) as GameObject;
			m_FadablePanelObj.name				= FADABLE_PANEL_NAME;
			m_FadablePanelObj.transform.parent	= GL.Inst.GameUIRootObj.transform;
			m_FadablePlaneObj					= m_FadablePanelObj.transform.Find(FADABLE_PLANE_NAME).gameObject;
			m_FadableCloudObj					= m_FadablePanelObj.transform.Find(FADABLE_CLOUD_NAME).gameObject;
			m_DecoObj							= m_FadablePanelObj.transform.Find("DecoObject").gameObject;

			UIPanel	panel	= m_FadablePanelObj.GetComponent<UIPanel>();

			// The panel is anchored past every camera edge by 10% of the UI camera size (e.g. size
			// 1000 gives 100 units of overhang per side), so cloud edges are not seen at the
			// borders.
			int	padding	= (int)(GL.Inst.UICameraSize * 0.1f);
			panel.updateAnchors			= UIRect.AnchorUpdate.OnStart;
			panel.leftAnchor.target		= GL.Inst.UICamera.transform;
			panel.leftAnchor.absolute	= -padding;
			panel.rightAnchor.target	= GL.Inst.UICamera.transform;
			panel.rightAnchor.absolute	= padding;
			panel.topAnchor.target		= GL.Inst.UICamera.transform;
			panel.topAnchor.absolute	= padding;
			panel.bottomAnchor.target	= GL.Inst.UICamera.transform;
			panel.bottomAnchor.absolute	= -padding;
			panel.ResetAnchors();

			// Decorations are added only when the panel is first built; after that they persist
			// with it. They start hidden and are shown by SetCloudMode in cloud mode.
			AddIntroDeco(0, false, 8f);
			AddIntroDeco(1, true, 5f);
			m_DecoObj.SetActive(false);
		} else {
			m_FadablePanelObj					= fadabletrans.gameObject;
			m_FadablePlaneObj					= fadabletrans.Find(FADABLE_PLANE_NAME).gameObject;
			m_FadableCloudObj					= fadabletrans.Find(FADABLE_CLOUD_NAME).gameObject;
			m_DecoObj							= fadabletrans.Find("DecoObject").gameObject;
		}
		
		m_FadablePanel	= m_FadablePanelObj.GetComponent<UIPanel>();
		m_FadablePlane	= m_FadablePlaneObj.GetComponent<UISprite>();

		// The background panel is optional. Without it the BG sprite fields stay null, which
		// SetEmptyBGColor checks for.
		Transform bgtrans	= GL.Inst.GameUIRootObj.transform.Find(BG_PANEL_NAME);
		if (bgtrans != null) {
			m_BGSpriteObj						= bgtrans.Find("BGSprite").gameObject;
			m_EmptyBGSpriteObj					= bgtrans.Find("EmptyBGSprite").gameObject;

			m_BGSprite							= m_BGSpriteObj.GetComponent<UISprite>();
			m_EmptyBGSprite						= m_EmptyBGSpriteObj.GetComponent<UISprite>();

			m_BGSpriteObj.SetActive(m_ShowBGPattern);
			m_EmptyBGSprite.color				= m_BGColor;
		}

		m_CloudLeftTrans							= m_FadableCloudObj.transform.Find("CloudLeft");
		m_CloudRightTrans							= m_FadableCloudObj.transform.Find("CloudRight");
		m_CloudTopTrans								= m_FadableCloudObj.transform.Find("CloudTop");
		m_CloudBottomTrans							= m_FadableCloudObj.transform.Find("CloudBottom");
		m_CloudTopLeftTrans							= m_FadableCloudObj.transform.Find("CloudTopLeft");
		m_CloudTopRightTrans						= m_FadableCloudObj.transform.Find("CloudTopRight");
		m_CloudBottomLeftTrans						= m_FadableCloudObj.transform.Find("CloudBottomLeft");
		m_CloudBottomRightTrans						= m_FadableCloudObj.transform.Find("CloudBottomRight");
	}

	private void AddIntroDeco(int decoNum, bool Direction, float duration) {
		Vector3 pos		= new Vector3(0f, -70f, 10f);
		AddIntroDeco(decoNum, Direction, duration, pos);
	}

	/// <summary>
	/// Builds one spinning decoration under m_DecoObj. It uses the texture picked by decoNum, draws
	/// at depth decoNum + 1, and loops a full turn every duration seconds, clockwise or
	/// counter-clockwise by Direction, at 80% scale.
	/// </summary>
	private void AddIntroDeco(int decoNum, bool Direction, float duration, Vector3 position) {
		GameObject EffectObj	= new GameObject();
		EffectObj.name = "StartIntroDeco";
		EffectObj.layer = this.m_FadablePanelObj.layer;

		EffectObj.transform.parent = this.m_DecoObj.transform;

		UITexture texture		= EffectObj.AddComponent<UITexture>();
		texture.mainTexture		= GL.Inst.LoadStartDecoTexture(decoNum);
		texture.MakePixelPerfect();
		texture.depth			= decoNum + 1;
		TweenRotation tween		= EffectObj.AddComponent<TweenRotation>();
		tween.from				= Vector3.zero;
		tween.to				= new Vector3(0f, 0f, Direction ? 360f : -360f);
		tween.style				= UITweener.Style.Loop;
		tween.duration			= duration;

		EffectObj.transform.localPosition	= position;
		EffectObj.transform.localScale		= new Vector3(0.8f, 0.8f, 1f);
	}

	//---------------------------------------------------------------//
	// do fading calc
	//---------------------------------------------------------------//
	private	void	DoFadeInUpdate() {
		float		newAlpha	= 1.0f;

		if (m_FadeInDeltaTime < m_FadeInDuration) {
			m_FadeInDeltaTime			+= Time.deltaTime;
			// Maps elapsed time onto 0..π/2 for a sine ease. With duration 0.5 and 0.25 s elapsed,
			// the angle is π/4 and sin is about 0.707, so fade-in alpha is about 0.293.
			float	resizedDeltaTime	= (m_FadeInDeltaTime / m_FadeInDuration) * (0.5f * Mathf.PI);
			newAlpha					= 1.0f - Mathf.Sin(resizedDeltaTime);
		} else {
			newAlpha					= 0.0f;
			m_FadeInDeltaTime			= 0.0f;
			m_DoFadeIn					= false;
			// At the end of a fade-in the panel is hidden entirely, and only after that does the
			// derived class get OnFadeInEnd.
			m_FadablePanelObj.SetActive(false);
			OnFadeInEnd();
		}

		m_FadablePanel.alpha			= newAlpha;

		UpdateEffect(newAlpha);
	}

	private	void	DoFadeOutUpdate() {
		float		newAlpha	= 0.0f;

		if (m_FadeOutDeltaTime < m_FadeOutDuration) {
			m_FadeOutDeltaTime			+= Time.deltaTime;
			float	resizedDeltaTime	= (m_FadeOutDeltaTime / m_FadeOutDuration) * (0.5f * Mathf.PI);
			// Same sine ease as the fade-in, rising instead of falling. The panel stays active at
			// alpha 1 after the fade ends, keeping the screen covered while the next scene loads.
			newAlpha					= Mathf.Sin(resizedDeltaTime);
		} else {
			newAlpha					= 1.0f;
			m_FadeOutDeltaTime			= 1.0f;
			m_DoFadeOut					= false;
			OnFadeOutEnd();
		}

		m_FadablePanel.alpha			= newAlpha;

		UpdateEffect(newAlpha);
	}

	/// <summary>
	/// Cloud mode needs the scene-effect setting on and both scenes among territory, shrine,
	/// kingdom and world. Any other pair, in either order, fades through black.
	/// </summary>
	private void SetCloudMode(GLEnum.SceneType sceneType1, GLEnum.SceneType sceneType2) {
		m_IsCloudMode	= (m_ConfigData.SceneEffectOn == true) && (
				(sceneType1 == GLEnum.SceneType.TerritoryScene ||
				sceneType1 == GLEnum.SceneType.ShrineScene ||
				sceneType1 == GLEnum.SceneType.KingdomScene ||
				sceneType1 == GLEnum.SceneType.WorldScene	) &&
				(sceneType2 == GLEnum.SceneType.TerritoryScene ||
				sceneType2 == GLEnum.SceneType.ShrineScene ||
				sceneType2 == GLEnum.SceneType.KingdomScene ||
				sceneType2 == GLEnum.SceneType.WorldScene)
		);

		m_CurrColor	= m_FadeColor = m_IsCloudMode ? Color.white : Color.black;

		// Null before FindGameObjects has run, as in the constructor call; then only the mode and
		// colours change.
		if (m_FadableCloudObj != null) {
			m_DecoObj.SetActive(m_IsCloudMode);
			m_FadableCloudObj.SetActive(m_IsCloudMode);
		}
	}

	/// <summary>
	/// Moves the clouds by the current cover alpha. Vector2.Lerp clamps t, so the side clouds use
	/// alpha * 2 and finish at alpha 0.5. At alpha 0.25, the left cloud sits at x = -1500 + 0.5 *
	/// 800 = -1100. The top and bottom clouds take the full range, and the corner clouds use 1 -
	/// alpha, so they move the opposite way.
	/// </summary>
	protected virtual void UpdateEffect(float alpha) {
		if (m_IsCloudMode == false) {
			return;
		}

		m_CloudLeftTrans.localPosition	= Vector2.Lerp(new Vector2(-X_START_POS, 0f), new Vector2(-X_END_POS, 0f), alpha * 2);
		m_CloudRightTrans.localPosition	= Vector2.Lerp(new Vector2(X_START_POS, 0f), new Vector2(X_END_POS, 0f), alpha * 2);
		m_CloudTopTrans.localPosition	= Vector2.Lerp(new Vector2(0f, Y_START_POS), new Vector2(0f, Y_END_POS), alpha);
		m_CloudBottomTrans.localPosition= Vector2.Lerp(new Vector2(0f, -900f), new Vector2(0f, -300f), alpha);

		m_CloudTopLeftTrans.localPosition	= Vector2.Lerp(new Vector2(-300f, 180f), new Vector2(-700f, Y_END_POS), 1 - alpha);
		m_CloudTopRightTrans.localPosition	= Vector2.Lerp(new Vector2(375f, 225f), new Vector2(X_END_POS, Y_END_POS), 1-alpha);
		m_CloudBottomLeftTrans.localPosition= Vector2.Lerp(new Vector2(-500f, -300f), new Vector2(-700f, -300f), 1 - alpha);
		m_CloudBottomRightTrans.localPosition= Vector2.Lerp(new Vector2(750f, -450f), new Vector2(X_END_POS, -300f), 1 - alpha);
		
		// The plane alpha follows the panel alpha only in cloud mode; otherwise only the panel
		// alpha fades.
		m_FadablePlane.alpha = alpha;
		
	}

	//---------------------------------------------------------------//
	// utility functions
	//---------------------------------------------------------------//
	protected Vector2	GetTargetPos(GameObject focusObj, GameObject camObj, float size) {
		if (focusObj == null) {
			return Vector2.zero;
		}
	
		Camera		cam			= camObj.GetComponent<Camera>();
		Vector3		orgCamPos	= cam.transform.localPosition;
		float		orgCamSize	= cam.orthographicSize;
	
		Vector3		camPos		= focusObj.transform.position;
		camPos.z				= orgCamPos.z;	//	not 0
		camPos					= cam.transform.parent.worldToLocalMatrix * new Vector4(camPos.x, camPos.y, camPos.z, 1);
	
		UIDraggableCamera draggableCam = camObj.GetComponent<UIDraggableCamera>();
		Bounds rootBounds		= NGUIMath.CalculateAbsoluteWidgetBounds(draggableCam.rootForBounds);
	
		Vector2 rootMin			= new Vector2(rootBounds.min.x, rootBounds.min.y);
		Vector2 rootMax			= new Vector2(rootBounds.max.x, rootBounds.max.y);
	
		// Moves and resizes the camera briefly, only to turn its viewport corners into world
		// points at the target position and size.
		cam.transform.localPosition	= camPos;
		cam.orthographicSize		= size;
		Vector3 perspectiveMin		= new Vector3(cam.rect.xMin * Screen.width, cam.rect.yMin * Screen.height, 0);
		Vector3 perspectiveMax		= new Vector3(cam.rect.xMax * Screen.width, cam.rect.yMax * Screen.height, 0);
		perspectiveMin				= cam.ScreenToWorldPoint(perspectiveMin);
		perspectiveMax				= cam.ScreenToWorldPoint(perspectiveMax);

		// The camera returns to its old position and to its size before the call.
		cam.transform.localPosition	= orgCamPos;
		cam.orthographicSize		= orgCamSize;
	
		Vector2	constrainedPos		= NGUIMath.ConstrainRect(rootMin, rootMax, perspectiveMin, perspectiveMax);
	
		// Subtracts the offset that ConstrainRect returns, which pulls the view back inside the
		// root bounds when it would extend past them.
		camPos.x					-= constrainedPos.x;
		camPos.y					-= constrainedPos.y;
	
		return camPos;
	}

	/// <summary>
	/// The colour is stored even without a background panel, so FindGameObjects applies it on the
	/// next LoadScene.
	/// </summary>
	protected void SetEmptyBGColor(Color color) {
		m_BGColor		= color;
		if (m_EmptyBGSprite != null) {
			m_EmptyBGSprite.color			= m_BGColor;
		}
	}
}
