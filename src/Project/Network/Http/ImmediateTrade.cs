using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
	/// <summary>
	/// Finishes trade production at once for one trade ID.
	/// </summary>
	[AddComponentMenu("Project/Network/Http/Protocol/ImmediateTrade")]
	public class ImmediateTrade : ProtocolBase
	{
		/// <summary>
		/// 교역 생산을 완료할 교역 ID
		/// </summary>
		public long								m_TradeID					= 0;

#region public methods
		/// <summary>
		/// 전송 데이타를 creating합니다
		/// </summary>
		/// <returns>The sending packet.</returns>
		protected override Dictionary<string, System.Object> MakeSendingPacket()
		{
			m_HeaderID								= (int)EKProtocolID.ImmediateTrade;

			Dictionary<string, System.Object> dataDic = new Dictionary<string, System.Object>();
			
			dataDic.Add(PROTOCOLID_KEYSTRING,		m_HeaderID);
			dataDic.Add("TradeID", m_TradeID);

			return dataDic;
		}

		/// <summary>
		/// 받은 Response 데이타 (브로드캐스팅)를 처리함
		/// </summary>
		/// <param name="dataDict">Data dict.</param>
		protected override void ProcessResponse(Dictionary<string, System.Object> dataDict)
		{
			ImmediateTradeCBData tmpCBData			= new ImmediateTradeCBData();

			tmpCBData.ResCode						= JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			tmpCBData.TradeResCode					= JsonUtil.GetIntValue(dataDict, "TradeResCode");

			// No result check: diamonds and the full neighbour trade list are reloaded from every
			// reply.
			DM.Inst.UserInfoData.ExtractDiaCount(dataDict);
			DM.TerritoryDataExtractor.ExtractNeighborTradeDataList(dataDict);

			m_CallBack(tmpCBData);
		}
#endregion
	}
}
