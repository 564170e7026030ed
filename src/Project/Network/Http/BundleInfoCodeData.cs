/*
 * Fetches the bundle info code data. The request holds only the protocol ID. The overridden hooks
 * read and save the raw bytes through DM.Inst, and pass the received JSON to DM.CodeDataExtractor
 * along with the network manager's bundle URL and maximum bundle size.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
	/// <summary>
	/// UnityServer의 Bundle정보 Code를 가져온다
	/// </summary>
	[AddComponentMenu("Project/Network/Http/Protocol/BundleInfoCodeData")]
	public class BundleInfoCodeData : CTProtocolBase
	{
		public BundleInfoCodeData()
		{
			// Set once in the constructor rather than in MakeSendingPacket, so the ID is already
			// in place before any hook runs.
			m_HeaderID = 1108;
		}

		protected override bool IsLoadCodeData
		{
			get { return false; }
		}

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			Dictionary<string, object> retVal = new Dictionary<string, object>()
			{
				{ PROTOCOLID_KEYSTRING, m_HeaderID }
			};
			return retVal;
		}

		protected override byte[] ReadCodeData()
		{
			return DM.Inst.ReadBundleInfoCodeData();
		}

		protected override void SaveCodeData(byte[] codeData)
		{
			DM.Inst.SaveBundleInfoCodeData(codeData);
		}

		protected override void ExtractCodeData(string jsonStr)
		{
			// The URL and size limit are taken from m_NetworkMgr at extraction time, not from the
			// response.
			DM.CodeDataExtractor.ExtractBundleInfoData(m_NetworkMgr.BundleUrl, m_NetworkMgr.BundleMaxSize, jsonStr);
		}
	}
}
