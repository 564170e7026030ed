/*
 * Turns pending hero level-up notices into "new skill" popups and deletes used notices on the
 * server. CheckHeroNewSkill takes and clears the territory's notice list, groups skill and
 * property gains per hero, and shows the first group in a popup. The popup's Next and Close-all
 * callbacks walk or drop the rest. Notice IDs to delete go into a pending list; the m_EnableRemove
 * flag lets only one delete request run at a time, and failed IDs return to the pending list.
 * Three small data and sort classes follow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public partial class TerritoryData : IArmCorpsData {
	public partial class HeroSklllNotifyMgr {
		public void CheckHeroNewSkill() {
			List<HeroSkillNotifyData> heroSkillNotifyDataList = m_TerritoryData.GetHeroSkillNotifyDataList();
			// The stored list is cleared at once, so each notice is handled here only once.
			m_TerritoryData.ClearHeroSkillNotifyData();

			if(heroSkillNotifyDataList.Count == 0) {
				return;
			}			

			foreach(HeroSkillNotifyData skillNotifyData in heroSkillNotifyDataList) {
				HeroNewSkillData heroNewSkillData = null;
				HeroUnitData heroUnitData = null;
				bool isNew;

				// A hero with several notices reuses one HeroNewSkillData entry, so its gains are
				// shown together in one popup.
				if(m_heroNewSkillDataDict.ContainsKey(skillNotifyData.HeroID)) {
					heroNewSkillData = m_heroNewSkillDataDict[skillNotifyData.HeroID];
				    heroUnitData = heroNewSkillData.HeroUnitData;
					isNew = false;
				} else {
					heroNewSkillData = new HeroNewSkillData();
					heroNewSkillData.HeroUnitData = DM.Inst.GetHeroUnitData(skillNotifyData.HeroID);
					heroUnitData = heroNewSkillData.HeroUnitData;
					isNew = true;
				}

				// Notices for a hero with no unit data, or one the territory no longer holds, are
				// queued for deletion and skipped.
				if(heroUnitData == null || m_TerritoryData.GetHeroData(heroUnitData.ID) == null) {
					m_skillNotifyIDForClearList.Add(skillNotifyData.SkillNotifyID);
					continue;
				}

				bool isGained = false;
				HeroUnitData.BasicSkillData skillData = heroUnitData.GetBasicSkillDataByLevel(skillNotifyData.HeroLevel);

				if(skillData != null) {
					if(heroNewSkillData.AddSkillData(skillData) == true) {
						heroNewSkillData.SkillNotifyIDSet.Add(skillNotifyData.SkillNotifyID);
						isGained = true;
					} else {
						m_skillNotifyIDForClearList.Add(skillNotifyData.SkillNotifyID);
					}
				}

				HeroUnitData.BasicSkillData propertyData = heroUnitData.GetBasicPropertyDataByLevel(skillNotifyData.HeroLevel);

				if(propertyData != null) {
					// if property upgrade exist
					if(heroNewSkillData.AddPropertyData(propertyData) == true) {
						heroNewSkillData.SkillNotifyIDSet.Add(skillNotifyData.SkillNotifyID);
						isGained = true;
					} else {
						m_skillNotifyIDForClearList.Add(skillNotifyData.SkillNotifyID);
					}
				}

				// A new entry is kept only if something was gained. An entry already in the
				// dictionary stays even if this notice added nothing.
				if(isGained == true) {
					if(isNew == true) {
						m_heroNewSkillDataDict.Add(skillNotifyData.HeroID, heroNewSkillData);
					}
				} else {
					m_skillNotifyIDForClearList.Add(skillNotifyData.SkillNotifyID);
				}
				
				// The event is logged for each notice that passed the hero check, including
				// notices that gave nothing new.
				Firebase.Analytics.FirebaseAnalytics.LogEvent (
					Firebase.Analytics.FirebaseAnalytics.EventLevelUp,
					new Firebase.Analytics.Parameter[] {
				new Firebase.Analytics.Parameter(Firebase.Analytics.FirebaseAnalytics.ParameterCharacter, (long)heroUnitData.ID),
				new Firebase.Analytics.Parameter("HeroGrade", (long)heroUnitData.Grade),
				new Firebase.Analytics.Parameter(Firebase.Analytics.FirebaseAnalytics.ParameterLevel, (long)heroUnitData.Level)
			}
				);
			}

			if(m_skillNotifyIDForClearList.Count > 0) {
				CheckClearSkillNotify();
			}
			
			if(m_heroNewSkillDataDict.Count > 0) {
				// The popup sequence works on this list snapshot, and its head is the entry on
				// screen.
				m_heroNewSkillDataList = new List<HeroNewSkillData>(m_heroNewSkillDataDict.Values);

				HeroNewSkillInfoPopup heroNewSkillInfoPopup = GL.Inst.PopupMgr.EnqueuePopup<HeroNewSkillInfoPopup>();
				heroNewSkillInfoPopup.CurrTerritoryData = m_TerritoryData;
				heroNewSkillInfoPopup.ClickAllCloseCallBack = ClearAllHeroNewSkillNotify;
				heroNewSkillInfoPopup.ClickNextCheckCallBack = ProcessNextHeroNewSkill;
				heroNewSkillInfoPopup.m_HeroNewSkillData = m_heroNewSkillDataList[0];

				// With one entry left there is no next hero, so only an OK button is shown.
				if(m_heroNewSkillDataList.Count == 1) {
					heroNewSkillInfoPopup.m_ShowOnlyOK = true;
				}
			}
		}

		void ProcessNextHeroNewSkill() {
			// The shown hero's notice IDs are queued for server deletion and removed from the
			// local data before the head is dropped.
			List<long> skillNotifyIDList = new List<long>(m_heroNewSkillDataList[0].SkillNotifyIDSet);

			m_skillNotifyIDForClearList.AddRange(skillNotifyIDList);
			m_TerritoryData.RemoveHeroSkillNotifyDataList(skillNotifyIDList);

			CheckClearSkillNotify();

			m_heroNewSkillDataList.RemoveAt(0);
				
			// Later heroes use ShowPopup, while the first one was queued with EnqueuePopup.
			if(m_heroNewSkillDataList.Count > 0) {
				HeroNewSkillInfoPopup heroNewSkillInfoPopup = GL.Inst.PopupMgr.ShowPopup<HeroNewSkillInfoPopup>();
				heroNewSkillInfoPopup.CurrTerritoryData = m_TerritoryData;
				heroNewSkillInfoPopup.ClickAllCloseCallBack = ClearAllHeroNewSkillNotify;
				heroNewSkillInfoPopup.ClickNextCheckCallBack = ProcessNextHeroNewSkill;
				heroNewSkillInfoPopup.m_HeroNewSkillData = m_heroNewSkillDataList[0];

				if(m_heroNewSkillDataList.Count == 1) {
					heroNewSkillInfoPopup.m_ShowOnlyOK = true;
				}
			}
		}
		
		void ClearAllHeroNewSkillNotify(PopupBase popup) {
			// Count - 1 is the number of heroes not yet seen. With 3 entries, the skip message
			// reports 2; with 1 entry, the popup just closes and advances like Next.
			if((m_heroNewSkillDataList.Count - 1) > 0) {
				string subject = string.Format(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroNewSkillSkipMessage), m_heroNewSkillDataList.Count - 1);
				
				GL.Inst.ShowConfirmPopup(GL.Inst.LocalStringMgr.GetMessageString(GLEnum.MessageStringType.HeroNewSkillSkipTitle),
				                             subject,
				                             isOK => {
					ClearAllHeroNewSkillNotifyCallBack(isOK, popup);
				} 
				);
			} else {
				popup.ClosePopup();
				ProcessNextHeroNewSkill();
			}
		}
		/// <summary>
		/// On cancel nothing changes and the current popup stays open. On OK, the notice IDs of
		/// every entry, the shown one included, are queued and the list is emptied.
		/// </summary>
		void ClearAllHeroNewSkillNotifyCallBack(bool isOK, PopupBase popup) {
			if(isOK == true) {
				popup.ClosePopup();
				
				foreach(HeroNewSkillData heroNewSkillData in m_heroNewSkillDataList) {
					List<long> tempHeroSkillNotifyIDList = new List<long>(heroNewSkillData.SkillNotifyIDSet);
					m_skillNotifyIDForClearList.AddRange(tempHeroSkillNotifyIDList);
				}
				
				m_heroNewSkillDataList.Clear();

				CheckClearSkillNotify();
			}
		}

		/// <summary>
		/// While a request is running, IDs stay in the pending list and go out with a later call.
		/// </summary>
		void CheckClearSkillNotify() {
			if(m_EnableRemove == false) {
				return;
			}

			// IDs move from the pending list to the in-flight list, so new IDs can be queued
			// during the request.
			m_skillNotifyIDProcessList.AddRange(m_skillNotifyIDForClearList);
			m_skillNotifyIDForClearList.Clear();
			
			ProcessClearSkillNotifyIDList();
		}

		void ProcessClearSkillNotifyIDList() {
			m_EnableRemove = false;
			
			GL.Inst.HttpNetMgr.DeleteHeroSkillNotify(m_skillNotifyIDProcessList, DeleteHeroSkillNotifyCallBack);
		}
		/// <summary>
		/// On failure the in-flight IDs are copied back to the pending list, so they are not lost.
		/// </summary>
		void DeleteHeroSkillNotifyCallBack(CommonCBData cbData) {
			bool check = GL.Inst.CheckNTCommonCBData(cbData);
			if(check == true) {
				m_skillNotifyIDProcessList.Clear();
			} else {
				m_skillNotifyIDForClearList.AddRange(m_skillNotifyIDProcessList);
			}

			m_EnableRemove = true;
				
			// A retry runs only when no popup entries remain and IDs are pending. m_LastTry is
			// raised on each check and allows a retry only while its prior value is under 2. The
			// retry resends the in-flight list directly.
			if(m_heroNewSkillDataList.Count == 0) {
				if(m_LastTry++ < 2 && m_skillNotifyIDForClearList.Count > 0) {
					ProcessClearSkillNotifyIDList();
				}
			}
		}
	}

    /// <summary>
    /// Holds one gained item's IDs, enchant value and state.
    /// </summary>
    public class ItemGainedData : System.ICloneable {
        long m_ItemGainedID;
        int m_ItemID;
        int m_EnchantValue;

		bool m_ItemState;

        HeroItemData m_HeroItemData;

        #region 생성자
        public ItemGainedData() {
		    
        }

        #endregion

        #region 속성    		
        public long ItemGainedID {
            set { m_ItemGainedID = value; }
            get { return m_ItemGainedID; }
        }

        public int ItemID {
            set { m_ItemID = value; }
            get { return m_ItemID; }
        }

        public int EnchantValue {
            set { m_EnchantValue = value; }
            get { return m_EnchantValue; }
        }

		public bool ItemState {
			set { m_ItemState = value; }
			get { return m_ItemState; }
		}

        public HeroItemData HeroItemData {
            set { m_HeroItemData = value; }
            get { return m_HeroItemData; }
        }
        #endregion

        #region 메서드
        /// <summary>
        /// The HeroItemData reference is assigned, not cloned.
        /// </summary>
        public object Clone() {
            ItemGainedData _itemGainedData = new ItemGainedData();
            _itemGainedData.ItemGainedID = this.ItemGainedID;
            _itemGainedData.ItemID = this.ItemID;
            _itemGainedData.EnchantValue = this.EnchantValue;
			_itemGainedData.ItemState = this.ItemState;
			_itemGainedData.HeroItemData = this.HeroItemData;
            return _itemGainedData;
        }
        #endregion
    }

    /// <summary>
    /// Stored item in a slot. SlotID is the saved slot and CurSlotID the slot during a drag.
    /// </summary>
    public class ItemStorageData : ITerritoryHeroItemData {
        GLEnum.ItemStoreType m_CurItemStoreType;
        long m_ItemStorageID;
        long m_ItemGainedID;            // ItemGainedData의 ID
        int m_SlotID;
        int m_CurSlotID;                // 드래그 앤 드롭 시 원본 슬롯 변경에 대응하기 위함.
        int m_ItemCount;
        ItemGainedData m_ItemGainedData;

        #region 생성자
        public ItemStorageData() {
            m_CurItemStoreType = GLEnum.ItemStoreType.Storage;
        }
        #endregion

        #region 속성
        /// <summary>
        /// Fixed at Storage, unlike CurItemStoreType, which starts as Storage and can be changed.
        /// </summary>
        public GLEnum.ItemStoreType ItemStoreType {
            get { return GLEnum.ItemStoreType.Storage; }
        }

        public GLEnum.ItemStoreType CurItemStoreType {
            set { m_CurItemStoreType = value; }
            get { return m_CurItemStoreType; }
        }

        public long ID {
            set { m_ItemStorageID = value; }
            get { return m_ItemStorageID; }
        }

        public long ItemGainedID {
            set { m_ItemGainedID = value; }
            get { return m_ItemGainedID; }
        }

        public int SlotID {
            // Setting SlotID also resets CurSlotID. Setting CurSlotID alone lets the two differ
            // until SlotID is set again.
            set { m_CurSlotID = value; m_SlotID = value; }
            get { return m_SlotID; }
        }

        public int CurSlotID {
            set { m_CurSlotID = value; }
            get { return m_CurSlotID; }
        }

        public int ItemCount {
            set { m_ItemCount = value; }
            get { return m_ItemCount; }
        }

        public ItemGainedData ItemGainedData {
            set { m_ItemGainedData = value; }
            get { return m_ItemGainedData; }
        }
        #endregion
    }

    /// <summary>
    /// Sorts heroes by their corps' CorpsFlagID in ascending order. m_TerritoryData must be
    /// assigned before sorting.
    /// </summary>
    private class TerritoryCorpsSort : IComparer<TerritoryHeroData> {
        public TerritoryData m_TerritoryData;

        public TerritoryCorpsSort() {

        }

        public int Compare(TerritoryHeroData x, TerritoryHeroData y) {
            HeroCorpsData xCorpsData = m_TerritoryData.GetHeroCorpsData(x.HiredID);
            HeroCorpsData yCorpsData = m_TerritoryData.GetHeroCorpsData(y.HiredID);

            // If either hero has no corps data the pair counts as equal, so those heroes are not
            // moved by corps order.
            if(xCorpsData == null || yCorpsData == null) {
                return 0;
            }

            return xCorpsData.CorpsFlagID.CompareTo(yCorpsData.CorpsFlagID);
        }
    }
}
