/*
 * Fetches the detail of one kingdom action and merges it into the action already held locally.
 * MakeSendingPacket sends the action ID; ProcessResponse looks up that action and deserializes the
 * response into it in place, then passes ResCode to the caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
	[AddComponentMenu("Project/Network/Http/Protocol/KingdomActionInfo")]
	public class KingdomActionInfo : ProtocolBase
	{
		/// <summary>
		/// 액션상세 조회할 액션 ID
		/// </summary>
		public long												m_ActionID						= 0;

	#region public methods
		/// <summary>
		/// 전송 데이타를 creating합니다
		/// </summary>
		/// <returns>The sending packet.</returns>
		protected override Dictionary<string, System.Object> MakeSendingPacket()
		{
			// The header ID is set when the packet is built.
			m_HeaderID											= (int)EKProtocolID.KingdomActionInfo;

			Dictionary<string, System.Object> dataDic			= new Dictionary<string, System.Object>();
			
			dataDic.Add(PROTOCOLID_KEYSTRING,					m_HeaderID);
			dataDic.Add("ActionID", m_ActionID);

			return dataDic;
		}

		/// <summary>
		/// 받은 Response 데이타 (브로드캐스팅)를 처리함
		/// </summary>
		/// <param name="dataDict">Data dict.</param>
		protected override void ProcessResponse(Dictionary<string, System.Object> dataDict)
		{
			KingdomActionInfoCBData tmpCBData					= new KingdomActionInfoCBData();

			tmpCBData.ResCode									= JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);

			// Looks up the locally stored action with the same ID that was sent.
			KingdomActionData.ActionData tmpActionData			= DM.Inst.UserInfoData.KingdomActionData.GetActionData(m_ActionID);
			// Fields are written into the existing action object, so anything holding a reference
			// to it sees the update.
			ActionDataSerializer.DoJsonDeserializeActionData(tmpActionData, dataDict, false);

			// No result-code check comes before the merge; ResCode is only passed on to the
			// caller.
			m_CallBack(tmpCBData);
		}
#endregion
	}
}
