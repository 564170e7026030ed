using UnityEngine;
using System;
using System.Collections.Generic;

namespace Project.Network.Http
{
	//============================================================================//
	// Title : KakaoInviteFriends
	// Desc. : 카카오 친구 초대
	//----------------------------------------------------------------------------//
	public class KakaoInviteFriends : ProtocolBase 
	{
		/// <summary>
		/// 초대 카카오 프렌즈 ID list
		/// </summary>
		public List<string>							m_InviteFriendIDList		= null;
		
		/// <summary>
		/// 초대 거부 목록
		/// </summary>
		public List<string>							m_InviteBlockFriendIDList	= null;

		/// <summary>
		/// 초대 이미 수락하여 게임을 하고 있는 친구 목록 (카카오톡 친구 정보는 최신이 아니므로 확인하여 excption처리)
		/// </summary>
		public List<string>							m_InviteAlreadyFriendIDList	= null;

	#region constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public KakaoInviteFriends()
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
			// The three ID lists go in the packet as they are; a null list is added as a null
			// value, not an empty list.
			m_HeaderID								= (int)EKProtocolID.KakaoInviteFriends;

			Dictionary<string, System.Object> dataDic = new Dictionary<string, System.Object>();
			
			// The reply is not read, and since ProcessResponse never calls m_CallBack the caller
			// gets no completion callback.
			dataDic.Add(PROTOCOLID_KEYSTRING,		m_HeaderID);

			dataDic.Add("KakaoInviteFriendList", m_InviteFriendIDList);
			dataDic.Add("KakaoInviteBlockList", m_InviteBlockFriendIDList);
			dataDic.Add("KakaoInviteAlreadyList", m_InviteAlreadyFriendIDList);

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
