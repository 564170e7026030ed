using System;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http
{
	/// <summary>
	/// Loads the hero unit code table, reusing a saved copy when the base class finds one.
	/// </summary>
	[AddComponentMenu("Project/Network/Http/Protocol/HeroUnitCodeData")]
	public class HeroUnitCodeData : CTProtocolBase
	{
#region constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public HeroUnitCodeData()
		{
			// The header ID is set once in the constructor, because this class's MakeSendingPacket
			// never assigns it.
			m_HeaderID							= (int)EKProtocolID.HeroUnitCodeData;
		}
#endregion

#region protected methods, overriding
		// 이미 코드 데이터를 받은 경우 검사하기 위해 중복 구현함
		protected override bool IsLoadCodeData { get { return DM.CodeDataExtractor.IsHeroUnitDataLoad; } }

		/// <summary>
		/// 전송 데이타를 creating합니다
		/// </summary>
		/// <returns>The sending packet.</returns>
		protected override Dictionary<string, System.Object> MakeSendingPacket()
		{
			Dictionary<string, System.Object> dataDic = new Dictionary<string, System.Object>();
			
			dataDic.Add(PROTOCOLID_KEYSTRING,		m_HeaderID);

			return dataDic;
		}

		/// <summary>
		/// 저장된 코드 데이터를 읽어옴
		/// </summary>
		/// <returns></returns>
		protected override byte[] ReadCodeData()
		{
			return DM.Inst.ReadHeroCodeData();
		}

		/// <summary>
		/// 코드 데이터를 저장함
		/// </summary>
		/// <param name="codeData"></param>
		protected override void SaveCodeData(byte[] codeData)
		{
			DM.Inst.SaveHeroCodeData(codeData);
		}

		/// <summary>
		/// 코드 데이터를 추출함
		/// </summary>
		/// <param name="jsonStr"></param>
		protected override void ExtractCodeData(string jsonStr)
		{
			DM.CodeDataExtractor.ExtractHeroUnitData(jsonStr);
		}
#endregion
	}
}
