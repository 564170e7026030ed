using System;
using System.Collections.Generic;

/// <summary>
/// The kingdom addresses visited last, newest first (ConfigData keeps it per server).
/// </summary>
[Serializable]
public class KingdomAddressData
{
	/// <summary>
	/// How many addresses are kept.
	/// </summary>
	private const int MAX_ADDRESS_COUNT = 10;

	[Serializable]
	public class Address
	{
		public int						m_WorldAddress;
		public long						m_KingdomAddress;
		/// <summary>-1 for the kingdom itself rather than one of its lands.</summary>
		public int						m_LandIndex;
		public string					m_UserNickName;

		/// <summary>The land's name value, shown as it is.</summary>
		public string					m_LandNameFmID;
		/// <summary>Or, with no name value, a message format and its arguments.</summary>
		public GLEnum.MessageStringType	m_LandNameType = GLEnum.MessageStringType.None;
		public string[]					m_LandNameFmt;

		public Address(int worldAddress, long kingdomAddress, int landIndex, string userNickName)
		{
			m_WorldAddress = worldAddress;
			m_KingdomAddress = kingdomAddress;
			m_LandIndex = landIndex;
			m_UserNickName = userNickName;
		}

		public void LandNameUIFmID(string landNameFmID)
		{
			m_LandNameFmID = landNameFmID;
			m_LandNameType = GLEnum.MessageStringType.None;
			m_LandNameFmt = null;
		}

		public void LandNameUI(GLEnum.MessageStringType landNameType, string[] landNameFmt)
		{
			m_LandNameFmID = null;
			m_LandNameType = landNameType;
			m_LandNameFmt = landNameFmt;
		}
	}

	private List<Address> m_AddressList = new List<Address>();

	public KingdomAddressData()
	{
	}

	/// <summary>
	/// Puts the address first (taking it out from further down if it was already kept) and returns it.
	/// </summary>
	public Address SaveAddress(int worldAddress, long kingdomAddress, int landIndex, string userNickName)
	{
		Address address = m_AddressList.Find(x => x.m_WorldAddress == worldAddress && x.m_KingdomAddress == kingdomAddress && x.m_LandIndex == landIndex);
		if (address != null)
		{
			m_AddressList.Remove(address);
			address.m_UserNickName = userNickName;
		}
		else
		{
			address = new Address(worldAddress, kingdomAddress, landIndex, userNickName);
		}

		m_AddressList.Insert(0, address);
		if (m_AddressList.Count > MAX_ADDRESS_COUNT)
		{
			m_AddressList.RemoveRange(MAX_ADDRESS_COUNT, m_AddressList.Count - MAX_ADDRESS_COUNT);
		}
		return address;
	}
}
