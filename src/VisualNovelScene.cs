/*
 * Runs the visual novel scene: it fades in over a black background, instantiates the
 * VisualNovelRoot prefab, attaches a VisualNovelUI wired to this scene, its data manager and its
 * camera, and starts playback once the scene data is present, downloading it first when it is not.
 * When a novel finishes, FinishVisualNovel either offers to continue with the next replay quest,
 * which fetches that quest's log and relaunches this same scene, or calls VisualNovelEnd, which
 * fetches the kingdom action list and moves on to the data manager's next scene type. Leaving for
 * territory, shrine or kingdom scenes first requests fresh info from the server and changes scene
 * only in the success callback.
 */
using UnityEngine;

public class VisualNovelScene : FadableScene
{
    /// <summary>
    /// Resources folder prefix; FindGameObjects appends VisualNovelRoot to it, giving
    /// Prefabs/VisualNovelScene/VisualNovelRoot.
    /// </summary>
    private const string SCENE_RES_PATH = "Prefabs/VisualNovelScene/";

    /// <summary>
    /// Instance of the root prefab, owned by this scene and destroyed in DestroyScene along with
    /// everything under it.
    /// </summary>
    private GameObject      m_VisualNovelRootObj;
    private GameObject      m_VisualNovelCamObj;
    private GameObject      m_VisualNovelUIObj;
    private Camera          m_VisualNovelCam;
    private VisualNovelUI   m_VisualNovelUI;
    private VisualNovelData m_VisualNovelData;

    public override void LoadScene()
    {
        // The fade settings are set before the base loader runs: no background pattern and a plain
        // black colour.
        m_ShowBGPattern = false;
        m_BGColor = Color.black;
        base.LoadScene();

        // The novel data is captured once here and handed to the UI in InitScripts; LateLoadScene
        // reads this same object.
        m_VisualNovelData = DM.Inst.VNDataMgr.CurrVisualNovelData;
        // Order matters: FindGameObjects fills m_VisualNovelCam and m_VisualNovelUIObj, and both
        // the camera adjustment and InitScripts dereference them.
        FindGameObjects();
        GL.Inst.AdjustCameraPixelRect(m_VisualNovelCam);
        InitScripts();
    }

    public override void LateLoadScene()
    {
        // Already-loaded scene data skips the request; PrepareLoadScene has built the sound list
        // for this case, so only the popup is hidden before playback starts.
        if (m_VisualNovelData.IsExistSceneData == true)
        {
            GL.Inst.HideLoadingPopup();
            LaunchScene();
        }
        else
        {
            // Otherwise the scene data for this novel's ID is requested, and the loading popup is
            // hidden whether or not the reply passes the check.
            GL.Inst.HttpNetMgr.VisualNovelSceneDataList(m_VisualNovelData.ID,
                (cbData) =>
                {
                    GL.Inst.HideLoadingPopup();

                    // On a passing reply the sound list is built now that the data exists, then
                    // the scene launches; on a failing one the UI object is deactivated so nothing
                    // plays.
                    if (GL.Inst.CheckNTCommonCBData(cbData, FinishVisualNovel) ==
                        true)
                    {
                        GL.Inst.SoundMgr.MakeSceneSoundList(GL.Inst.SceneMgr.CurrSceneType);
                        LaunchScene();
                    }
                    else
                    {
                        m_VisualNovelUI.gameObject.SetActive(false);
                    }
                });
        }
    }

    private void LaunchScene()
    {
        // Playback is started on the UI and then the scene fades in; both paths of LateLoadScene
        // end here.
        m_VisualNovelUI.LaunchScene();
        DoFadeIn();
    }

    public override void DestroyScene()
    {
        // Removes the instantiated root, including the VisualNovelUI added in InitScripts, before
        // the base teardown.
        Destroy(m_VisualNovelRootObj);
        base.DestroyScene();
    }

    public override void UpdateScene()
    {
        base.UpdateScene();
    }

    public override void OnApplicationPause(bool pause)
    {
        // Pausing does nothing; only the resume path can resync server data.
        if (pause == true)
        {
        }
        else
        {
            // 하이브에 의해 백그라운드에 들어갔다가 돌아왔을 때는 외부 프로세싱으로 다시 서버로부터 정보를 받아옴.
            if (GL.Inst.IsExternalProcessing == false)
            {
                GL.Inst.TimeMgr.SyncServerData(false);
            }
        }
    }

    public override void OnApplicationQuit()
    {
    }

    public override void LaunchNextScene(GLEnum.SceneType nextSceneType, bool isReload)
    {
        // Territory and shrine targets share one request and both end in TerritoryScene through
        // TerritoryInfoCallBack; the kingdom target uses the user's current kingdom ID; world and
        // every other type switch at once through the base class.
        switch (nextSceneType)
        {
            case GLEnum.SceneType.TerritoryScene:
            case GLEnum.SceneType.ShrineScene:
                GL.Inst.HttpNetMgr.TerritoryInfo(TerritoryInfoCallBack);
                break;

            case GLEnum.SceneType.KingdomScene:
                GL.Inst.HttpNetMgr.KingdomInfo(DM.Inst.UserInfoData.CurrKingdomID,
                    KingdomInfoCallBack);
                break;

            case GLEnum.SceneType.WorldScene:
                base.LaunchNextScene(nextSceneType, isReload);
                break;

            default:
                base.LaunchNextScene(nextSceneType, isReload);
                break;
        }
    }

    protected override void PrepareLoadScene()
    {
        // Builds the sound list up front only when scene data already exists; otherwise
        // LateLoadScene builds it after the download, so each path builds it once.
        if (DM.Inst.VNDataMgr.CurrVisualNovelData.IsExistSceneData == true)
        {
            GL.Inst.SoundMgr.MakeSceneSoundList(GL.Inst.SceneMgr.CurrSceneType);
        }
    }

    public void VisualNovelEnd()
    {
        // Ends the novel for good: replay data is cleared, then the kingdom action list is
        // fetched, and KingdomActionListCallBack moves on to VNDataMgr.NextSceneType.
        DM.Inst.VNDataMgr.ClearReplayData();

        GL.Inst.ShowLoadingPopup();
        GL.Inst.HttpNetMgr.KingdomActionList(KingdomActionListCallBack);
    }

    public void FinishVisualNovel(bool dummy = false)
    {
        // With a further replay quest queued the player is asked whether to continue and
        // FinishVisualNovelCallBack gets the answer; otherwise the novel ends straight away.
        if (DM.Inst.VNDataMgr.IsNextReplayQuest() == true)
        {
            GL.Inst.ShowConfirmPopup(GLEnum.MessageStringType.ReplayContinueTitle, GLEnum.MessageStringType.ReplayContinueMessage,
                FinishVisualNovelCallBack);
        }
        else
        {
            VisualNovelEnd();
        }
    }

    public void ShowBattleInfo(int nextVNLogID, long battleLogID)
    {
    }

    private void FinishVisualNovelCallBack(bool isOK)
    {
        if (isOK == true)
        {
            GL.Inst.ShowLoadingPopup();
            // Yes fetches the log list for the next replay quest; No ends exactly as if no replay
            // were left.
            GL.Inst.HttpNetMgr.VisualNovelLogList(DM.Inst.VNDataMgr.GetNextReplayQuest(), VisualNovelLogListCallBack);
        }
        else
        {
            VisualNovelEnd();
        }
    }

    private void VisualNovelLogListCallBack(CommonCBData cbData)     // ■ 서버: VisualNovelLogList
    {
        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            // VisualNovelEnd에 리플레이해서 항상 비주얼 노벨이 종료되므로, 데이터 갱신을 제대로 하려면 서버 통신으로 다시 정보를 얻어온 이 후에 바로 확인해야 함.
            if (DM.Inst.VNDataMgr.HasCurrVisualNovelLogEnd() == true)
            {
                // Advances to the next replay quest, then relaunches the visual novel scene with
                // isReload true.
                DM.Inst.VNDataMgr.SetNextReplayQuest();
                GL.Inst.SceneMgr.CurrScene.LaunchNextScene(GLEnum.SceneType.VisualNovelScene, true);
            }
            else
            {
                VisualNovelEnd();
            }
        }
    }

    // Find GameObjects.
    private void FindGameObjects()
    {
        // The camera and UI are found under the instance by fixed child paths, so renaming them in
        // the prefab breaks these lookups.
        m_VisualNovelRootObj = Instantiate(Resources.Load(SCENE_RES_PATH + "VisualNovelRoot")) as GameObject;

        m_VisualNovelCamObj = m_VisualNovelRootObj.transform.Find("VisualNovelCamera").gameObject;
        m_VisualNovelUIObj = m_VisualNovelRootObj.transform.Find("VisualNovelPanel/VisualNovelUI").gameObject;

        m_VisualNovelCam = m_VisualNovelCamObj.GetComponent<Camera>();
    }

    // Init scripts.
    private void InitScripts()
    {
        // The UI component is added at runtime and given its references directly; this must happen
        // before LateLoadScene calls LaunchScene on it.
        m_VisualNovelUI = m_VisualNovelUIObj.AddComponent<VisualNovelUI>();
        m_VisualNovelUI.m_VisualNovelScene = this;
        m_VisualNovelUI.m_VisualNovelDataMgr = DM.Inst.VNDataMgr;
        m_VisualNovelUI.m_VisualNovelData = m_VisualNovelData;
        m_VisualNovelUI.m_VisualNovelCamera = m_VisualNovelCam;
    }

    private void KingdomActionListCallBack(CommonCBData cbData)      // ■ 서버: KingdomActionList
    {
        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            // isReload is false here, while the replay path in VisualNovelLogListCallBack passes
            // true.
            LaunchNextScene(DM.Inst.VNDataMgr.NextSceneType, false);
        }
    }

    private void TerritoryInfoCallBack(CommonCBData cbData)      // ■ 서버: TerritoryInfo
    {
        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            // Both branches end in TerritoryScene; a user without a kingdom type only needs one
            // extra CheckTerrKingdomType round trip first.
            if (DM.Inst.UserInfoData.KingdomType == GLEnum.KingdomType.None)
            {
                // 계급 선택(Noble, Warlord) 해야 하는 상황이므로 Territory화면에서 처리해야 함.
                GL.Inst.HttpNetMgr.CheckTerrKingdomType(CheckTerrKingdomTypeCallBack);
            }
            else
            {
                base.LaunchNextScene(GLEnum.SceneType.TerritoryScene, false);
            }
        }
    }

    private void CheckTerrKingdomTypeCallBack(CommonCBData cbData)
    {
        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            base.LaunchNextScene(GLEnum.SceneType.TerritoryScene, false);
        }
    }

    private void KingdomInfoCallBack(CommonCBData cbData)        // ■ 서버: KingdomInfo
    {
        if (GL.Inst.CheckNTCommonCBData(cbData) == true)
        {
            base.LaunchNextScene(GLEnum.SceneType.KingdomScene, false);
        }
    }
}
