/*
 * Runs the startup logo sequence and then moves on to the login scene. LoadScene builds the list
 * of logos to show, based on the client's market flags, and instantiates the logo panel.
 * UpdateScene calls ShowLogoUpdate every frame. That method waits out fades and video states,
 * loads each logo when its timer is at zero, and advances the index after SHOW_DURATION. For a
 * video entry it waits until OnVideoLoad, OnVideoEnd or OnVideoError changes the video flags.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LogoScene : FadableScene
{
	private const string SCENE_RES_PATH = "Prefabs/LogoScene/";

	private const string SCENE_TEX_PATH = "Textures/Logo/";

	private const float SHOW_DURATION = 0.5f;

	private readonly Color32 KAKAO_BG_COLOR = new Color32(250, 225, 0, 255);



	private GameObject 			m_GameUIRootObj;
	private GameObject 			m_LogoPanelObj;
	private GameObject 			m_LogoTextureObj;
	private GameObject 			m_LogoBGSpriteObj;

	private UITexture			m_LogoTexture;
	private UISprite			m_LogoBGSprite;

	private List<LogoData>		m_LogoDataList;
	private int 				m_CurrLogoIndex;
	private float				m_CurrDeltaTime;

	/// <summary>
	/// Set by SetLogoTexture for a video entry and cleared by OnVideoLoad or OnVideoError. While it
	/// is set, the sequence is frozen.
	/// </summary>
	private bool				m_IsVideoLoad;
	/// <summary>
	/// Set while the video plays. OnVideoEnd clears it and ends that logo's timer.
	/// </summary>
	private bool				m_IsVideoPlay;
	private bool				m_IsVideoStart;



	private enum LogoType
	{
		None = -1,

		Image = 0,
		Video
	}

	private enum StretchMethod
	{
		None = 0,
		Fit,
		Fill
	}

	private struct LogoData
	{
		public string 	m_SpriteName;
		public Color 	m_BGColor;
		public LogoType m_LogoType;
		public StretchMethod m_StretchMethod;

		public LogoData(string spriteName, Color bgColor, LogoType logoType, StretchMethod stretchMethod)
		{
			this.m_SpriteName = spriteName;
			this.m_BGColor = bgColor;
			this.m_LogoType = logoType;
			this.m_StretchMethod = stretchMethod;
		}
	}


	// 최초 씬 로딩시 실행
	public override void LoadScene()
	{
		// Set before base.LoadScene so they are already in place when the base class runs.
		m_ShowBGPattern = false;
		m_BGColor = Color.black;
		
		base.LoadScene();

		FindGameObjects();
		InitScripts();

		m_LogoDataList = new List<LogoData>();
		m_LogoDataList.Add(new LogoData("Logo_Brirevan", Color.white, LogoType.Image, StretchMethod.None));

		if (GL.Inst.IsKakao)
		{
			if (GL.Inst.IsVideoPlaySupport)
			{
				m_LogoDataList.Add(new LogoData("Splash_Kakao.mp4", KAKAO_BG_COLOR, LogoType.Video, StretchMethod.Fit));
			}
		}
		else if (GL.Inst.ClientMarket == GLEnum.MarketType.GooglePlay)
		{
			// Inserted at index 0, so this logo is shown before the default one.
			m_LogoDataList.Insert(0, new LogoData("Logo_GooglePlay", Color.white, LogoType.Image, StretchMethod.None));
		}

		for (int i = 0; i < m_LogoDataList.Count; i++)
		{
			if (m_LogoDataList[i].m_LogoType == LogoType.Video)
				break;

		}

		m_CurrLogoIndex = 0;
		m_CurrDeltaTime = 0;

		GL.Inst.HideLoadingPopup();
	}
	
	// Scene의 로딩이 완료된 후 실행
	public override void LateLoadScene()
	{
		GL.Inst.SoundMgr.PlaySceneSound(GLEnum.SoundPlayType.OneShot, GLEnum.LogoSceneSound.EFM_Logo);
	}
	
	// Scene이 삭제될 때 실행
	public override void DestroyScene()
	{
		GL.Inst.InitLang();
		
		Destroy(m_LogoPanelObj);
		
		base.DestroyScene();
	}
	
	// 매 frame마다 실행
	public override void UpdateScene()
	{
		base.UpdateScene();
		
		if (m_CurrLogoIndex < m_LogoDataList.Count)
		{
			ShowLogoUpdate();
		}
	}


	void FindGameObjects()
	{
		m_GameUIRootObj 	= GL.Inst.GameUIRootObj;

		// The panel is created at runtime and parented under the shared UI root, which is why
		// DestroyScene destroys it explicitly.
		m_LogoPanelObj 	= Instantiate(Resources.Load(SCENE_RES_PATH + "LogoPanel")) as GameObject;
		m_LogoPanelObj.transform.parent = m_GameUIRootObj.transform;

		m_LogoTextureObj 	= m_LogoPanelObj.transform.Find("LogoTexture").gameObject;
		m_LogoTexture = m_LogoTextureObj.GetComponent<UITexture>();

		m_LogoBGSpriteObj	= m_LogoPanelObj.transform.Find("BGSprite").gameObject;
		m_LogoBGSprite = m_LogoBGSpriteObj.GetComponent<UISprite>();
	}


	void InitScripts()
	{
		// For example, a camera size of 720 gives 72, so the background reaches 72 units past
		// every camera edge and covers the whole screen.
		int widgetOffset = (int)(GL.Inst.UICameraSize * 0.1f);

		m_LogoBGSprite.updateAnchors = UIWidget.AnchorUpdate.OnStart;
		m_LogoBGSprite.leftAnchor.target = GL.Inst.UICamera.transform;
		m_LogoBGSprite.leftAnchor.absolute = -widgetOffset;
		m_LogoBGSprite.rightAnchor.target = GL.Inst.UICamera.transform;
		m_LogoBGSprite.rightAnchor.absolute = widgetOffset;
		m_LogoBGSprite.topAnchor.target = GL.Inst.UICamera.transform;
		m_LogoBGSprite.topAnchor.absolute = widgetOffset;
		m_LogoBGSprite.bottomAnchor.target = GL.Inst.UICamera.transform;
		m_LogoBGSprite.bottomAnchor.absolute = -widgetOffset;
		m_LogoBGSprite.ResetAnchors();
	}

	private void StretchTexture(StretchMethod method, UITexture texture)
	{
		switch (method)
		{
		case StretchMethod.Fit:
			GL.Inst.StretchToFit(GL.Inst.UICamera, texture);
			break;

		case StretchMethod.Fill:
			GL.Inst.StretchToFill(GL.Inst.UICamera, texture);
			break;
		}
	}

	private bool SetLogoTexture()
	{ 
		// Resets to an empty 1x1 texture so the previous logo never remains visible. If the image
		// resource is missing, it stays 1x1.
		m_LogoTexture.mainTexture = null;
		m_LogoTexture.uvRect = new Rect(0, 0, 1, 1);
		m_LogoTexture.width = 1;
		m_LogoTexture.height = 1;

		switch (m_LogoDataList[m_CurrLogoIndex].m_LogoType)
		{
		case LogoType.Image:
			m_LogoTextureObj.SetActive(true);
			
			Texture texture = Resources.Load(	SCENE_TEX_PATH + m_LogoDataList[m_CurrLogoIndex].m_SpriteName) as Texture;

			m_LogoTexture.mainTexture = texture;
			
			if (texture != null)
			{
				m_LogoTexture.width = texture.width;
				m_LogoTexture.height = texture.height;
			}

			StretchTexture(m_LogoDataList[m_CurrLogoIndex].m_StretchMethod, m_LogoTexture);
			m_LogoBGSprite.color = m_LogoDataList[m_CurrLogoIndex].m_BGColor;
			return true;

		case LogoType.Video:
			m_LogoTextureObj.SetActive(true);
			m_LogoBGSprite.color = m_LogoDataList[m_CurrLogoIndex].m_BGColor;
			m_IsVideoLoad = true;
			// Returns false for a video entry, so the caller skips the fade-in. OnVideoLoad does
			// the fade-in later.
			return false;
		}

		return true;
	}
	
	private void ShowLogoUpdate()
	{
		// 비디오 플레이 로딩중이면 리턴.
		if (m_IsVideoLoad)
			return;

		if (IsFadeIn || IsFadeOut)
			return;

		if (m_IsVideoPlay)
			return;

		// Set by OnVideoLoad. It is acted on only after the fade-in ends, because the fade check
		// above returns first.
		if(m_IsVideoStart)
		{
			VideoPlay();
			return;
		}
		
		// 화면 보여질 시간.
		if (m_CurrDeltaTime == 0)
		{
			bool playVideoLater = SetLogoTexture();

			if(playVideoLater)
			DoFadeIn();  
		}
		
		if (m_CurrDeltaTime < SHOW_DURATION)
		{
			m_CurrDeltaTime += Time.deltaTime;
		}
		else
		{
			// After advancing the index, the next call waits for DoFadeOut to finish. It then sees
			// a zero timer and loads the next logo.
			m_CurrLogoIndex++;
			m_CurrDeltaTime = 0;
			
			if (m_CurrLogoIndex == m_LogoDataList.Count)
			{
				// Once the index equals Count, UpdateScene stops calling this method, so the next
				// scene is launched only once.
				LaunchNextScene(GLEnum.SceneType.LoginScene, false);
			}
			else
			{
				DoFadeOut();
			}
		}
	}
	
	private void VideoPlay()
	{
		m_IsVideoStart = false;
		m_IsVideoPlay = true;
	}
	
	private void OnVideoLoad()
	{
		StretchTexture(m_LogoDataList[m_CurrLogoIndex].m_StretchMethod, m_LogoTexture);
		DoFadeIn();
		m_IsVideoStart = true;
		m_IsVideoLoad = false;
	}

	private void OnVideoEnd()
	{
		// Forces the timer to its end, so the next update moves on to the next logo.
		m_CurrDeltaTime = SHOW_DURATION;
		m_IsVideoPlay = false;
	}


	private void OnVideoError()
	{
		// Clears every video flag, so the normal timer resumes and the sequence moves on instead
		// of waiting forever.
		m_IsVideoLoad = false;
		m_IsVideoPlay = false;
		m_IsVideoStart = false;
	}




}
