using UnityEngine;
using System;
using System.Collections.Generic;

namespace Project.Network.Http
{
	//============================================================================//
	// Title : KakaoInvitationList
	// Desc. : 카카오 친구 초대 리스트
	//----------------------------------------------------------------------------//
	public class KakaoInvitationList : ProtocolBase 
	{
	#region constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public KakaoInvitationList()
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
			// Sends only the protocol ID; the reply is ignored because ProcessResponse is empty
			// and never calls m_CallBack.
			m_HeaderID								= (int)EKProtocolID.KakaoInvitationList;

			Dictionary<string, System.Object> dataDic = new Dictionary<string, System.Object>();
			
			dataDic.Add(PROTOCOLID_KEYSTRING,		m_HeaderID);
	
			return dataDic;
		}

		/// <summary>
		/// 받은 Response 데이타 (브로드캐스팅)를 처리함
		/// </summary>
		/// <param name="dataDict">Data dict.</param>
		protected override void ProcessResponse(Dictionary<string, System.Object> dataDict)
		{	
		}	
	#endregion
	}
}
