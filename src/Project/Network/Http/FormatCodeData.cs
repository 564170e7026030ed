/*
 * Supplies CTProtocolBase with the format code data pieces: whether the data is already loaded,
 * how to read and save its bytes through DM.Inst, and how to parse its JSON through
 * DM.CodeDataExtractor.
 */
namespace Project.Network.Http
{
	using UnityEngine;
	using System.Collections.Generic;

	[AddComponentMenu("Project/Network/Http/Protocol/FormatCodeData")]
	public class FormatCodeData : CTProtocolBase
	{
		public FormatCodeData()
		{
			// The header ID is fixed once in the constructor, unlike the request classes that set
			// it while building the packet.
			m_HeaderID = 1112;
		}

		protected override bool IsLoadCodeData {
			get {
				return DM.CodeDataExtractor.IsFormatDataLoad;
			}
		}

		protected override Dictionary<string, object> MakeSendingPacket()
		{
			return new Dictionary<string, object>() {
				{ PROTOCOLID_KEYSTRING, m_HeaderID },
			};
		}

		protected override byte[] ReadCodeData()
		{
			return DM.Inst.ReadFormatCodeData();
		}

		protected override void SaveCodeData(byte[] codeData)
		{
			DM.Inst.SaveFormatCodeData(codeData);
		}

		protected override void ExtractCodeData(string jsonStr)
		{
			DM.CodeDataExtractor.ExtractFormatData(jsonStr);
		}
	}
}
