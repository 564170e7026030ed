/*
 * Shows a scene title that fades in, stays, fades out and is then removed. A hidden TitleItem
 * template is filled with the text and cloned under TitleParent on each ShowTitle call.
 */
using UnityEngine;

public class MainTitleUI : MonoBehaviour
{
	GameObject m_TitleParentObj;

	GameObject m_ItemObj;
	GameObject m_ItemTitleObj;
	UILabel m_ItemTitle;

	void Start()
	{
		FindObject();
	}

	void FindObject()
	{
		m_TitleParentObj = transform.Find("TitleParent").gameObject;

		m_ItemObj = transform.Find("TitleItem").gameObject;
		m_ItemTitleObj = m_ItemObj.transform.Find("Title").gameObject;
		var pos = m_ItemTitleObj.transform.localPosition;
		// The title label sits at y -70 for Japanese and at -55 for every other language.
		pos.y = DM.Inst.ConfigData.LanguageCode == SystemLanguage.Japanese ? -70 : -55;
		m_ItemTitleObj.transform.localPosition = pos;
		m_ItemTitle = m_ItemTitleObj.GetComponent<UILabel>();
		m_ItemObj.SetActive(false);
	}

	public void SetTitleFont()
	{
		GL.Inst.GetTitleFont();
	}

	public void ShowTitle(string title)
	{
		if (string.IsNullOrEmpty(title))
		{
			return;
		}

		// TitleParent is cleared first, and DestroyTitle clears it again once the fade-out ends.
		GL.Inst.DestroyChildren(m_TitleParentObj.transform);

		// The text is set on the hidden template before cloning, so the clone carries it.
		m_ItemTitle.text = title;

		GameObject makeObj = GameObject.Instantiate(m_ItemObj) as GameObject;
		makeObj.transform.parent = m_TitleParentObj.transform;
		makeObj.transform.localPosition = Vector3.zero;

		// 꺼진상태에서 AddComponent.
		makeObj.SetActive(false);

		// Set Title
		var makeTween = makeObj.AddComponent<TweenAlpha>();
		makeTween.duration = 0.5f;
		makeTween.from = 0.0f;
		makeTween.to = 1.0f;

		// Destory Title.
		float TimeToDestory = 1.5f;
		float hideTime = 0.5f;

		// Both tweens start at activation: this one waits 1.5 s and then fades over 0.5 s, so
		// about 2 s after showing it calls DestroyTitle on this object.
		var makeTween2 = makeObj.AddComponent<TweenAlpha>();
		makeTween2.delay = TimeToDestory;
		makeTween2.duration = hideTime;
		makeTween2.from = 1.0f;
		makeTween2.to = 0.0f;
		makeTween2.eventReceiver = this.gameObject;
		makeTween2.callWhenFinished = "DestroyTitle";

		makeObj.SetActive(true);
	}

	public void DestroyTitle()
	{
		GL.Inst.DestroyChildren(m_TitleParentObj.transform);
	}
}
