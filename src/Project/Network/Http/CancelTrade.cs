/*
 * Cancels a neighbor trade by its ID under header 1295. The neighbor trade list is re-extracted
 * from every response, and PreferPoint is read only when CancelResCode is 0.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Network.Http
{
	[AddComponentMenu("Project/Network/Http/Protocol/CancelTrade")]
	public class CancelTrade : ProtocolBase
	{
		public long m_TradeID;

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			m_HeaderID = 1295;

			Dictionary<string, object> retVal = new Dictionary<string, object>()
			{
				{PROTOCOLID_KEYSTRING, m_HeaderID},
				{"TradeID", m_TradeID}
			};

			return retVal;
		}

		protected override void ProcessResponse(Dictionary<string,object> dataDict)
		{
			CancelTradeCBData cbData = new CancelTradeCBData();

			cbData.ResCode = JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			cbData.CancelResCode = JsonUtil.GetIntValue(dataDict, "CancelResCode");

			if (cbData.CancelResCode == 0)
			{
				// On a nonzero CancelResCode, TradePreferPoint is left unassigned.
				cbData.TradePreferPoint = JsonUtil.GetIntValue(dataDict, "PreferPoint");
			}

			// Runs for both outcomes, after the result check and before the callback.
			DM.TerritoryDataExtractor.ExtractNeighborTradeDataList(dataDict);
			m_CallBack(cbData);
		}
	}

}
