/*
 * Builds the screen-effect panel under the game UI root and reacts to global NGUI input. Init must
 * run first: it caches the config, loads the panel prefab, finds its TouchEffect and SubInfo
 * children, then subscribes to UICamera click and drag. Any click or drag destroys the SubInfo
 * children, and a click also spawns a timed copy of the touch particle at the pointer when the
 * config allows it.
 */
using UnityEngine;

public class ScreenEffectScene : MonoBehaviour
{
    private const string SCENE_RES_PATH = "Prefabs/Effect/";
    private const string EFFECT_PANEL_NAME = "ScreenEffectPanel";

    //GameObject
    private GameObject m_ScreenEffectPanelObj;
    private GameObject m_TouchEffectParticleObj;
    private GameObject m_SubInfoObj;

    private ParticleSystem m_TouchEffectParticle;

    private ConfigData m_ConfigData;

    public void Init()
    {
        m_ConfigData = DM.Inst.ConfigData;

        FindGameObjects();

        // These are static UICamera events, so the handlers fire for clicks and drags anywhere in
        // the UI.
        UICamera.onClick += new UICamera.VoidDelegate(onTouch);
        UICamera.onDrag += new UICamera.VectorDelegate(DestroySubItem);
    }

    public GameObject InfoParent
    {
        get { return m_SubInfoObj; }
    }

    //서브 아이템 제거 함수
    private void DestroySubItem(GameObject obj, Vector2 delta)
    {
        if (m_SubInfoObj != null)
        {
            GL.Inst.DestroyChildren(m_SubInfoObj.transform);
        }
    }

    //기타 Touch 발생시
    private void onTouch(GameObject obj)
    {
        //Sub아이템 파괴
        if (m_SubInfoObj != null)
        {
            GL.Inst.DestroyChildren(m_SubInfoObj.transform);
        }

        // Sub-info is already cleared at this point, even when the touch effect is turned off.
        if (m_ConfigData.TouchEffectOn == false)
        {
            return;
        }

        //Touch 이펙트 생성
        MakeTouchEffect(UICamera.mainCamera.ScreenPointToRay(UICamera.lastEventPosition).origin);
    }

    private void FindGameObjects()
    {
        m_ScreenEffectPanelObj = Instantiate(Resources.Load(SCENE_RES_PATH + EFFECT_PANEL_NAME)) as GameObject;
        m_ScreenEffectPanelObj.name = EFFECT_PANEL_NAME;
        m_ScreenEffectPanelObj.transform.parent = GL.Inst.GameUIRootObj.transform;

        // Both child paths must exist in the loaded prefab, or reading gameObject from a null Find
        // result throws.
        m_TouchEffectParticleObj = m_ScreenEffectPanelObj.transform.Find("Effect/TouchEffect").gameObject;
        m_TouchEffectParticle = m_TouchEffectParticleObj.GetComponent<ParticleSystem>();

        m_SubInfoObj = m_ScreenEffectPanelObj.transform.Find("SubInfo").gameObject;
    }

    // TouchEffect
    private ParticleSystem MakeTouchEffect(Vector3 position)
    {
        ParticleSystem effectParticle = Instantiate(m_TouchEffectParticle);
        ParticleSystem.MainModule main = effectParticle.main;
        // Kept inactive while it is moved and reparented, then activated at the touch position.
        effectParticle.gameObject.SetActive(false);
        effectParticle.transform.position = position;
        effectParticle.transform.parent = m_ScreenEffectPanelObj.transform;
        effectParticle.gameObject.SetActive(true);
        // The copy is destroyed after the main module duration, taking any still-living particles
        // with it.
        Destroy(effectParticle.gameObject, main.duration);

        return effectParticle;
    }
}
