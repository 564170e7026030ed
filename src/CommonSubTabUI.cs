/*
 * Drives a strip of at most two sub-tab buttons. Start finds Btn00 and Btn01 under TabButtons,
 * routes their clicks to OnTabBtnClick, applies any titles from m_TabTitles, and then styles the
 * tab at m_ActivatedTabIndex. Clicking a different visible tab only reports its index through
 * m_TabBtnClickCallBack, so the owner must then assign ActiveTab to move the highlight. TabTitles
 * and ActiveTab both write into m_TabBtns, so they work only after Start has built it.
 */
using UnityEngine;

public class CommonSubTabUI : MonoBehaviour
{
	protected const int			TABBUTTON_MAX_COUNT = 2;		// 탭버튼 최대갯수

	public	System.Action<int>	m_TabBtnClickCallBack;	// 버튼클릭시 콜백(콜보다 민감한Ui에서 처리)

	public	string[]			m_TabTitles;			// 탭버튼 타이틀배열
	public	int					m_ActivatedTabIndex = 0;	// 활성화된탭의 인덱스

	GLStruct.TabButton[]		m_TabBtns;				// 탭버튼 구조체배열
	/// <summary>
	/// Stays 2 unless TabTitles is assigned fewer titles, and it bounds both the styling loop and
	/// the click loop.
	/// </summary>
	int							m_ActivatedTabCount = TABBUTTON_MAX_COUNT;	// 활성화된탭의 갯수

	readonly Vector3			TAB_ENABLED_FONTSCALE = new Vector3( 0.8f, 0.8f, 0.8f);
	readonly Vector3			TAB_DISABLED_FONTSCALE = new Vector3( 0.7f, 0.7f, 0.7f);

	
	//------------------------------------------------------------------------------
	// Properties
	//------------------------------------------------------------------------------
	public string[] TabTitles
	{
		set
		{
			// Extra titles are ignored and unused buttons are hidden: three titles show two tabs,
			// and one title shows only Btn00.
			m_ActivatedTabCount = Mathf.Min( value.Length, TABBUTTON_MAX_COUNT);
			for ( int i = 0; i < TABBUTTON_MAX_COUNT; ++i)
			{
				if ( i < m_ActivatedTabCount)
				{
					m_TabBtns[i].m_TabBtnLabel.text = value[i];
					m_TabBtns[i].m_TabBtnObj.SetActive( true);
				}
				else
				{
					m_TabBtns[i].m_TabBtnObj.SetActive( false);
				}
			}
		}
	}

	public int ActiveTab
	{
		set
		{
			m_ActivatedTabIndex = value;

			// Only visible tabs are styled, so an index outside 0 to m_ActivatedTabCount-1 leaves
			// every visible tab in the inactive style.
			for ( int i = 0; i < m_ActivatedTabCount; ++i)
			{
				if ( i == m_ActivatedTabIndex)
				{
					// The selected tab turns off its press-scale effect, and its label is drawn at
					// 0.8 scale against 0.7 for the others.
					m_TabBtns[i].m_TabBtnScale.enabled = false;

					m_TabBtns[i].m_TabBtnBGSprite.spriteName = "SubTabBtnActive";
					m_TabBtns[i].m_TabBtnLabel.effectStyle = UILabel.Effect.Outline;
					m_TabBtns[i].m_TabBtnLabel.effectColor = CLConst.TABBTN_ENABLEDOUTLINE_COLOR;
					m_TabBtns[i].m_TabBtnLabel.color = CLConst.TABBTN_ENABLED_COLOR;
					m_TabBtns[i].m_TabBtnLabel.transform.localScale = TAB_ENABLED_FONTSCALE;
				}
				else
				{
					m_TabBtns[i].m_TabBtnScale.enabled = true;

					m_TabBtns[i].m_TabBtnBGSprite.spriteName = "SubTabBtnBack";
					m_TabBtns[i].m_TabBtnLabel.effectStyle = UILabel.Effect.Outline;
					m_TabBtns[i].m_TabBtnLabel.effectColor = CLConst.TABBTN_DISABLEDOUTLINE_COLOR;
					m_TabBtns[i].m_TabBtnLabel.color = CLConst.TABBTN_DISABLED_COLOR;
					m_TabBtns[i].m_TabBtnLabel.transform.localScale = TAB_DISABLED_FONTSCALE;
				}
			}
		}
	}


	//------------------------------------------------------------------------------
	// Methods
	//------------------------------------------------------------------------------
	void Start ()
	{
		FindGameObjects();
		InitScripts();
	}

	void FindGameObjects()
	{
		m_TabBtns = new GLStruct.TabButton[TABBUTTON_MAX_COUNT];

		for ( int i = 0; i < TABBUTTON_MAX_COUNT; ++i)
		{
			Transform btnTransform = gameObject.transform.Find( string.Format( "TabButtons/Btn{0:00}", i));

			m_TabBtns[i].m_TabBtnObj = btnTransform.gameObject;
			m_TabBtns[i].m_TabBtnScale = btnTransform.GetComponent<UIButtonScale>();
			m_TabBtns[i].m_TabBtnBGSprite = btnTransform.Find( "BGSprite").GetComponent<UISprite>();
			m_TabBtns[i].m_TabBtnLabel = btnTransform.Find( "LabelOffset/BtnLabel").GetComponent<UILabel>();
		}
	}
	
	void InitScripts()
	{
		for ( int i = 0; i < TABBUTTON_MAX_COUNT; ++i)
		{
			GL.Inst.InstallButtonMsg( m_TabBtns[i].m_TabBtnObj, gameObject, "OnTabBtnClick");
		}

		if ( m_TabTitles != null)
		{
			TabTitles = m_TabTitles;
		}

		ActiveTab = m_ActivatedTabIndex;
	}

	//------------------------------------------------------------------------------
	// CallBack Methods
	//------------------------------------------------------------------------------
	void OnTabBtnClick()
	{
		for ( int i = 0; i < m_ActivatedTabCount; ++i)
		{
			// The clicked button is found by comparing each visible button with the object
			// UICamera reports as selected. A click on the tab that is already active fires
			// nothing.
			if ( UICamera.selectedObject == m_TabBtns[i].m_TabBtnObj)
			{
                if (i != m_ActivatedTabIndex && m_TabBtnClickCallBack != null)
                {
                    m_TabBtnClickCallBack(i);
                }

				break;
			}
		}
	}
}
