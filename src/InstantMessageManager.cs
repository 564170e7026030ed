/*
 * Shows short text messages one at a time on a UI panel, keeping up to ten in a queue. AddMessage
 * queues the text and starts display only when nothing is showing. ShowMessage takes one message,
 * clones a hidden template under the effect panel, and attaches an InstanceMessageUI that fades
 * the message in, waits, fades it out, then calls HideMessage. HideMessage waits half a second
 * before the next queued message is shown. Init must run first so the panel and template exist.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class InstantMessageManager : MonoBehaviour {
	const int MAX_QUEUE = 10;
	const string EFFECT_RES_PATH = "Prefabs/Effect/";
	const float EFFECT_GAP = 0.5f; 
	
	GameObject m_GameUIRootObj = null;
	GameObject m_MainEffectPanelObj = null;
	GameObject m_MessageItemSrcObj = null;
	Queue<string> m_MessageQueue = new Queue<string>();
	bool m_IsShowing;
	WaitForSeconds m_DelayInterval = new WaitForSeconds(EFFECT_GAP);
	GameObject m_CurMsgObj = null;

	public void Init() {
		FindGameObjects();
	}
	
	public void AddMessage(string message) {
		// A message that arrives while ten are already waiting is dropped with a warning instead
		// of queued.
		if (m_MessageQueue.Count >= MAX_QUEUE) {
			GL.Inst.DebugLogWarning("Instance Messgae Queue is Over : " + MAX_QUEUE);
			return;
		}
		
		m_MessageQueue.Enqueue(message);
		
		// A count of 1 means this is the only waiting message; any later message is reached by the
		// HideMessage chain that an earlier one started.
		if (!m_IsShowing && m_MessageQueue.Count == 1) {
			ShowMessage();
		}
	}

	/// <summary>
	/// Destroying the current message skips its end callback, so no next message is scheduled from
	/// it.
	/// </summary>
	public void ClearMessage() {
		m_MessageQueue.Clear();
		m_IsShowing = false;
		if (m_CurMsgObj != null) {
			Destroy(m_CurMsgObj);
		}
	}

	void ShowMessage() {
		if (m_MessageQueue.Count == 0) {
			return;
		}
		m_IsShowing = true;
		string message = m_MessageQueue.Dequeue();
		// The template was deactivated in FindGameObjects, so the clone starts inactive, and
		// InstanceMessageUI.Awake runs only at SetActive(true) below, after m_Message and
		// m_EndCallBack are set.
		GameObject newMsgObj = (GameObject)Instantiate(m_MessageItemSrcObj);
		InstanceMessageUI msgUI = newMsgObj.AddComponent<InstanceMessageUI>();
		msgUI.m_Message = message;
		msgUI.m_EndCallBack = HideMessage;
		newMsgObj.transform.parent = m_MainEffectPanelObj.transform;
		newMsgObj.transform.localPosition = Vector3.zero;
		newMsgObj.SetActive(true);
		// Every descendant, including the root, is moved to the panel's layer so the whole message
		// shares it.
		Transform[] transforms = newMsgObj.GetComponentsInChildren<Transform>();
		foreach (Transform tran in transforms) {
			tran.gameObject.layer = m_MainEffectPanelObj.layer;
		}
		m_CurMsgObj = newMsgObj;
	}

	/// <summary>
	/// Called by InstanceMessageUI when its fade-out ends; that object destroys itself, so only the
	/// reference is cleared here.
	/// </summary>
	void HideMessage() {
		m_CurMsgObj = null;
		StartCoroutine(IntervalHideMessage());
	}

	/// <summary>
	/// With an empty queue after the delay, m_IsShowing stays false and the next AddMessage starts
	/// display again.
	/// </summary>
	IEnumerator IntervalHideMessage() {
		yield return m_DelayInterval;
		m_IsShowing = false;
		ShowMessage();
	}
	
	/// <summary>
	/// The message template is kept inactive and used only as a source for Instantiate.
	/// </summary>
	void FindGameObjects() {
		m_GameUIRootObj = GL.Inst.GameUIRootObj;
	
		m_MainEffectPanelObj = Instantiate(Resources.Load(EFFECT_RES_PATH + "MainEffectPanel")) as GameObject;
		m_MainEffectPanelObj.transform.parent = m_GameUIRootObj.transform;
		
		m_MessageItemSrcObj = Instantiate(Resources.Load(EFFECT_RES_PATH + "InstantMessage")) as GameObject;
		m_MessageItemSrcObj.SetActive(false);
	}
	
	/// <summary>
	/// Handles one message: fades and slides its background in, ends after m_Duration seconds or on
	/// a background click, fades out, then reports back and destroys itself.
	/// </summary>
	private class InstanceMessageUI : MonoBehaviour {
		const float FADEOUT_DURATION = 0.2f;
		const float DEFAULT_DURATION = 1.5f;
		const float MESSAGE_ALPHA = 0.85f;
		readonly Vector3 START_POS = new Vector3(0, 20, 0);

		public string m_Message;
		float m_Duration;
		bool m_IgnoreTimeScale;
		public Action m_EndCallBack = null;
		
		GameObject m_BGSpriteObj;
		GameObject m_MessageLabelObj;
		UISprite m_BGSprite;
		UILabel m_MessageLabel;
		SimpleTimer m_EndEffectTimer = null;
	
		void Awake() {
			// m_Duration is private and set only here, so it is 0 at this point and becomes 1.5
			// seconds.
			m_Duration = (m_Duration <= 0) ? DEFAULT_DURATION : m_Duration;
			m_IgnoreTimeScale = true;
			m_EndEffectTimer = null;
			FindGameObjects();
			DoStretch();
			SetUIData();
			ShowEffect();
		}

		void FindGameObjects() {
			m_BGSpriteObj = transform.Find("Anchor_TM/Offset/BGSprite").gameObject;
			m_MessageLabelObj = transform.Find("Anchor_TM/Offset/BGSprite/MessageLabel").gameObject;
			m_BGSprite = m_BGSpriteObj.GetComponent<UISprite>();
			m_MessageLabel = m_MessageLabelObj.GetComponent<UILabel>();
			m_BGSprite.alpha = 0;
		}

		void DoStretch() {
			float screenWidth = GL.Inst.UICameraScreenSize.x;
			// Widths follow the screen width, with the label 20 units narrower than its
			// background; for example, width 1280 gives 930 and 910.
			GL.Inst.StretchUIWidget(m_BGSprite, screenWidth - 350);
			GL.Inst.StretchUIWidget(m_MessageLabel, screenWidth - 370);
		}

		void SetUIData() {
			m_MessageLabel.text = m_Message;
		}

		void ShowEffect() {
			m_EndEffectTimer = gameObject.AddComponent<SimpleTimer>();
			m_EndEffectTimer.m_IgnoreTimeScale = m_IgnoreTimeScale;
			m_EndEffectTimer.m_Interval = m_Duration;
			m_EndEffectTimer.m_CallBack = EndEffect;
			// Registers OnBGClick by name on the background object.
			GL.Inst.InstallButtonEvent(m_BGSpriteObj, this, "OnBGClick");
			
			Vector3 finalPos = transform.localPosition;
			transform.localPosition = finalPos;
			
			float srcAlpha = 0f, destAlpha = MESSAGE_ALPHA; 
			TweenAlpha tweenAlpha = m_BGSpriteObj.AddComponent<TweenAlpha>();
			tweenAlpha.from = srcAlpha;
			tweenAlpha.to = destAlpha;
			tweenAlpha.duration = FADEOUT_DURATION;
			tweenAlpha.method = UITweener.Method.Linear;
			tweenAlpha.ignoreTimeScale = m_IgnoreTimeScale;
			
			// Slides in from 20 units above to its resting place over the same 0.2 seconds as the
			// fade.
			TweenPosition tweenPos = m_BGSpriteObj.AddComponent<TweenPosition>();
			tweenPos.from = START_POS;
			tweenPos.to = Vector3.zero;
			tweenPos.duration = FADEOUT_DURATION;
			tweenPos.method = UITweener.Method.Linear;
			tweenPos.ignoreTimeScale = m_IgnoreTimeScale;
		}

		/// <summary>
		/// The timer is removed first so that OnBGClick, which checks it, cannot start a second
		/// fade-out. The fade-in tween is replaced so that two alpha tweens do not compete.
		/// </summary>
		void EndEffect() {
			if (m_EndEffectTimer != null) {
				Destroy(m_EndEffectTimer);
				m_EndEffectTimer = null;
			}
			
			TweenAlpha tweenAlpha = m_BGSpriteObj.GetComponent<TweenAlpha>();
			if (tweenAlpha != null) Destroy(tweenAlpha);
			
			float srcAlpha = MESSAGE_ALPHA, destAlpha = 0; 
			tweenAlpha = m_BGSpriteObj.AddComponent<TweenAlpha>();
			tweenAlpha.from = srcAlpha;
			tweenAlpha.to = destAlpha;
			tweenAlpha.duration = FADEOUT_DURATION;
			tweenAlpha.method = UITweener.Method.Linear;
			tweenAlpha.ignoreTimeScale = m_IgnoreTimeScale;
			// OnFinish runs when the 0.2 second fade-out completes.
			tweenAlpha.AddOnFinished(OnFinish);
		}

		void OnBGClick() {
			if (m_EndEffectTimer != null)
				EndEffect();
		}

		/// <summary>
		/// The callback is cleared after use so that it fires at most once before the object is
		/// destroyed.
		/// </summary>
		void OnFinish() {
			if (m_EndCallBack != null) {
				m_EndCallBack();
				m_EndCallBack = null;
			} 
			Destroy(gameObject);
		}
	}
}
