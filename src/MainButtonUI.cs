/*
 * Builds the scrolling column of main menu buttons for the current scene and sends their clicks to
 * a handler object. SetSceneType chooses the button order: it uses the saved menu order in
 * ConfigData when that order covers every default button, and otherwise a fixed per-scene list.
 * MakeMainButton then clones a hidden template button once for each entry. Each clone is named
 * after its button type, and OnBtnClick turns that name into a method name such as OnBtnHeroClick
 * and calls it on the handler by reflection. Start must run before SetSceneType, because it
 * creates the collections and finds the template.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[AddComponentMenu("Project/Scenes/MainUI/MainButton/MainButtonUI")]
public class MainButtonUI : MonoBehaviour
{
	GameObject m_BtnPanelObj;
	GameObject m_BtnSrcObj;
	UIScrollView m_BtnDraggablePanel;
	BoxCollider m_BtnBoxCollider;
	/// <summary>
	/// Receives button clicks; while it is null, clicks are dropped.
	/// </summary>
	IMainButtonHndr m_ButtonEventHandler;
	List<GameObject> m_BtnList;
	/// <summary>
	/// Badge icon of each built button, keyed by button type; rebuilt together with the buttons.
	/// </summary>
	Dictionary<GLEnum.MainButtonType, GameObject> m_BtnIconDict;
	/// <summary>
	/// Button order for the current scene; null means no buttons are built.
	/// </summary>
	GLEnum.MainButtonType[] m_SceneBtnTypeList;
	ConfigData m_ConfigData;

	void Start()
	{
		m_BtnList = new List<GameObject>();
		m_BtnIconDict = new Dictionary<GLEnum.MainButtonType, GameObject>();
		m_ConfigData = DM.Inst.ConfigData;

		FindGameObjects();
	}

	public IMainButtonHndr ButtonEventHandler
	{
		set { m_ButtonEventHandler = value; }
	}

	/// <summary>
	/// Button types that have no button in the current scene are ignored.
	/// </summary>
	public void SetBtnIconActive(GLEnum.MainButtonType btnType, bool isActive)
	{
		GameObject obj = null;
		if (m_BtnIconDict.TryGetValue(btnType, out obj))
		{
			obj.SetActive(isActive);
		}
	}

	public void SetSceneType(GLEnum.SceneType sceneType)
	{
		List<GLEnum.MainButtonType> configBtnTypeList = new List<GLEnum.MainButtonType>();
		GLEnum.GameMenuMngPopupType gameMenuMngPopupType = GLEnum.GameMenuMngPopupType.None;
		// Maps the scene to the key of its saved menu order; any other scene uses None.
		switch (sceneType)
		{
			case GLEnum.SceneType.TerritoryScene:
				gameMenuMngPopupType = GLEnum.GameMenuMngPopupType.Territory;
				break;
			case GLEnum.SceneType.ShrineScene:
				gameMenuMngPopupType = GLEnum.GameMenuMngPopupType.Shrine;
				break;
			case GLEnum.SceneType.KingdomScene:
				gameMenuMngPopupType = GLEnum.GameMenuMngPopupType.Kingdom;
				break;
			case GLEnum.SceneType.WorldScene:
				gameMenuMngPopupType = GLEnum.GameMenuMngPopupType.World;
				break;
			default:
				break;
		}

		string menuOrder = m_ConfigData.GetMenuOrder(gameMenuMngPopupType);
		// The saved order is a comma-separated list of enum names, e.g. "Hero,,Shop,Foo" yields
		// Hero and Shop: empty entries are skipped, and text that is not an exact MainButtonType
		// name is dropped.
		List<string> splitedMenuOrderList = new List<string>(menuOrder.Split(new char[] { ',' }));

		foreach (string eachMenuOrder in splitedMenuOrderList)
		{
			if (string.IsNullOrEmpty(eachMenuOrder))
				continue;

			if (!Enum.IsDefined(typeof(GLEnum.MainButtonType), eachMenuOrder))
				continue;

			var menu = (GLEnum.MainButtonType)Enum.Parse(typeof(GLEnum.MainButtonType), eachMenuOrder);
			configBtnTypeList.Add(menu);
		}

		List<GLEnum.MainButtonType> gameMenuList = new List<GLEnum.MainButtonType>();
		m_SceneBtnTypeList = null;

		// Default order for each scene. The World scene list has no World button, only the
		// Territory scene has Building, and one login type adds an extra button after the
		// navigation buttons.
		switch (sceneType)
		{
			case GLEnum.SceneType.TerritoryScene:
				gameMenuList.Add(GLEnum.MainButtonType.Territory);
				gameMenuList.Add(GLEnum.MainButtonType.Kingdom);
				gameMenuList.Add(GLEnum.MainButtonType.World);
				if (GL.Inst.AccountMgr.LoginType == GLEnum.LoginType.KakaoID)
				{
					gameMenuList.Add(GLEnum.MainButtonType.Kakao);
				}
				gameMenuList.Add(GLEnum.MainButtonType.Building);
				gameMenuList.Add(GLEnum.MainButtonType.Hero);
				gameMenuList.Add(GLEnum.MainButtonType.Military);
				gameMenuList.Add(GLEnum.MainButtonType.Trade);
				gameMenuList.Add(GLEnum.MainButtonType.Guild);
				gameMenuList.Add(GLEnum.MainButtonType.Ranking);
				gameMenuList.Add(GLEnum.MainButtonType.Shop);
				gameMenuList.Add(GLEnum.MainButtonType.Collection);
				gameMenuList.Add(GLEnum.MainButtonType.Option);

				break;
			case GLEnum.SceneType.KingdomScene:
				gameMenuList.Add(GLEnum.MainButtonType.Territory);
				gameMenuList.Add(GLEnum.MainButtonType.Kingdom);
				gameMenuList.Add(GLEnum.MainButtonType.World);
				if (GL.Inst.AccountMgr.LoginType == GLEnum.LoginType.KakaoID)
				{
					gameMenuList.Add(GLEnum.MainButtonType.Kakao);
				}
				gameMenuList.Add(GLEnum.MainButtonType.Hero);
				gameMenuList.Add(GLEnum.MainButtonType.Military);
				gameMenuList.Add(GLEnum.MainButtonType.Trade);
				gameMenuList.Add(GLEnum.MainButtonType.Guild);
				gameMenuList.Add(GLEnum.MainButtonType.Ranking);
				gameMenuList.Add(GLEnum.MainButtonType.Shop);
				gameMenuList.Add(GLEnum.MainButtonType.Collection);
				gameMenuList.Add(GLEnum.MainButtonType.Option);
				break;
			case GLEnum.SceneType.WorldScene:
				gameMenuList.Add(GLEnum.MainButtonType.Territory);
				gameMenuList.Add(GLEnum.MainButtonType.Kingdom);
				if (GL.Inst.AccountMgr.LoginType == GLEnum.LoginType.KakaoID)
				{
					gameMenuList.Add(GLEnum.MainButtonType.Kakao);
				}
				gameMenuList.Add(GLEnum.MainButtonType.Hero);
				gameMenuList.Add(GLEnum.MainButtonType.Military);
				gameMenuList.Add(GLEnum.MainButtonType.Trade);
				gameMenuList.Add(GLEnum.MainButtonType.Guild);
				gameMenuList.Add(GLEnum.MainButtonType.Ranking);
				gameMenuList.Add(GLEnum.MainButtonType.Shop);
				gameMenuList.Add(GLEnum.MainButtonType.Collection);
				gameMenuList.Add(GLEnum.MainButtonType.Option);
				break;
			case GLEnum.SceneType.ShrineScene:
				gameMenuList.Add(GLEnum.MainButtonType.Territory);
				gameMenuList.Add(GLEnum.MainButtonType.Kingdom);
				gameMenuList.Add(GLEnum.MainButtonType.World);
				if (GL.Inst.AccountMgr.LoginType == GLEnum.LoginType.KakaoID)
				{
					gameMenuList.Add(GLEnum.MainButtonType.Kakao);
				}
				gameMenuList.Add(GLEnum.MainButtonType.Hero);
				gameMenuList.Add(GLEnum.MainButtonType.Military);
				gameMenuList.Add(GLEnum.MainButtonType.Trade);
				gameMenuList.Add(GLEnum.MainButtonType.Guild);
				gameMenuList.Add(GLEnum.MainButtonType.Ranking);
				gameMenuList.Add(GLEnum.MainButtonType.Shop);
                gameMenuList.Add(GLEnum.MainButtonType.Collection);
                gameMenuList.Add(GLEnum.MainButtonType.Option);
				break;
			default:
				m_SceneBtnTypeList = null;
				break;
		}

		// Counts saved entries that are also defaults; e.g. the Territory default has 12 buttons,
		// so a saved list is used only when 12 of its entries are found among them.
		int containsMenuOrderCount = 0;
		foreach (GLEnum.MainButtonType eachMenu in configBtnTypeList)
		{
			if (gameMenuList.Contains(eachMenu))
				containsMenuOrderCount++;
		}

		if (gameMenuList.Count > 0)
		{
			// The saved order is used when it is non-empty and covers the defaults, and saved
			// entries outside the defaults are kept too. Otherwise the defaults are used and the
			// saved order for this scene is cleared.
			if (configBtnTypeList.Count > 0 && containsMenuOrderCount == gameMenuList.Count)
			{
				m_SceneBtnTypeList = configBtnTypeList.ToArray();
			}
			else
			{
				m_SceneBtnTypeList = gameMenuList.ToArray();
				m_ConfigData.ClearMenuOrder(gameMenuMngPopupType);
			}
		}
		else
		{
			// Scenes without a default list get no buttons.
			m_SceneBtnTypeList = null;
		}

		MakeMainButton();
	}

	void FindGameObjects()
	{
		// Depends on the child path ButtonPanel/BtnSrc; if either is missing, Find returns null
		// and reading gameObject throws.
		m_BtnPanelObj = transform.Find("ButtonPanel").gameObject;
		m_BtnSrcObj = m_BtnPanelObj.transform.Find("BtnSrc").gameObject;
		m_BtnDraggablePanel = m_BtnPanelObj.GetComponent<UIScrollView>();
		m_BtnBoxCollider = m_BtnSrcObj.GetComponent<BoxCollider>();
		// The template stays hidden, and only its clones are shown.
		m_BtnSrcObj.SetActive(false);
	}

	void MakeMainButton()
	{
		// The panel's children and both collections are cleared before every rebuild, so repeated
		// SetSceneType calls start over.
		GL.Inst.DestroyChildren(m_BtnPanelObj.transform);
		m_BtnList.Clear();
		m_BtnIconDict.Clear();

		if (m_SceneBtnTypeList == null)
			return;

		// The step between buttons is the collider height times the template's Y scale plus a -3
		// margin, so neighbours overlap by 3 units; e.g. height 60 at scale 1 puts the third
		// button (index 2) 114 below the template.
		float BtnHeight = (m_BtnBoxCollider.size.y * m_BtnSrcObj.transform.localScale.y);
		float Margin = -3.0f;

		GameObject makeObj = null;
		GameObject iconObj = null;
		UILabel buttonLabel = null;
		Vector3 addPos = Vector3.zero;

		foreach (GLEnum.MainButtonType eachBtnEnum in m_SceneBtnTypeList)
		{
			makeObj = GameObject.Instantiate(m_BtnSrcObj) as GameObject;
			makeObj.transform.parent = m_BtnSrcObj.transform.parent;
			// This name must stay the enum name, because OnBtnClick builds the handler method name
			// from it.
			makeObj.name = eachBtnEnum.ToString();

			buttonLabel = makeObj.transform.Find("LabelOffset/BtnLabel").GetComponent<UILabel>();
			buttonLabel.text = GL.Inst.LocalStringMgr.GetButtonString(StringUtil.GetMainBtnStringType(eachBtnEnum));
			// Position.
			addPos = m_BtnSrcObj.transform.localPosition;
			addPos.y -= (BtnHeight + Margin) * m_BtnList.Count;
			makeObj.transform.localPosition = addPos;
			// Scale.
			makeObj.transform.localScale = makeObj.transform.localScale;
			// UISprite
			var sprite = makeObj.GetComponent<UISprite>();
			sprite.spriteName = SNConst.GetMainButtonSpriteName(eachBtnEnum);

			iconObj = makeObj.transform.Find("IconSprite").gameObject;
			iconObj.SetActive(false);
			// Icons start hidden; SetBtnIconActive turns them on later.
			m_BtnIconDict.Add(eachBtnEnum, iconObj);

			makeObj.SetActive(true);
			m_BtnList.Add(makeObj);

			GL.Inst.InstallButtonEventWithTarget(makeObj, this, "OnBtnClick");
		}

		// Resets the scroll view once all buttons exist.
		m_BtnDraggablePanel.ResetPosition();
	}

	void OnBtnClick(GameObject owner)
	{
		if (m_ButtonEventHandler == null)
		{
			return;
		}

		string sendMsg = string.Format("OnBtn{0}Click", owner.name);
		// GetMethod with only a name finds public methods, so handler methods must be public; a
		// button with no matching method does nothing.
		MethodInfo emi = m_ButtonEventHandler.GetType().GetMethod(sendMsg);
		if (emi != null)
		{
			emi.Invoke(m_ButtonEventHandler, null);
		}
	}
}
