/*
 * Holds two plain records carrying an item's gained ID and count with store slot details.
 * HeroTransItemData holds target and Trans store types and slots and sorts by TransStoreType only.
 * HeroTransItemInfoData holds a single slot and sorts by SlotID.
 */
using System;

public class HeroTransItemData : IComparable<HeroTransItemData>
{
	public int TargetStoreType;
	public int TargetSlotID;
	public int TransStoreType;
	public int TransSlotID;
	public long ItemGainedID;
	public int ItemCount;

	public HeroTransItemData()
	{
	}
	
	public int CompareTo(HeroTransItemData other)
	{
		return TransStoreType.CompareTo(other.TransStoreType);
	}
}

public class HeroTransItemInfoData : IComparable<HeroTransItemInfoData>
{
	public long ItemGainedID;
	public int SlotID;
	public int ItemCount;

	public HeroTransItemInfoData(long gainedID, int slotID, int itemCnt)
	{
		ItemGainedID = gainedID;
		SlotID = slotID;
		ItemCount = itemCnt;
	}

	public int CompareTo(HeroTransItemInfoData other)
	{
		return SlotID.CompareTo(other.SlotID);
	}
}
