using System;
using System.Collections.Generic;
using System.Linq;

public partial class TerritoryData : IArmCorpsData
{

    // ======================================================== //
    // Class (Data)

    /// <summary>
    /// 각 랜드의 정보
    /// </summary>
    public partial class LandData : IQuickButtonTaskData
    {
        // ==================================================== //
        // 프로퍼티

        /// <summary>
        /// 건설시작일시(UTC)
        /// </summary>
        public DateTime BuildStartTime
        {
            get { return m_BuildStartTime; }
            set { m_BuildStartTime = value; }
        }

        /// <summary>
        /// 건설소요시간
        /// </summary>
        public long BuildReqTime
        {
            get { return m_BuildReqTime; }
            set { m_BuildReqTime = value; }
        }

        /// <summary>
        /// 건물레벨
        /// </summary>
        public int BuildingLevel
        {
            get { return m_BuildingLevel; }
            set { m_BuildingLevel = value; }
        }

        /// <summary>
        /// Hero 1UserEquipment.HiredId
        /// </summary>
        public long HiredID
        {
            get { return m_HiredID; }
            set { m_HiredID = value; }
        }

        public DateTime DeployTime
        {
            get { return m_DeployTime; }
            set { m_DeployTime = value; }
        }

        /// <summary>
        /// 건물이 최대 레벨까지 건설됨?
        /// </summary>
        public bool IsBuildingMaxLevel
        {
            get
            {
                // Reaching the top level is not enough on its own. An upgrade to MaxLevel that is
                // still under construction has a progress value below 1, so it does not count as
                // maxed.
                return ((Building != null) &&
                        (BuildingLevel >= Building.MaxLevel) &&
                        (ProgressValue >= 1f));
            }
        }


        public long RemainingSeconds
        {
            // Ceiling makes sure any leftover fraction still counts as one whole second, so the
            // remaining time reaches zero only when progress reaches exactly 1. Example: progress
            // 0.999 on a 600-second build gives ceil(0.6) = 1.
            get { return (long)Math.Ceiling((1f - ProgressValue) * m_BuildReqTime); }
        }

        public float ProgressValue
        {
            get
            {
                // Any status other than Ing counts as fully done. Completed and idle lands
                // therefore both report 1 and a RemainingSeconds of 0.
                if (m_BuildingStatus != GLEnum.BuildingStatus.Building)
                    return 1f;

                return GL.Inst.TimeMgr.GetTimeProgressValue(m_BuildStartTime, m_BuildReqTime);
            }
        }


        // ================= 인터페이스 구현 ================= //
        #region IArmUnitData

        public void Update()
        {
            // 건설중이고 완료 시간이 지난 경우 체크
            if ((m_BuildingStatus == GLEnum.BuildingStatus.Building) && (RemainingSeconds <= 0) && (m_IsCheckingComplete == false))
            {
                // The flag is set before CheckComplete so that later frames don't start a second
                // completion check while this one is being handled.
                m_IsCheckingComplete = true;
                CheckComplete();
            }
        }

        /// <summary>
        /// 다음 레벨 건설에 필요한 자원이 충분한지 확인
        /// </summary>
        public bool CheckBuildingResources(BuildingData buildingData)
        {
            // This looks up the cost of the next level, BuildingLevel + 1. All four resources must
            // each meet their requirement, and a shortage in any one of them fails the check.
            BuildingData.LevelData levelData = buildingData.GetLevelData(m_BuildingLevel + 1);
            if (m_TerritoryData.GoldCount < levelData.ReqGold ||
                m_TerritoryData.FoodCount < levelData.ReqFood ||
                m_TerritoryData.WoodCount < levelData.ReqWood ||
                m_TerritoryData.IronCount < levelData.ReqIron)
                return false;

            return true;
        }

        /// <summary>
        /// 건설 버튼을 선택했을때 - 서버에 완료 요청을 하기 전에 클라에서 먼저 대충이라도 변경하기 위해
        /// </summary>
        public void DoManualComplete()
        {
            if (m_BuildingStatus != GLEnum.BuildingStatus.Building)
                return;

            // The automatic path only completes once the timer has run out. Use
            // DoManualImmediateComplete to finish early.
            if (RemainingSeconds > 0)
                return;

            DoManualImmediateComplete();
        }

        /// <summary>
        /// 건설 버튼을 선택했을때 - 서버에 완료 요청을 하기 전에 클라에서 먼저 대충이라도 변경하기 위해
        /// </summary>
        public void DoManualImmediateComplete()
        {
            if (m_BuildingStatus != GLEnum.BuildingStatus.Building)
                return;

            // This only flips the local status so the UI updates at once. The server's completion
            // reply is handled separately.
            m_BuildingStatus = GLEnum.BuildingStatus.Completed;
        }


        public string GetTaskTitle()
        {
            return (m_BuildingData.Name);
        }

        public string GetTaskDescription()
        {
            string text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.UnderConstructionInfo);
            string levelString = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LevelMark);

            // The level shown while under construction is the level being built, so the text reads
            // from BuildingLevel - 1 to BuildingLevel. Example: a build toward level 5 shows 4 →
            // 5.
            return (string.Format(text, levelString, m_BuildingLevel - 1, levelString, m_BuildingLevel));
        }

        public string GetTaskDescriptionWithTitle()
        {
            string text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.UnderConstructionInfoWithTitle);
            string levelString = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LevelMark);

            return string.Format(text, m_BuildingData.Name, levelString, m_BuildingLevel - 1, levelString, m_BuildingLevel);
        }

        public string GetTaskRemainingTime()
        {
            return StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(RemainingSeconds));
        }

        public float GetTaskProgressValue()
        {
            return ProgressValue;
        }

        #endregion // IArmUnitData

        // ==================================================== //
        // private 함수

        /// <summary>
        /// 건물건설 완료 상태를 체크
        /// </summary>
        private void CheckComplete()
        {
            // 퀵버튼을 눌러서 UI적으로 미리 업데이트
            DoManualComplete();

            // bug fix : 체크가 몇번 씹히는 현상을 알아냈음, 체크완료 플래그를 요청하기 전에 클리어 해줌 (완료되면 새로운 체크 정보가 생김)
            m_IsCheckingComplete = false;

            // 완성상태를 서버에 전송 후 상태 반환을 받아옴
            m_TerritoryData.DoBuildingComplete(this);
        }

        /// <summary>
        /// 건물건설 완료 상태 Xml 받아오기 콜백
        /// </summary>
        private void TerritoryLandInfoCallBack(CommonCBData cbData)
        {
            // Whether or not the request succeeds, the checking flag is cleared so the next Update
            // can check again.
            if (cbData.ResCode == 0)
            {
                // 체크 완료 체크가 1회만 들어오는 버그 수정    // 체크 완료 초기화는 사용자 조작으로 완료시킬 경우를 대비해 상수에서 0 체크에서 시간이 > 0 들어간 경우에도 클리어 해주도록 막음
                m_IsCheckingComplete = false;

                // On success the land is only finalised if it has already been marked Completed on
                // the client.
                if (m_BuildingStatus == GLEnum.BuildingStatus.Completed)
                {
                    // 위에서 갱신된 랜드 정보를 바탕으로 로컬상의 데이터도 갱신 하도록 처리
                    m_TerritoryData.DoBuildingComplete(this);
                }
            }
            else
            {   // 실패시에도 그냥 기본적으로 업데이트 해줌 - 빌딩이 돌아가는 체크 타이밍에는 강제 업데이트 하지말자
                // On failure the land is still completed locally, but only if its timer has
                // actually run out.
                DoManualComplete();
                m_IsCheckingComplete = false;
                m_TerritoryData.DoBuildingComplete(this);

            }

        }



    }

    /// <summary>
    /// 하나의 종류에 대한 LandData들의 정보
    /// </summary>
    public class TotalLandData
    {
        private BuildingData m_BuildingData;   // 자신의 부모 BuildingData

        /// <summary>
        /// 종류의 건물의 레벨
        /// </summary>
        private int m_BuildingLevel;


        // ==================================================== //
        // 생성자

        /// <summary>
        /// 생성자
        /// </summary>
        public TotalLandData()
        {

        }

        // ==================================================== //
        // 프로퍼티

        public BuildingData Building
        {
            get { return m_BuildingData; }
            set { m_BuildingData = value; }
        }

        /// <summary>
        /// 건물레벨
        /// </summary>
        public int BuildingLevel
        {
            get { return m_BuildingLevel; }
            set { m_BuildingLevel = value; }
        }

    }


    public class ArmUnitDrillData : IQuickButtonTaskData
    {
        private ArmUnitData m_UnitData;               // 생성하는 병력 타입
        private TerritoryData m_TerritoryData;        // 소유자

        private GLEnum.BuildingStatus m_Status;       // 생성 상태
        private DateTime m_StartTime;                 // 생성 시작 시간 - UTC 타임
        private long m_ReqTime;                       // 생성 완료까지 걸리는 시간 - 초단위
        private long m_DrillCount;                    // 생성하는 병력 수
        private bool m_IsCheckingComplete;            // 체크중이면


        // ==================================================== //
        // 생성자

        /// <summary>
        /// 생성자
        /// </summary>
        public ArmUnitDrillData()
        {
            m_IsCheckingComplete = false;
        }

        // ==================================================== //
        // 프로퍼티

        public ArmUnitData UnitData
        {
            get { return m_UnitData; }
            set { m_UnitData = value; }
        }

        public TerritoryData Territory
        {
            get { return m_TerritoryData; }
            set { m_TerritoryData = value; }
        }

        /// <summary>
        /// Drill 상태
        /// </summary>
        public GLEnum.BuildingStatus DrillStatus
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// Drill 시작시간(UTC)
        /// </summary>
        public DateTime DrillStartTime
        {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }

        /// <summary>
        /// Drill 요청시간
        /// </summary>
        public long DrillReqTime
        {
            get { return m_ReqTime; }
            set { m_ReqTime = value; }
        }

        /// <summary>
        /// Drill 수량
        /// </summary>
        public long DrillCount
        {
            get { return m_DrillCount; }
            set { m_DrillCount = value; }
        }

        public long RemainingSeconds
        {
            // Ceiling keeps the count at 1 or more until progress is exactly 1, so the completion
            // check waits for the full duration.
            get { return (long)Math.Ceiling((1f - ProgressValue) * m_ReqTime); }
        }

        public float ProgressValue
        {
            get
            {
                if (m_Status != GLEnum.BuildingStatus.Building)
                    return 1f;

                return GL.Inst.TimeMgr.GetTimeProgressValue(m_StartTime, m_ReqTime);
            }
        }


        // ================= 인터페이스 구현 ================= //
        #region IArmUnitData

        public void Update()
        {
            // 생성중이고 완료 시간이 지난 경우 체크
            if ((m_Status == GLEnum.BuildingStatus.Building) && (RemainingSeconds <= 0) && (m_IsCheckingComplete == false))
            {
                // This guard stops more server requests from being sent every frame while one is
                // still outstanding. The callback clears it.
                m_IsCheckingComplete = true;
                CheckComplete();
            }
        }

        /// <summary>
        /// 완료를 할수 있을때 - 서버에 완료 요청을 하기 전에 클라에서 먼저 대충이라도 변경하기 위해
        /// </summary>
        public void DoManualComplete()
        {
            if (m_Status != GLEnum.BuildingStatus.Building)
                return;

            if (RemainingSeconds > 0)
                return;

            DoManualImmediateComplete();
        }

        /// <summary>
        /// 바로 완료 처리
        /// </summary>
        public void DoManualImmediateComplete()
        {
            if (m_Status != GLEnum.BuildingStatus.Building)
                return;

            // UI적으로 미리 업데이트
            m_Status = GLEnum.BuildingStatus.Completed;

            // The trained troops are added to the territory total exactly once. DrillCount is then
            // set to zero so that a later call cannot add the same troops again.
            m_TerritoryData.AddArmUnitCount(m_UnitData.UnitType, m_DrillCount);
            m_DrillCount = 0;

            // The listener is optional, and it is only told after the count has changed.
            if (m_TerritoryData.ArmUnitCountUpdatedCallBack != null)
                m_TerritoryData.ArmUnitCountUpdatedCallBack();
        }


        public string GetTaskTitle()
        {
            return (m_UnitData.Name);
        }

        public string GetTaskDescription()
        {
            // This is the upper limit passed to the count formatter for the number of troops being
            // trained.
            long maxCount = 99999999;
            string text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.UnderDrillingInfo);
            string countString = StringUtil.GetCountString(maxCount, m_DrillCount);

            return (string.Format(text, countString, m_UnitData.Name));
        }

        public string GetTaskRemainingTime()
        {
            return StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(RemainingSeconds));
        }

        public float GetTaskProgressValue()
        {
            return ProgressValue;
        }


        #endregion // IArmUnitData

        // ==================================================== //
        // private 함수

        /// <summary>
        /// 병력생산 완료 상태를 체크
        /// </summary>
        private void CheckComplete()
        {
            // 완성상태를 서버에 전송 후 상태 반환을 받아옴
            GL.Inst.HttpNetMgr.TerritoryArmUnitInfo(m_UnitData.UnitType, TerritoryArmUnitInfoCallBack);
        }

        /// <summary>
        /// 병력생산 완료 상태 Xml 받아오기 콜백
        /// </summary>
        private void TerritoryArmUnitInfoCallBack(CommonCBData cbData)
        {
            if (cbData.ResCode == 0)
            {
                // 체크 완료 체크가 1회만 들어오는 버그 수정    // 체크 완료 초기화는 사용자 조작으로 완료시킬 경우를 대비해 상수에서 0 체크에서 시간이 > 0 들어간 경우에도 클리어 해주도록 막음
                m_IsCheckingComplete = false;

                // Only a drill already marked Completed on the client is handed to the territory
                // on success. On failure it is completed locally first, if its time is up.
                if (m_Status == GLEnum.BuildingStatus.Completed)
                {
                    // 위에서 갱신된 랜드 정보를 바탕으로 로컬상의 데이터도 갱신 하도록 처리
                    m_TerritoryData.DoArmUnitDrillComplete(m_UnitData);
                }
            }
            else
            {   // 실패시에도 그냥 기본적으로 업데이트 해줌 - 빌딩이 돌아가는 체크 타이밍에는 강제 업데이트 하지말자
                DoManualComplete();
                m_IsCheckingComplete = false;
                m_TerritoryData.DoArmUnitDrillComplete(m_UnitData);
            }

        }

    }


    /// <summary>
    /// 기술 연구
    /// </summary>
    public class TechResearchData : IQuickButtonTaskData
    {
        private TechnologyData m_TechData;
        private TerritoryData m_TerritoryData;        // 부모 TerritoryData

        private GLEnum.BuildingStatus m_Status;       // 연구 상태
        private DateTime m_StartTime;                 // 연구 시작 시간 - UTC 타임
        private long m_ReqTime;                       // 연구 완료까지 걸리는 시간 - 초단위
        private bool m_IsCheckingComplete;            // 체크중이면

        /// <summary>
        /// 생성자
        /// </summary>
        public TechResearchData()
        {
            m_IsCheckingComplete = false;
        }

        // ==================================================== //
        // 프로퍼티

        public TechnologyData TechData
        {
            get { return m_TechData; }
            set { m_TechData = value; }
        }

        public TerritoryData Territory
        {
            get { return m_TerritoryData; }
            set { m_TerritoryData = value; }
        }

        /// <summary>
        /// 연구 상태
        /// </summary>
        public GLEnum.BuildingStatus ResearchStatus
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// 연구 시작 시간 - UTC 타임
        /// </summary>
        public DateTime ResearchStartTime
        {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }

        /// <summary>
        /// 연구 완료까지 걸리는 시간 - 초단위
        /// </summary>
        public long ResearchReqTime
        {
            get { return m_ReqTime; }
            set { m_ReqTime = value; }
        }

        public long RemainingSeconds
        {
            get { return (long)Math.Ceiling((1f - ProgressValue) * m_ReqTime); }
        }

        public float ProgressValue
        {
            get
            {
                if (m_Status != GLEnum.BuildingStatus.Building)
                    return 1f;

                return GL.Inst.TimeMgr.GetTimeProgressValue(m_StartTime, m_ReqTime);
            }
        }


        // ================= 인터페이스 구현 ================= //
        #region IArmUnitData

        public void Update()
        {
            // 연구중이고 완료 시간이 지난 경우 체크
            if ((m_Status == GLEnum.BuildingStatus.Building) && (RemainingSeconds <= 0) && (m_IsCheckingComplete == false))
            {
                // The flag is set before the check and cleared again inside CheckComplete, before
                // DoResearchComplete runs.
                m_IsCheckingComplete = true;
                CheckComplete();
            }
        }

        /// <summary>
        /// 완료를 할수 있을때 - 서버에 완료 요청을 하기 전에 클라에서 먼저 대충이라도 변경하기 위해
        /// </summary>
        public void DoManualComplete()
        {
            if (m_Status != GLEnum.BuildingStatus.Building)
                return;

            if (RemainingSeconds > 0)
                return;

            DoManualImmediateComplete();
        }

        /// <summary>
        /// 바로 완료 처리
        /// </summary>
        public void DoManualImmediateComplete()
        {
            if (m_Status != GLEnum.BuildingStatus.Building)
                return;

            // UI적으로 미리 업데이트
            m_Status = GLEnum.BuildingStatus.Completed;
        }


        public string GetTaskTitle()
        {
            return (m_TechData.Name);
        }

        public string GetTaskDescription()
        {
            // The description uses the territory's current level for this technology as the
            // target, showing level - 1 → level.
            int techLevel = m_TerritoryData.GetTechnologyLevel(m_TechData.TechType);

            string text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.UnderResearchingInfo);
            string levelString = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LevelMark);

            return (string.Format(text, levelString, techLevel - 1, levelString, techLevel));
        }

        public string GetTaskDescriptionWithTitle()
        {
            int techLevel = m_TerritoryData.GetTechnologyLevel(m_TechData.TechType);

            string text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.UnderResearchingInfoWithTitle);
            string levelString = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.LevelMark);

            return string.Format(text, m_TechData.Name, levelString, techLevel - 1, levelString, techLevel);
        }

        public string GetTaskRemainingTime()
        {
            return StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(RemainingSeconds));
        }

        public float GetTaskProgressValue()
        {
            return ProgressValue;
        }


        #endregion // IArmUnitData


        // ==================================================== //
        // private 함수

        /// <summary>
        /// 기술연구 완료 상태를 체크
        /// </summary>
        private void CheckComplete()
        {
            // bug fix : 전에 요청하면 완료가 안되는 현상이 있어 DoManualComplete() 이동
            DoManualComplete();

            // bug fix : 체크가 몇번 씹히는 현상을 알아냈음, 체크완료 플래그를 요청하기 전에 클리어 해줌 (완료되면 새로운 체크 정보가 생김)
            m_IsCheckingComplete = false;

            // Research completion goes straight to the territory's handler without a separate
            // status request.
            m_TerritoryData.DoResearchComplete(m_TechData);
        }

        /// <summary>
        /// 기술연구 완료 상태 Xml 받아오기 콜백
        /// </summary>
        private void TerritoryTechInfoCallBack(CommonCBData cbData)
        {
            if (cbData.ResCode == 0)
            {
                // 체크 완료 체크가 1회만 들어오는 버그 수정    // 체크 완료 초기화는 사용자 조작으로 완료시킬 경우를 대비해 상수에서 0 체크에서 시간이 > 0 들어간 경우에도 클리어 해주도록 막음
                m_IsCheckingComplete = false;

                if (m_Status == GLEnum.BuildingStatus.Completed)
                {
                    // bug fix : 이 부분에서 완료된 기술의 정보를 넘겨줌
                    // 위에서 갱신된 랜드 정보를 바탕으로 로컬상의 데이터도 갱신 하도록 처리
                    m_TerritoryData.DoResearchComplete(m_TechData);
                }
            }
            else
            {   // 실패시에도 그냥 기본적으로 업데이트 해줌 - 빌딩이 돌아가는 체크 타이밍에는 강제 업데이트 하지말자
                DoManualComplete();
                m_IsCheckingComplete = false;

                // bug fix : 이 부분에서 완료된 기술의 정보를 넘겨줌
                m_TerritoryData.DoResearchComplete(m_TechData);
            }

        }


    }

    /// <summary>
    /// 영웅유닛 치료
    /// </summary>
    public class HeroHealingData : IQuickButtonTaskData
    {
        private long m_HealingID;
        private TerritoryData m_TerritoryData;        // 소유자
        private HeroUnitData m_HeroData;              // 치료하는 HeroUnitData

        private GLEnum.BuildingStatus m_Status;       // 치료 상태
        private DateTime m_StartTime;                 // 치료 시작 시간 - UTC 타임
        private long m_ReqTime;                       // 치료 완료까지 걸리는 시간 - 초단위
        private bool m_IsCheckingComplete;            // 체크중이면


        // ==================================================== //
        // 생성자

        /// <summary>
        /// 생성자
        /// </summary>
        public HeroHealingData()
        {
            m_IsCheckingComplete = false;
        }

        // ==================================================== //
        // 프로퍼티

        public long HealingID
        {
            get { return m_HealingID; }
            set { m_HealingID = value; }
        }

        public TerritoryData Territory
        {
            get { return m_TerritoryData; }
            set { m_TerritoryData = value; }
        }

        public HeroUnitData HeroData
        {
            get { return m_HeroData; }
            set { m_HeroData = value; }
        }

        /// <summary>
        /// Healing 상태
        /// </summary>
        public GLEnum.BuildingStatus HealingStatus
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// Healing 시작시간(UTC)
        /// </summary>
        public DateTime HealingStartTime
        {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }

        /// <summary>
        /// Healing 요청시간
        /// </summary>
        public long HealingReqTime
        {
            get { return m_ReqTime; }
            set { m_ReqTime = value; }
        }

        public long RemainingSeconds
        {
            get { return (long)Math.Ceiling((1f - ProgressValue) * m_ReqTime); }
        }

        public float ProgressValue
        {
            get
            {
                if (m_Status != GLEnum.BuildingStatus.Building)
                    return 1f;

                return GL.Inst.TimeMgr.GetTimeProgressValue(m_StartTime, m_ReqTime);
            }
        }


        // ================= 인터페이스 구현 ================= //
        #region IArmUnitData

        public void Update()
        {
            // 치료중이고 완료 시간이 지난 경우 체크
            if ((m_Status == GLEnum.BuildingStatus.Building) && (RemainingSeconds <= 0) && (m_IsCheckingComplete == false))
            {
                m_IsCheckingComplete = true;
                CheckComplete();
            }
        }

        /// <summary>
        /// 치료 버튼을 선택했을때 - 서버에 완료 요청을 하기 전에 클라에서 먼저 대충이라도 변경하기 위해
        /// </summary>
        public void DoManualComplete()
        {
            // There is no status check here, so this can run at any time once the timer has
            // expired. Completion removes the healing entry from the territory.
            if (RemainingSeconds > 0)
                return;

            DoManualImmediateComplete();
        }

        /// <summary>
        /// 치료 버튼을 선택했을때 - 서버에 완료 요청을 하기 전에 클라에서 먼저 대충이라도 변경하기 위해
        /// </summary>
        public void DoManualImmediateComplete()
        {
            // Healing is finished by removing this entry by HealingID and then notifying the
            // listener if one is set.
            m_TerritoryData.RemoveHeroHealingData(m_HealingID);

            if (m_TerritoryData.HeroHealingDataUpdatedCallBack != null)
                m_TerritoryData.HeroHealingDataUpdatedCallBack();
        }


        public string GetTaskTitle()
        {
            return (DM.Inst.GetHeroUnitName(m_HeroData, m_TerritoryData.UserInfoData.NickName));
        }

        public string GetTaskDescription()
        {
            string heroName = DM.Inst.GetHeroUnitName(m_HeroData, m_TerritoryData.UserInfoData.NickName);
            string text = GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.UnderHealingInfo);

            return (string.Format(text, heroName));
        }

        public string GetTaskRemainingTime()
        {
            return StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(RemainingSeconds));
        }

        public float GetTaskProgressValue()
        {
            return ProgressValue;
        }


        #endregion // IArmUnitData


        // ==================================================== //
        // private 함수

        /// <summary>
        /// 영웅유닛 치료 완료 상태를 체크
        /// </summary>
        private void CheckComplete()
        {
            // 완성상태를 서버에 전송 후 상태 반환을 받아옴
            GL.Inst.HttpNetMgr.TerritoryHealingList(TerritoryHealingListCallBack);
        }

        /// <summary>
        /// 영웅유닛 치료 완료 상태 Xml 받아오기 콜백
        /// </summary>
        private void TerritoryHealingListCallBack(CommonCBData cbData)
        {
            // On success only the flag is cleared. The refreshed healing list from the server
            // decides whether this entry stays.
            if (cbData.ResCode == 0)
            {
                // 체크 완료 체크가 1회만 들어오는 버그 수정    // 체크 완료 초기화는 사용자 조작으로 완료시킬 경우를 대비해 상수에서 0 체크에서 시간이 > 0 들어간 경우에도 클리어 해주도록 막음
                m_IsCheckingComplete = false;
            }
            else
            {   // 실패시에도 그냥 기본적으로 업데이트 해줌 - 치료가 돌아가는 체크 타이밍에는 강제 업데이트 하지말자
                // On failure the entry is removed locally once its time is up, so an unreachable
                // server does not leave a finished healing stuck in place.
                DoManualComplete();
                m_IsCheckingComplete = false;
            }

        }

    }


    public class TradeData : IQuickButtonTaskData
    {
        private TerritoryData m_TerritoryData;        // 소유자

        private long m_TradeID;                       // 교역 ID
        private long m_STerritoryID;                  // 송신자 TerritoryKey
        private long m_RTerritoryID;                  // 수신자 TerritoryKey

        private GLEnum.BuildingStatus m_Status;       // 상태
        private DateTime m_StartTime;                 // 시작일시(UTC)
        private long m_ReqTime;                       // 소요시간(초)
        private bool m_IsCheckingComplete;            // 체크중이면
        // ==================================================== //
        // 생성자

        public TradeData()
        {
            m_IsCheckingComplete = false;
        }

        // ==================================================== //
        // 프로퍼티

        public TerritoryData Territory
        {
            get { return m_TerritoryData; }
            set { m_TerritoryData = value; }
        }

        public long TradeID
        {
            get { return m_TradeID; }
            set { m_TradeID = value; }
        }

        public long STerritoryID
        {
            get { return m_STerritoryID; }
            set { m_STerritoryID = value; }
        }

        public long RTerritoryID
        {
            get { return m_RTerritoryID; }
            set { m_RTerritoryID = value; }
        }

        /// <summary>
        /// Trade 상태
        /// </summary>
        public GLEnum.BuildingStatus TradeStatus
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// Trade 시작시간(UTC)
        /// </summary>
        public DateTime TradeStartTime
        {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }

        /// <summary>
        /// Trade 요청시간
        /// </summary>
        public long TradeReqTime
        {
            get { return m_ReqTime; }
            set { m_ReqTime = value; }
        }

        public long RemainingSeconds
        {
            get { return (long)Math.Ceiling((1f - ProgressValue) * m_ReqTime); }
        }

        public float ProgressValue
        {
            // Trade progress is always computed from the timer, with no status check, so the
            // progress bar keeps moving whatever the trade status is.
            get { return GL.Inst.TimeMgr.GetTimeProgressValue(m_StartTime, m_ReqTime); }
        }


        // ================= 인터페이스 구현 ================= //
        #region IArmUnitData

        public void Update()
        {
            // 교역중이고 완료 시간이 지난 경우 체크
            if ((m_TerritoryData.TerritoryID == m_STerritoryID) &&
                (m_Status == GLEnum.BuildingStatus.Completed) &&
                (RemainingSeconds <= 0) &&
                (m_IsCheckingComplete == false))
            {
                // Only the sending territory checks completion, and only for trades whose status
                // is Completed and whose timer has expired.
                m_IsCheckingComplete = true;
                CheckComplete();
            }
        }

        /// <summary>
        /// 완료 버튼을 선택했을때 - 서버에 완료 요청을 하기 전에 클라에서 먼저 대충이라도 변경하기 위해
        /// </summary>
        public void DoManualComplete()
        {
            if (RemainingSeconds > 0)
                return;

            DoManualImmediateComplete();
        }

        /// <summary>
        /// 완료 버튼을 선택했을때 - 서버에 완료 요청을 하기 전에 클라에서 먼저 대충이라도 변경하기 위해
        /// </summary>
        public void DoManualImmediateComplete()
        {
            // Trade completion removes the trade by TradeID and notifies the listener if one is
            // set.
            m_TerritoryData.RemoveNeighborTradeData(m_TradeID);

            if (m_TerritoryData.NeighborTradeDataUpdatedCallBack != null)
                m_TerritoryData.NeighborTradeDataUpdatedCallBack();
        }


        public string GetTaskTitle()
        {
            // Trades have no title; the description text stands in for one.
            return (string.Empty);
        }

        public string GetTaskDescription()
        {
            return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.UnderTrading);
        }

        public string GetTaskRemainingTime()
        {
            return StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(RemainingSeconds));
        }

        public float GetTaskProgressValue()
        {
            return ProgressValue;
        }

        #endregion // IArmUnitData


        // ==================================================== //
        // private 함수

        /// <summary>
        /// 교역 완료 상태를 체크
        /// </summary>
        private void CheckComplete()
        {
            // 완성상태를 서버에 전송 후 상태 반환을 받아옴
            GL.Inst.HttpNetMgr.TerritoryTradeList(TerritoryTradeListCallBack);
        }

        /// <summary>
        /// 교역 완료 상태 Xml 받아오기 콜백
        /// </summary>
        private void TerritoryTradeListCallBack(CommonCBData cbData)
        {
            if (cbData.ResCode == 0)
            {
                // 체크 완료 체크가 1회만 들어오는 버그 수정    // 체크 완료 초기화는 사용자 조작으로 완료시킬 경우를 대비해 상수에서 0 체크에서 시간이 > 0 들어간 경우에도 클리어 해주도록 막음
                m_IsCheckingComplete = false;
            }
            else
            {   // 실패시에도 그냥 기본적으로 업데이트 해줌 - 빌딩이 돌아가는 체크 타이밍에는 강제 업데이트 하지말자
                // On failure the trade is dropped locally once its time is up.
                DoManualComplete();
                m_IsCheckingComplete = false;
            }
        }


    }


    public class ItemUsingData : IQuickButtonTaskData
    {
        private TerritoryData m_TerritoryData;        // 소유자

        private long m_ItemUsingID;                   // 아이템사용 ID
        private ShopItemData m_ShopItemData;          // 관련 뱅크 정보
        private double m_ItemCount;                   // 아이템 숫자
        private DateTime m_StartTime;                 // 사용 시작시간(UTC)
        private long m_DurationTime;                  // 지속시간

        private bool m_IsCheckingComplete;


        // ==================================================== //
        // 생성자

        public ItemUsingData()
        {
            m_IsCheckingComplete = false;
        }

        // ==================================================== //
        // 프로퍼티

        public TerritoryData Territory
        {
            get { return m_TerritoryData; }
            set { m_TerritoryData = value; }
        }

        public long ItemUsingID
        {
            get { return m_ItemUsingID; }
            set { m_ItemUsingID = value; }
        }

        public ShopItemData ShopItemData
        {
            get { return m_ShopItemData; }
            set { m_ShopItemData = value; }
        }

        public double ItemCount
        {
            get { return m_ItemCount; }
            set { m_ItemCount = value; }
        }

        /// <summary>
        /// Using 시작시간(UTC)
        /// </summary>
        public DateTime UsingStartTime
        {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }

        public long DurationTime
        {
            get { return m_DurationTime; }
            set { m_DurationTime = value; }
        }

        public long RemainingSeconds
        {
            // Items with a DurationTime of zero never reach the check in Update, since it needs a
            // DurationTime above zero.
            get { return (long)Math.Ceiling((1f - ProgressValue) * m_DurationTime); }
        }

        public float ProgressValue
        {
            get { return GL.Inst.TimeMgr.GetTimeProgressValue(m_StartTime, m_DurationTime); }
        }

        public long ItemPayCount
        {
            get
            {
                // With no shop item attached, the price is zero rather than an exception.
                if (ShopItemData == null)
                    return 0;

                long temp = (long)ShopItemData.PayCount;

                // Price scaling only applies to Period items whose DurationTime is zero. Every
                // other item is charged its plain PayCount, truncated to a long.
                if (ShopItemData.Category == GLEnum.ShopItemCategory.Period && DurationTime == 0)
                {
                    switch (ShopItemData.PayCalcType)
                    {
                        case GLEnum.ShopPayCalcType.SquareRoot:
                            // Period items with no duration scale the base price geometrically by
                            // item count: PayCount 100, ItemVariable1 0.1, ItemCount 2 gives
                            // round(100 * 1.1^2) = 121.
                            temp = (long)Math.Round(temp * (Math.Pow(1 + ShopItemData.ItemVariable1, ItemCount)), 0);
                            break;

                        case GLEnum.ShopPayCalcType.Fibo:
                            // Fibonacci pricing: step 0 is the base price, step 1 adds
                            // ItemVariable1, and each later step is the sum of the two before it.
                            // With base 100 and variable 50 the steps run 100, 150, 250, 400.
                            long prevValue = 0;
                            long prevValue2 = 0;
                            long tempValue = 0;
                            long variable = (long)ShopItemData.ItemVariable1;
                            // The loop runs ItemCount + 1 times, so ItemCount 0 leaves the base
                            // price and ItemCount 3 gives the fourth value. ItemVariable1 is
                            // truncated to a long before use here, while the geometric branches
                            // use it as a double.
                            for (int i = 0; i <= ItemCount; i++)
                            {
                                if (i == 0)
                                    tempValue = temp;
                                else if (i == 1)
                                {
                                    prevValue = tempValue;
                                    tempValue = temp + variable;
                                }
                                else
                                {
                                    prevValue2 = prevValue;
                                    prevValue = tempValue;
                                    tempValue = prevValue + prevValue2;
                                }
                            }
                            temp = tempValue;
                            break;

                        // Any pay type other than Fibo uses the same geometric formula as
                        // SquareRoot.
                        default:
                            temp = (long)Math.Round(temp * (Math.Pow(1 + ShopItemData.ItemVariable1, ItemCount)), 0);
                            break;
                    }
                }
                return temp;
            }
        }

        // ================= 인터페이스 구현 ================= //
        #region IArmUnitData

        public void Update()
        {
            // 사용중이고 완료 시간이 지난 경우 체크
            if ((m_DurationTime > 0) && (RemainingSeconds <= 0) && (m_IsCheckingComplete == false))
            {
                // Only timed items with an expired duration start the server check, and only one
                // check runs at a time.
                m_IsCheckingComplete = true;
                CheckComplete();
            }
        }


        /// <summary>
        /// 완료 버튼을 선택했을때 - 서버에 완료 요청을 하기 전에 클라에서 먼저 대충이라도 변경하기 위해
        /// </summary>
        public void DoManualComplete()
        {
            if (RemainingSeconds > 0)
                return;

            DoManualImmediateComplete();
        }

        /// <summary>
        /// 완료 버튼을 선택했을때 - 서버에 완료 요청을 하기 전에 클라에서 먼저 대충이라도 변경하기 위해
        /// </summary>
        public void DoManualImmediateComplete()
        {
            // Expiry removes the entry by ItemUsingID and notifies the listener if one is set.
            m_TerritoryData.RemoveItemUsingData(m_ItemUsingID);

            if (m_TerritoryData.ItemUsingDataUpdatedCallBack != null)
                m_TerritoryData.ItemUsingDataUpdatedCallBack();
        }


        public string GetTaskTitle()
        {
            return (m_ShopItemData.Name);
        }

        public string GetTaskDescription()
        {
            return GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.UnderItemUsing);
        }

        public string GetTaskRemainingTime()
        {
            return StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(RemainingSeconds));
        }

        public float GetTaskProgressValue()
        {
            return ProgressValue;
        }

        #endregion // IArmUnitData


        // ==================================================== //
        // private 함수

        /// <summary>
        /// 아이템사용 완료 상태를 체크
        /// </summary>
        private void CheckComplete()
        {
            // 완성상태를 서버에 전송 후 상태 반환을 받아옴
            GL.Inst.HttpNetMgr.TerritoryItemUsingList(TerritoryItemUsingListCallBack);
        }

        /// <summary>
        /// 아이템사용 완료 상태 Xml 받아오기 콜백
        /// </summary>
        private void TerritoryItemUsingListCallBack(CommonCBData cbData)
        {
            if (cbData.ResCode == 0)
            {
                // 체크 완료 체크가 1회만 들어오는 버그 수정    // 체크 완료 초기화는 사용자 조작으로 완료시킬 경우를 대비해 상수에서 0 체크에서 시간이 > 0 들어간 경우에도 클리어 해주도록 막음
                m_IsCheckingComplete = false;
            }
            else
            {   // 실패시에도 그냥 기본적으로 업데이트 해줌 - 빌딩이 돌아가는 체크 타이밍에는 강제 업데이트 하지말자
                // On failure the expired item is removed locally so it does not stay in the list.
                DoManualComplete();
                m_IsCheckingComplete = false;
            }
        }


    }

    /// <summary>
    /// 프로모션 데이터
    /// </summary>
    public class PromotionData
    {
        private TerritoryData m_TerritoryData;        // 소유자

        /// <summary>
        /// 프로모션 정보
        /// </summary>
        private ManageInfoData m_ManageInfoData;      // 기본정보

        /// <summary>
        /// 진행중인 슈라인 메시지
        /// </summary>
        private string m_KingdomMessage;              // 왕국 슈라인 출력 문구

        /// <summary>
        /// 프로모션 시간
        /// </summary>
        private DateTime m_PromotionStartTime;        // 슈라인 시작 시간 - UTC 타임

        /// <summary>
        /// 프로모션 시간
        /// </summary>
        private long m_DurationTime;                  // 프로모션 진행 시간 - 초단위

        /// <summary>
        /// 빈 영지 카운트
        /// </summary>
        private int m_EmptyTerrCount;                 // 미점령 영지 수

        /// <summary>
        /// 차지한 영지 카운트
        /// </summary>
        private int m_OccupyTerrCount;                // 점령 영지 수

        /// <summary>
        /// 구삭전 승리시 카운트
        /// </summary>
        private int m_OccupyGarrisonCount;            // 구삭 점령 수

        /// <summary>
        /// PvP 승리시 카운트
        /// </summary>
        private int m_OccupyUserCount;                // PvP 점령 수

        // ==================================================== //
        // 생성자

        public PromotionData()
        {

        }

        // ==================================================== //
        // 프로퍼티

        public TerritoryData Territory
        {
            get { return m_TerritoryData; }
            set { m_TerritoryData = value; }
        }

        public ManageInfoData ManageInfoData
        {
            get { return m_ManageInfoData; }
            set { m_ManageInfoData = value; }
        }

        public string KingdomMessage
        {
            get { return m_KingdomMessage; }
            set { m_KingdomMessage = value; }
        }

        public DateTime PromotionStartTime
        {
            get { return m_PromotionStartTime; }
            set { m_PromotionStartTime = value; }
        }

        public long DurationTime
        {
            get { return m_DurationTime; }
            set { m_DurationTime = value; }
        }

        public int EmptyTerrCount
        {
            get { return m_EmptyTerrCount; }
            set { m_EmptyTerrCount = value; }
        }

        public int OccupyTerrCount
        {
            get { return m_OccupyTerrCount; }
            set { m_OccupyTerrCount = value; }
        }

        public int OccupyGarrisonCount
        {
            get { return m_OccupyGarrisonCount; }
            set { m_OccupyGarrisonCount = value; }
        }

        public int OccupyUserCount
        {
            get { return m_OccupyUserCount; }
            set { m_OccupyUserCount = value; }
        }

        /// <summary>
        /// 프로모 하고 있는지
        /// </summary>
        public bool IsPromotion
        {
            // DateTime.MinValue marks that no promotion is running; ResetPromoData sets this
            // value.
            get { return (m_PromotionStartTime != DateTime.MinValue); }
        }

        public long RemainingSeconds
        {
            get { return (long)Math.Ceiling((1f - ProgressValue) * m_DurationTime); }
        }

        public float ProgressValue
        {
            get { return GL.Inst.TimeMgr.GetTimeProgressValue(m_PromotionStartTime, m_DurationTime); }
        }

        public string GetTaskRemainingTime()
        {
            return StringUtil.GetBuildTimeString(GL.Inst.TimeMgr.GetTimeSpan(RemainingSeconds));
        }




        #region // 아래와 같은 기능들은 전부 서버로 이동

        // ==================================================== //
        // 외부 호출 함수

        /// <summary>
        /// 프로모션 시작
        /// </summary>
        public void StartPromotion(string message)
        {
            // 서버에서 한개의 업데이트로 모두 보내주기 때문에 이미 업데이트 되어 있음
            m_KingdomMessage = message;
            // The promotion start is set from server time, not the device clock, to match how the
            // timer elsewhere measures progress.
            m_PromotionStartTime = GL.Inst.TimeMgr.ServerTime;
            m_DurationTime = m_ManageInfoData.ShrineMessageDurationTime;
        }

        /// <summary>
        /// 메시지 편집
        /// </summary>
        public void EditPromotionMessage(string message)
        {
            // 서버에서 한개의 업데이트로 모두 보내주기 때문에 이미 업데이트 되어 있음
            m_KingdomMessage = message;
        }

        /// <summary>
        /// 연장
        /// </summary>
        public void AddPromotionExtension()
        {
            // Each extension adds one more standard duration on top of the current one, keeping
            // the same start time. Example: two extensions of 3600 on a 3600-second promotion give
            // 10800.
            m_DurationTime += m_ManageInfoData.ShrineMessageDurationTime;
        }

        /// <summary>
        /// 프로모션 초기화
        /// </summary>
        public void ResetPromoData()
        {
            m_KingdomMessage = string.Empty;
            m_PromotionStartTime = DateTime.MinValue;
            m_DurationTime = 0;
        }



        #endregion // 아래와 같은 기능들은 전부 서버로 이동



    }

    public class HeroNewSkillData
    {
        private int m_HeroID;                           // 영웅유닛ID
        private HeroUnitData m_heroUnitData;            // 해당 영웅

        /// <summary>
        ///  오픈하지 않은 새로운 스킬 ( 초기화되면 안된다. )
        ///  서버에서 전달받는 registDate값이 여러개일리가 없으므로 통신ID로 대체
        ///  </summary>
        private HashSet<long> m_SkillNotifyIDSet;
        /// <summary>
        /// 새로생긴 스킬
        /// </summary>
        private HashSet<int> m_SkillIDSet;
        /// <summary>
        /// 새로생긴 속성
        /// </summary>
        private HashSet<int> m_PropertyIDSet;
        private List<HeroUnitData.BasicSkillData> m_SkillList;
        private List<HeroUnitData.BasicSkillData> m_PropertyList;

        public HeroNewSkillData()
        {
            m_SkillNotifyIDSet = new HashSet<long>();
            m_SkillList = new List<HeroUnitData.BasicSkillData>();
            m_PropertyList = new List<HeroUnitData.BasicSkillData>();
            m_SkillIDSet = new HashSet<int>();
            m_PropertyIDSet = new HashSet<int>();
        }

        public int NewSkillCount
        {
            get { return m_SkillList.Count; }
        }

        public int NewPropertyCount
        {
            get { return m_PropertyList.Count; }
        }
        public HeroUnitData HeroUnitData
        {
            get { return m_heroUnitData; }
            set { m_heroUnitData = value; }
        }

        /// <summary>
        /// 오픈하지 않은 새로운 스킬 ( 초기화되면 안된다. )
        /// </summary>
        public HashSet<long> SkillNotifyIDSet
        {
            get { return m_SkillNotifyIDSet; }
            set { m_SkillNotifyIDSet = value; }
        }

        public List<HeroUnitData.BasicSkillData> SkillList
        {
            get { return m_SkillList; }
            set { m_SkillList = value; }
        }

        public List<HeroUnitData.BasicSkillData> PropertyList
        {
            get { return m_PropertyList; }
            set { m_PropertyList = value; }
        }

        /// <summary>
        /// 스킬 데이터 추가
        /// </summary>
        /// <param name="skillData"></param>
        /// <returns> 스킬 ID가 중복되는지 판단후 알려줌 </returns>
        public bool AddSkillData(HeroUnitData.BasicSkillData skillData)
        {
            // A skill ID is only added once, and the set and the list are updated together. If a
            // caller replaces SkillList through the setter, the ID set is not rebuilt.
            if (m_SkillIDSet.Contains(skillData.SkillID))
            {
                return false;
            }
            else
            {
                m_SkillIDSet.Add(skillData.SkillID);
                m_SkillList.Add(skillData);
            }
            return true;
        }

        /// <summary>
        /// 속성 데이터 추가
        /// </summary>
        /// <param name="skillData"></param>
        /// <returns> 속성 ID가 중복되는지 판단후 알려줌 </returns>
        public bool AddPropertyData(HeroUnitData.BasicSkillData skillData)
        {
            // Property IDs are deduplicated the same way, in a set kept separately from the skill
            // set.
            if (m_PropertyIDSet.Contains(skillData.SkillID))
            {
                return false;
            }
            else
            {
                m_PropertyIDSet.Add(skillData.SkillID);
                m_PropertyList.Add(skillData);
            }
            return true;
        }

    }


    /// <summary>
    /// 영웅 신규 스킬 알림 관리
    /// </summary>
    public partial class HeroSklllNotifyMgr
    {
        private TerritoryData m_TerritoryData; // 해당 영지
        /// <summary>
        /// 서버가 만들어준 NotifyID Array
        /// 처리후 (noticeID 에대한 처리완료후) ClearNews 요청시 인자로 보낸다.
        /// 그런뒤 초기화 한다.
        /// </summary>
        private List<long> m_skillNotifyIDForClearList;
        private List<long> m_skillNotifyIDProcessList;

        /// <summary>
        /// 해당 영지 영웅 ID로만 검색 key
        /// </summary>
        private Dictionary<long, HeroNewSkillData> m_heroNewSkillDataDict;

        /// <summary>
        /// UI 표시용 
        /// </summary>
        private List<HeroNewSkillData> m_heroNewSkillDataList;

        /// <summary>
        /// UI 검증용
        /// </summary>
        private bool m_EnableRemove;
        private int m_LastTry; //noticeID처리 실패시 반복 방지

        public HeroSklllNotifyMgr()
        {
            m_LastTry = 0;
            m_skillNotifyIDForClearList = new List<long>();
            m_skillNotifyIDProcessList = new List<long>();
            m_heroNewSkillDataDict = new Dictionary<long, HeroNewSkillData>();
            m_heroNewSkillDataList = new List<HeroNewSkillData>();
            m_EnableRemove = true;
        }

        public TerritoryData Territory
        {
            get { return m_TerritoryData; }
            set { m_TerritoryData = value; }
        }

        public void CheckHeroNewSkill(HeroUnitData heroUnitData, int beforeLevel)
        {
            // Skills and properties unlocked between beforeLevel and the hero's current level are
            // gathered into a new record each time, with no deduplication across calls.
            HeroNewSkillData temp = new HeroNewSkillData();
            temp.HeroUnitData = heroUnitData;
            temp.SkillList = heroUnitData.GetBasicSkillDataByLevelList(beforeLevel, heroUnitData.Level);
            temp.PropertyList = heroUnitData.GetBasicPropertyDataByLevelList(beforeLevel, heroUnitData.Level);

            //press 처리가 아닌 무조건 팝업이 뜨게 수정
            if (temp.NewSkillCount > 0 || temp.NewPropertyCount > 0)
            {
                // The popup only opens when the level-up unlocked at least one skill or property.
                // It is shown with an OK button only.
                HeroNewSkillInfoPopup popup = GL.Inst.PopupMgr.ShowPopup<HeroNewSkillInfoPopup>();
                popup.CurrTerritoryData = m_TerritoryData;
                popup.m_HeroNewSkillData = temp;
                popup.m_ShowOnlyOK = true;
            }

        }
    }

}
