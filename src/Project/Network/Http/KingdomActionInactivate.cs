using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
	/// <summary>
	/// Tells the server to withdraw an inactive action; the local removal happens elsewhere.
	/// </summary>
	[AddComponentMenu("Project/Network/Http/Protocol/KingdomActionInactivate")]
	public class KingdomActionInactivate : ProtocolBase
	{
		/// <summary>
		/// 무활동 토벌대 철수 명령 ActionID
		/// </summary>
		public long												m_ActionID						= 0;

	#region constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public KingdomActionInactivate()
		{
		}
	#endregion

		#region protected methods
		/// <summary>
		/// 전송 데이타를 creating합니다
		/// </summary>
		/// <returns>The sending packet.</returns>
		protected override Dictionary<string, System.Object> MakeSendingPacket()
		{
			m_HeaderID											= (int)EKProtocolID.KingdomActionInactivate;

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
			// Only the result codes go to the callback; the reply is not applied to local state.
			KingdomActionInactivateCBData tmpCBData				= new KingdomActionInactivateCBData();

			tmpCBData.ResCode									= JsonUtil.GetIntValue(dataDict, RESCODE_KEYSTRING);
			tmpCBData.InactivateResCode							= JsonUtil.GetIntValue(dataDict, "InactivateResCode");

			// 현재는 client에서 로직을 통해 지우기 때문에
			// 응답 받은 것을 다시 적용할 이유가 없다

			m_CallBack(tmpCBData);
		}
#endregion
	}
}
