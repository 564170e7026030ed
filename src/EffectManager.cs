using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Project/Global/Managers/EffectManager")]
public class EffectManager : MonoBehaviour
{
	const string EFFECT_RES_PATH = "Prefabs/Effect/";
	const float EFFECT_DURATION = 0.8f;

	GameObject m_GameUIRootObj = null;
	GameObject m_MainEffectPanelObj = null;
	Dictionary<GLEnum.EffectType, List<GameObject>> m_EffectListDict = null;

	/// <summary>
	/// 초기화
	/// </summary>
	public void Init()
	{
		FindGameObjects();
		CreateEffectList();
	}

	/// <summary>
	/// 현재 어플의 진행 중인 최상단 UIPanel에서 지정한 이펙트가 모션 후 터치 영역으로 위치 이동 애니메이션 효과
	/// </summary>
	public void ShowCommonEffectAtEffectPosition(GLEnum.CommmonPopupEffectType commonEffectType)
	{
		// Position
		Vector3 fromPos = GL.Inst.EffectPosition;
		// The popup effect rises 90 units above its start and grows to 1.2x over EFFECT_DURATION.
		Vector3 toPos = new Vector3(fromPos.x, fromPos.y + 90f, fromPos.z);

		// Scale (in unity editor)
		Vector3 fromScale = new Vector3(1f, 1f, 1f);
		Vector3 toScale = fromScale * 1.2f;

		// 파라메터 셋팅
		object[] _p =
		{
			commonEffectType,
			fromPos, toPos,
			fromScale, toScale,
			EFFECT_DURATION
		};

		// 명령 호출
		GL.Inst.EffectMgr.ShowEffect(null, GLEnum.EffectType.CommonPopupEffect, _p);
	}

	/// <summary>
	/// 현재 어플의 진행 중인 최상단 UIPanel에서 지정한 이펙트가 모션 후 터치 영역으로 위치 이동 애니메이션 효과
	/// </summary>
	public void ShowCommonEffect(GLEnum.CommmonPopupEffectType commonEffectType, GameObject targetObj)
	{
		// Position
		Vector3 fromPos = targetObj.transform.position;
		Vector3 toPos = new Vector3(fromPos.x, fromPos.y + 90f, fromPos.z);

		// Scale (in unity editor)
		Vector3 fromScale = new Vector3(1f, 1f, 1f);
		Vector3 toScale = fromScale * 1.2f;

		// 파라메터 셋팅
		object[] _p =
		{
			commonEffectType,
			fromPos, toPos,
			fromScale, toScale,
			EFFECT_DURATION
		};

		// 명령 호출
		GL.Inst.EffectMgr.ShowEffect(null, GLEnum.EffectType.CommonPopupEffect, _p);
	}

	/// <summary>
	/// 영웅 탐색중 이펙트
	/// </summary>
	public void ShowHeroExploreAtEffectPosition()
	{
		// Position
		Vector3 fromPos = GL.Inst.EffectPosition;

		// 파라메터 셋팅
		object[] _p =
		{
			fromPos
		};

		// 명령 호출
		GL.Inst.EffectMgr.ShowEffect(null, GLEnum.EffectType.ExploreEffect, _p);
	}

	/// <summary>
	/// 파라미터 미지정 형태
	/// </summary>
	/// <param name="type"></param>
	public void ShowEffect(GLEnum.EffectType type)
	{
		ShowEffect(null, type, null, 0f, false);
	}

	/// <summary>
	/// 파라미터 미지정 형태
	/// </summary>
	/// <param name="parentObj"></param>
	/// <param name="type"></param>
	public void ShowEffect(GameObject parentObj, GLEnum.EffectType type)
	{
		ShowEffect(parentObj, type, null, 0f, false);
	}

	/// <summary>
	/// 파라미터 지정 형태
	/// </summary>
	/// <param name="parentObj"></param>
	/// <param name="type"></param>
	/// <param name="param"></param>
	public void ShowEffect(GameObject parentObj, GLEnum.EffectType type, object[] param)
	{
		ShowEffect(parentObj, type, param, 0f, false);
	}

	/// <summary>
	/// 파라미터, 이펙트 지연 지정 형태
	/// </summary>
	/// <param name="parentObj"></param>
	/// <param name="type"></param>
	/// <param name="param"></param>
	/// <param name="delayTime"></param>
	public void ShowEffect(GameObject parentObj, GLEnum.EffectType type, object[] param, float delayTime)
	{
		ShowEffect(parentObj, type, param, delayTime, false);
	}

	/// <summary>
	/// 파라미터, 이펙트 지연, 기존 이펙트 파괴 옵션 지정 형태
	/// </summary>
	/// <param name="parentObj"></param>
	/// <param name="type"></param>
	/// <param name="param"></param>
	/// <param name="delayTime"></param>
	/// <param name="destroyBefore"></param>
	public void ShowEffect(GameObject parentObj, GLEnum.EffectType type, object[] param, float delayTime, bool destroyBefore)
	{
		// Every overload ends here; the effect is built in a coroutine so delayTime can be waited
		// out.
		StartCoroutine(ShowEffectInternal(parentObj, type, param, delayTime, destroyBefore));
	}

	/// <summary>
	/// 이펙트 파괴
	/// </summary>
	/// <param name="obj"></param>
	/// <param name="type"></param>
	public void DestoryEffect(GameObject obj, GLEnum.EffectType type)
	{
		// The object must belong to this type's list; it is destroyed even if it is absent from
		// the list.
		m_EffectListDict[type].Remove(obj);
		GameObject.Destroy(obj);

		GL.Inst.DebugLog("EffectManager::DestoryEffect() : " + type.ToString());
	}

	/// <summary>
	/// 이펙트 파괴
	/// </summary>
	/// <param name="type"></param>
	public void DestoryEffects(GLEnum.EffectType type)
	{
		if (m_EffectListDict[type].Count > 0)
		{
			foreach (GameObject obj in m_EffectListDict[type])
			{
				GameObject.Destroy(obj);
			}

			m_EffectListDict[type].Clear();

			GL.Inst.DebugLog("EffectManager::DestoryEffects() : " + type.ToString());
		}
	}

	/// <summary>
	/// 모든 이펙트 파괴
	/// </summary>
	public void DestroyAllEffects()
	{
		// Assumes GLEnum.EffectType has values 0 to 8; a new type beyond that would not be cleared
		// here.
		int enumCount = 9;
		for (int i = 0; i < enumCount; i++)
		{
			DestoryEffects((GLEnum.EffectType)i);
		}

		Resources.UnloadUnusedAssets(); // 메모리 정리
	}

	/// <summary>
	/// 게임오브젝트들 찾기
	/// </summary>
	void FindGameObjects()
	{
		m_GameUIRootObj = GL.Inst.GameUIRootObj;
		// The shared panel that effects without an explicit parent are attached to.
		m_MainEffectPanelObj = GameObject.Instantiate(Resources.Load("Prefabs/Effect/MainEffectPanel")) as GameObject;
		m_MainEffectPanelObj.transform.parent = m_GameUIRootObj.transform;
	}

	/// <summary>
	/// 이펙트 리스트 생성
	/// </summary>
	void CreateEffectList()
	{
		m_EffectListDict = new Dictionary<GLEnum.EffectType, List<GameObject>>();

		// Must match the count in DestroyAllEffects and PrintEffectList, or lookups of new types
		// throw KeyNotFoundException.
		int enumCount = 9;
		List<GameObject> effectList = null;

		for (int i = 0; i < enumCount; i++)
		{
			effectList = new List<GameObject>();
			m_EffectListDict.Add((GLEnum.EffectType)i, effectList);
		}
	}

	/// <summary>
	/// 이펙트 표시 코루틴
	/// </summary>
	/// <param name="parentObj"></param>
	/// <param name="type"></param>
	/// <param name="param"></param>
	/// <param name="delayTime"></param>
	/// <param name="destroyBefore"></param>
	/// <returns></returns>
	IEnumerator ShowEffectInternal(GameObject parentObj, GLEnum.EffectType type, object[] param, float delayTime, bool destroyBefore)
	{
		if (CheckLimitCount(type)) yield break;

		// A zero delay still yields one frame before the effect is created.
		yield return new WaitForSeconds(delayTime);

		// 파라미터 처리
		GameObject effectObj = CreateEffectObject(type, param);
		if (parentObj == null) parentObj = m_MainEffectPanelObj;
		effectObj.transform.parent = parentObj.transform;
		effectObj.transform.localPosition = Vector3.zero;
		effectObj.SetActive(true);

		// 무의미한 UIPanel 제거
		UIPanel dummyPanel = effectObj.GetComponent<UIPanel>();
		if (dummyPanel != null)
		{
			// Removed immediately so the effect renders under the parent's panel instead of its
			// own.
			GameObject.DestroyImmediate(dummyPanel);
		}

		// 레이어값 부모와 동일하게 처리
		Transform[] componentsInChildren = effectObj.GetComponentsInChildren<Transform>();
		foreach (Transform t in componentsInChildren)
		{
			// Matching the parent's layer keeps the effect visible to the same UI camera.
			t.gameObject.layer = parentObj.layer;
		}

		// 기존 이펙트 파괴 처리
		if (destroyBefore)
		{
			// Runs after the new effect is created but before it is added, so only older effects
			// of this type are destroyed.
			foreach (GameObject obj in m_EffectListDict[type])
			{
				GameObject.Destroy(obj);
			}

			m_EffectListDict[type].Clear();
		}

		// 현재 이펙트 목록에 추가
		m_EffectListDict[type].Add(effectObj);

		GL.Inst.DebugLog("EffectManager::ShowEffectInternal() : " + type.ToString());
	}

	/// <summary>
	/// 이펙트 객체 생성
	/// </summary>
	/// <param name="type"></param>
	/// <param name="param"></param>
	/// <returns></returns>
	GameObject CreateEffectObject(GLEnum.EffectType type, object[] param)
	{
		// The prefab name must equal the enum value's name under Prefabs/Effect/, or Instantiate
		// receives null.
		GameObject effectObj = GameObject.Instantiate(Resources.Load(EFFECT_RES_PATH + type.ToString())) as GameObject;
		// Kept inactive until it is parented and positioned in ShowEffectInternal.
		effectObj.SetActive(false);

		// EffectType에 따라 스크립트 추가
		switch(type)
		{
			case GLEnum.EffectType.MapCloudEffect:
			{
				MapCloudEffect cloudScript = effectObj.AddComponent<MapCloudEffect>();
				if (param != null)
				{
					// Each case expects params in this exact order and boxed type; a wrong type
					// throws InvalidCastException on unboxing.
					cloudScript.m_MapWidth = (float)param[0];
					cloudScript.m_MapHeight = (float)param[1];
					cloudScript.m_IgnoreTimeScale = false;
				}
			}
				break;
			case GLEnum.EffectType.MapRealCloudEffect:
			{
				MapRealCloudEffect cloudScript = effectObj.AddComponent<MapRealCloudEffect>();
				if (param != null)
				{
					cloudScript.width = 80;
					cloudScript.height = 80;
					cloudScript.clouds_lifetime = 30;
					cloudScript.darkness_max = 0.01f;
					cloudScript.displayWidth = (int)param[0];
					cloudScript.displayHeight = (int)param[1];
					cloudScript.speed_k_value = (float)param[2];
					cloudScript.move_y = (float)param[3];
					cloudScript.quality = (int)param[4];
					cloudScript.density = (float)param[5];
					cloudScript.clouds_size = (float)param[6];
					cloudScript.transparency_extra = (float)param[7];
				}
			}
				break;
			case GLEnum.EffectType.MapBirdEffect:
			{
				MapBirdEffect birdScript = effectObj.AddComponent<MapBirdEffect>();
				if (param != null)
				{
					birdScript.m_MapWidth = (float)param[0];
					birdScript.m_MapHeight = (float)param[1];
					birdScript.m_BirdScale = (float)param[2];
					birdScript.m_SpeedOffset = (float)param[3];
					birdScript.m_IgnoreTimeScale = false;
				}
			}
				break;
			case GLEnum.EffectType.CommonRewardEffect:
			{
				CommonRewardEffect commonEffScript = effectObj.AddComponent<CommonRewardEffect>();
				if (param != null)
				{
					commonEffScript.m_RewardData = (CommonRewardBase)param[0];
					commonEffScript.m_FromPosition = (Vector3)param[1];
					commonEffScript.m_ToPosition = (Vector3)param[2];
					commonEffScript.m_FromScale = (Vector3)param[3];
					commonEffScript.m_ToScale = (Vector3)param[4];
					commonEffScript.m_Duration = (float)param[5];
					commonEffScript.m_IgnoreTimeScale = false;
				}
			}
				break;
			case GLEnum.EffectType.InstantMessageEffect:
			{
				InstantMessageEffect messageScript = effectObj.AddComponent<InstantMessageEffect>();
				if (param != null)
				{
					messageScript.m_Message = (string)param[0];
					// The duration is optional for messages and defaults to 0 when only the text
					// is passed.
					messageScript.m_Duration = (param.Length > 1) ? (float)param[1] : 0f;
					// Unlike the other effects, messages keep running while the game time scale is
					// paused.
					messageScript.m_IgnoreTimeScale = true;
				}
			}
				break;
			case GLEnum.EffectType.ShineEffect:
			{
				ShineEffect shineScript = effectObj.AddComponent<ShineEffect>();
				if (param != null)
				{
					shineScript.m_Position = (Vector3)param[0];
					shineScript.m_FromScale = (Vector3)param[1];
					shineScript.m_ToScale = (Vector3)param[2];
					shineScript.m_Duration = (float)param[3];
					shineScript.m_IgnoreTimeScale = false;
				}
			}
				break;
			case GLEnum.EffectType.BackShineEffect:
			{
				BackShineEffect shineScript = effectObj.AddComponent<BackShineEffect>();
				if (param != null)
				{
					shineScript.m_Position = (Vector3)param[0];
					shineScript.m_Scale = (Vector3)param[1];
					shineScript.m_IgnoreTimeScale = false;
				}
			}
				break;
			case GLEnum.EffectType.CommonPopupEffect:
			{
				CommonPopupEffect commonEffScript = effectObj.AddComponent<CommonPopupEffect>();
				if (param != null)
				{
					commonEffScript.m_CommonPopupEffectType = (GLEnum.CommmonPopupEffectType)param[0];
					commonEffScript.m_FromPosition = (Vector3)param[1];
					commonEffScript.m_ToPosition = (Vector3)param[2];
					commonEffScript.m_FromScale = (Vector3)param[3];
					commonEffScript.m_ToScale = (Vector3)param[4];
					commonEffScript.m_Duration = (float)param[5];
					commonEffScript.m_IgnoreTimeScale = false;
				}
			}
				break;
			case GLEnum.EffectType.ExploreEffect:
			{
				ExploreEffect exploreScript = effectObj.AddComponent<ExploreEffect>();

				if (param != null)
					exploreScript.m_StartPos = (Vector3)param[0];
			}
				break;
		}

		return effectObj;
	}

	/// <summary>
	/// 최대 보유수 처리용
	/// </summary>
	bool CheckLimitCount(GLEnum.EffectType type)
	{
		return false;
	}

	/// <summary>
	/// 현재 가지고 있는 이펙트 표시
	/// </summary>
	void PrintEffectList()
	{
		int enumCount = 9;
		List<GameObject> effectList = null;

		for (int i = 0; i < enumCount; i++)
		{
			effectList = m_EffectListDict[(GLEnum.EffectType)i];
			GL.Inst.DebugLog("EffectManager::PrintEffectList(" + ((GLEnum.EffectType)i).ToString() + ") : " + effectList.Count);
		}
	}
}
