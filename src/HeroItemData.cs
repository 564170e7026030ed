/*
 * Holds one hero item's static definition, built from a loaded JStruct record, and turns its
 * rewards and effects into localized display text. The constructor copies the record's fields and
 * wraps each effect and reward in the nested EffectData and RewardData classes. RewardDescList
 * reads those rewards according to the item type into RewardResult entries, and RewardDesciption
 * joins their Description strings line by line. EffectData.EnchantDescription scales an effect by
 * enchant level using a rate looked up through DM, and CompareTo fixes the sort order of item
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Text;

	public class HeroItemData : IComparable<HeroItemData>
	{
		/// <summary>
		/// First argument to every GetCountString call made by the outer class; RewardResult
		/// declares its own, smaller MAX_COUNT for its descriptions.
		/// </summary>
		private const long MAX_COUNT = 999999999;
		
		private int m_ItemID;
		private GLEnum.ItemCategory m_ItemCategory;
		private GLEnum.ItemType m_ItemType;
		private GLEnum.ItemGrade m_ItemGrade;
		private GLEnum.ItemAttribute m_ItemAttribute;
		private int m_Value;
		private long m_NameFmID;
		private long m_DescriptionFmID;
		private string m_ProfileSpriteName;
		
		/// <summary>
		/// Both lists are created in each constructor, so they are never null unless RewardList is
		/// set to null.
		/// </summary>
		private List<EffectData> m_EffectList;
		private List<RewardData> m_RewardList;
		
		public HeroItemData()
		{
			m_EffectList = new List<EffectData>();
			m_RewardList = new List<RewardData>();
		}
		
		/// <summary>
		/// The record's EffectList and RewardList must be non-null, since foreach over a null
		/// collection throws; entries keep the record's order.
		/// </summary>
		public HeroItemData(JStruct.HeroUnitCodeData.HeroItemData heroItemData)
		{
			m_EffectList = new List<EffectData>();
			m_RewardList = new List<RewardData>();

			m_ItemID = heroItemData.ItemID;
			m_ItemCategory = heroItemData.ItemCategory;
			m_ItemType = heroItemData.ItemType;
			m_ItemGrade = heroItemData.Grade;
			m_ItemAttribute = heroItemData.Attribute;
			m_Value = heroItemData.Value;
			m_NameFmID = heroItemData.NameFmID;
			m_DescriptionFmID = heroItemData.DescriptionFmID;
			m_ProfileSpriteName = heroItemData.ProfileSpriteName;

			foreach( JStruct.HeroUnitCodeData.HeroItemData.Effect data in heroItemData.EffectList )
			{
				AddEffectData( new EffectData( data ));
			}
			foreach( JStruct.HeroUnitCodeData.HeroItemData.Reward data in heroItemData.RewardList )
			{
				AddRewardData( new RewardData( data ));
			}
		}
		
		public int ID
		{
			get{ return m_ItemID; }
		}
		
		public GLEnum.ItemCategory ItemCategory
		{
			get{ return m_ItemCategory; }
		}
		
		public GLEnum.ItemType ItemType
		{
			get{ return m_ItemType; }
		}
		
		public GLEnum.ItemGrade ItemGrade
		{
			get{ return m_ItemGrade; }
		}
		
		public GLEnum.ItemAttribute ItemAttribute
		{
			get{ return m_ItemAttribute; }
		}
		
		public int Value
		{
			get{ return m_Value; }
		}
		
		public long NameFmID
		{
			get{ return m_NameFmID; }
		}
		
		/// <summary>
		/// Resolved through the localization manager on every read, not cached, so CompareTo and
		/// the reward text always use the current strings.
		/// </summary>
		public string Name
		{
			get{ return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents( m_NameFmID ); }
		}
		
		public long DescriptionFmID
		{
			get{ return m_DescriptionFmID; }
		}
		
		public string Description
		{
			get{ return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents( m_DescriptionFmID ); }
		}
		
		public string ProfileSpriteName
		{
			get{ return m_ProfileSpriteName; }
		}
		
		/// <summary>
		/// Returns the internal list itself, so changes made by a caller change this item.
		/// </summary>
		public List<EffectData> EffectList
		{
			get{ return m_EffectList; }
		}
		
		public void AddEffectData( EffectData effectData )
		{
			m_EffectList.Add( effectData );
		}
		
		/// <summary>
		/// The setter replaces the list wholesale, dropping the rewards the constructor built.
		/// </summary>
		public List<RewardData> RewardList
		{
			get{ return m_RewardList; }
			set{ m_RewardList = value; }
		}
		
		public void AddRewardData( RewardData rewardData )
		{
			m_RewardList.Add( rewardData );
		}
		
		/// <summary>
		/// Joins RewardDescList's descriptions, one per line; an item with no resulting entries
		/// yields an empty string.
		/// </summary>
		public string RewardDesciption
		{
			get{
				List<RewardResult> resultData = RewardDescList();
				bool notFirst = true;
				StringBuilder builder = new StringBuilder();
				foreach( var data in resultData )
				{
					// notFirst starts true and is cleared after the first entry, so the newline
					// goes before every entry except the first, with none trailing.
					if( notFirst == false )
					{
						builder.Append( "\n" );
					}
					builder.Append( data.Description );
					notFirst = false;
				}
				return builder.ToString();
			}
	 	}
		
		/// <summary>
		/// Permanently-categorized items and items without rewards get a single storage line built
		/// from the item's own name with a count of 1; all other items get the joined reward lines.
		/// </summary>
		public string RewardItemDesciption()
		{
			if( m_ItemCategory == GLEnum.ItemCategory.Permanently ||
				RewardList.Count == 0 )
			{
				// 보상이 없다면 아이템이다. 하지만 아이템 타입도 있어서... 분류가 명확하지 않다.
				return GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.ItemRewardInStorage, Name, StringUtil.GetCountString( MAX_COUNT, 1 ), GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.ItemRewardItem ));
			}
			
			return RewardDesciption;
		}
		
		/// <summary>
		/// RewardVal1 is read differently per item type: a quest reward type for Message, a shop
		/// item ID for Period, and a VIP buff effect type for InfinityBuff. Any other item type
		/// returns an empty list.
		/// </summary>
		public List<RewardResult> RewardDescList()
		{
			List<RewardResult> resultList = new List<RewardResult>();

			// Collect Gold, Food, Wood and Iron rewards that share the first positive amount, so
			// they can be shown as one combined entry.
			string resourceName = string.Empty;
			long resourceValue = 0;

			switch( m_ItemType )
			{
			case GLEnum.ItemType.Message:
			{
				foreach( var data in RewardList )
				{
					// The cast does no range check; values with no matching case add nothing in
					// either pass.
					GLEnum.QuestRewardType rewarType = (GLEnum.QuestRewardType)data.RewardVal1;
					switch( rewarType )
					{
					case GLEnum.QuestRewardType.Gold:
					case GLEnum.QuestRewardType.Food:
					case GLEnum.QuestRewardType.Wood:
					case GLEnum.QuestRewardType.Iron:
					{
						// Zero or negative resource amounts are dropped entirely.
						if( data.RewardVal2 > 0 )
						{
							// resourceValue starts at 0 and amounts here are positive, so this
							// branch can only match once a name has been set. Example: Gold 100,
							// Food 100, Wood 50 gives "Gold, Food" at 100, while Wood 50 becomes
							// its own entry.
							if( resourceValue == data.RewardVal2 )
							{
								resourceName = string.Format( "{0}, {1}", resourceName, StringUtil.GetRewardTypeFullString( rewarType ));
							}
							else if( string.IsNullOrEmpty( resourceName ) )
							{
								resourceName = StringUtil.GetRewardTypeFullString( rewarType );
								resourceValue = data.RewardVal2;
							}
							else
							{
								// Resources whose amount differs from the first one are added at
								// once, so they appear before the combined entry added after the
								// loop.
								resultList.Add( new RewardResult( GLEnum.ItemRewardItemType.Resource, GLEnum.ItemRewardPosition.Territory, StringUtil.GetRewardTypeFullString( rewarType ), data.RewardVal2 ));
							}
						}
					}
					break;
					}
				}

				if( !string.IsNullOrEmpty( resourceName ) )
				{
					resultList.Add( new RewardResult( GLEnum.ItemRewardItemType.Resource, GLEnum.ItemRewardPosition.Territory, resourceName, resourceValue ));
				}

				// Second pass for all non-resource rewards; resource types are already handled
				// above, so here they fall into an empty case.
				foreach( var data in RewardList )
				{
					GLEnum.QuestRewardType rewarType = (GLEnum.QuestRewardType)data.RewardVal1;
					switch( rewarType )
					{
					case GLEnum.QuestRewardType.Reputation:
					{
						resultList.Add( new RewardResult( GLEnum.ItemRewardItemType.Point, GLEnum.ItemRewardPosition.UserInfo, StringUtil.GetRewardTypeFullString( rewarType ), data.RewardVal2 ));
					}
					break;

					// PreferPoint and the hero card types produce no display entry.
					case GLEnum.QuestRewardType.PreferPoint:
					break;

					case GLEnum.QuestRewardType.Gold:
					case GLEnum.QuestRewardType.Food:
					case GLEnum.QuestRewardType.Wood:
					case GLEnum.QuestRewardType.Iron:
					break;

					case GLEnum.QuestRewardType.Diamond:
					{
						resultList.Add( new RewardResult( GLEnum.ItemRewardItemType.Item, GLEnum.ItemRewardPosition.UserInfo, StringUtil.GetRewardTypeFullString( rewarType ), data.RewardVal2 ));
					}
					break;

					case GLEnum.QuestRewardType.ArmUnit:
					{
						// RewardVal3 holds the unit ID here (and the hero item ID for HeroItem);
						// an ID DM cannot resolve is skipped silently.
						ArmUnitData armUnitData = DM.Inst.GetArmUnitData( data.RewardVal3 );
						if( armUnitData != null )
						{
							resultList.Add( new RewardResult( GLEnum.ItemRewardItemType.Unit, GLEnum.ItemRewardPosition.Territory, armUnitData.Name, data.RewardVal2 ));
						}
					}
					break;

					case GLEnum.QuestRewardType.TradeGoods:
					{
						resultList.Add( new RewardResult( GLEnum.ItemRewardItemType.Item, GLEnum.ItemRewardPosition.Territory, StringUtil.GetRewardTypeFullString( rewarType ), data.RewardVal2 ));
					}
					break;

					case GLEnum.QuestRewardType.TakeHeroCard:
					case GLEnum.QuestRewardType.ExchangeHeroCard:
					{

					}
					break;

					case GLEnum.QuestRewardType.VIPPoint:
					{
						resultList.Add( new RewardResult( GLEnum.ItemRewardItemType.Point, GLEnum.ItemRewardPosition.UserInfo, StringUtil.GetRewardTypeFullString( rewarType ), data.RewardVal2 ));
					}
					break;

					case GLEnum.QuestRewardType.TempleFreeUpdate:
					{
						resultList.Add( new RewardResult( GLEnum.ItemRewardItemType.Item, GLEnum.ItemRewardPosition.UserInfo, StringUtil.GetRewardTypeFullString( rewarType ), data.RewardVal2 ));
					}
					break;

					case GLEnum.QuestRewardType.HeroDrillCard:
					{
						resultList.Add( new RewardResult( GLEnum.ItemRewardItemType.Item, GLEnum.ItemRewardPosition.Territory, StringUtil.GetRewardTypeFullString( rewarType ), data.RewardVal2 ));
					}
					break;

					case GLEnum.QuestRewardType.Water:
					{
						resultList.Add( new RewardResult( GLEnum.ItemRewardItemType.Essence, GLEnum.ItemRewardPosition.UserInfo, StringUtil.GetRewardTypeFullString( rewarType ), data.RewardVal2 ));
					}
					break;

					case GLEnum.QuestRewardType.Fire:
					{
						resultList.Add( new RewardResult( GLEnum.ItemRewardItemType.Essence, GLEnum.ItemRewardPosition.UserInfo, StringUtil.GetRewardTypeFullString( rewarType ), data.RewardVal2 ));
					}
					break;

					case GLEnum.QuestRewardType.Light:
					{
						resultList.Add( new RewardResult( GLEnum.ItemRewardItemType.Essence, GLEnum.ItemRewardPosition.UserInfo, StringUtil.GetRewardTypeFullString( rewarType ), data.RewardVal2 ));
					}
					break;

					case GLEnum.QuestRewardType.Wind:
					{
						resultList.Add( new RewardResult( GLEnum.ItemRewardItemType.Essence, GLEnum.ItemRewardPosition.UserInfo, StringUtil.GetRewardTypeFullString( rewarType ), data.RewardVal2 ));
					}
					break;

					case GLEnum.QuestRewardType.Earth:
					{
						resultList.Add( new RewardResult( GLEnum.ItemRewardItemType.Essence, GLEnum.ItemRewardPosition.UserInfo, StringUtil.GetRewardTypeFullString( rewarType ), data.RewardVal2 ));
					}
					break;

					case GLEnum.QuestRewardType.HeroItem:
					{
						HeroItemData data2 = DM.Inst.GetHeroItemData( data.RewardVal3 );
						if( data2 != null )
						{
							resultList.Add( new RewardResult( GLEnum.ItemRewardItemType.Item, GLEnum.ItemRewardPosition.Territory, data2.Name, data.RewardVal2 ));
						}
					}
					break;
					}
				}
			}
			break;
			
			// For Period items the value is shown as a duration: the final true marks the result
			// as time-based, so Description formats RewardVal2 through TimeMgr.
			case GLEnum.ItemType.Period:
			{
				foreach( var data in RewardList )
				{
					ShopItemData shopItemData = DM.Inst.GetShopItemData( data.RewardVal1 );
					if( shopItemData != null )
					{
						// Territory is the fallback for any range not listed below; both territory
						// ranges map to the same position.
						GLEnum.ItemRewardPosition rewardPosition = GLEnum.ItemRewardPosition.Territory;
						switch( shopItemData.ItemRange )
						{
						case GLEnum.ShopItemRangeType.AllTerritory:
							rewardPosition = GLEnum.ItemRewardPosition.Territory;
							break;
						case GLEnum.ShopItemRangeType.CurrTerritory:
							rewardPosition = GLEnum.ItemRewardPosition.Territory;
							break;
						case GLEnum.ShopItemRangeType.User:
							rewardPosition = GLEnum.ItemRewardPosition.UserInfo;
							break;
						}

						resultList.Add( new RewardResult( GLEnum.ItemRewardItemType.Item, rewardPosition, shopItemData.Name, data.RewardVal2, true ));
					}
				}
			}
			break;
			
			// Each reward becomes one user-level entry named by its VIP buff type, with RewardVal2
			// as the count.
			case GLEnum.ItemType.InfinityBuff:
			{
				foreach( var data in RewardList )
				{
					resultList.Add( new RewardResult( GLEnum.ItemRewardItemType.Item, GLEnum.ItemRewardPosition.UserInfo, StringUtil.GetVIPBuffNameString( (GLEnum.VIPBuffEffectType)data.RewardVal1 ), data.RewardVal2 ));
				}
			}
			break;
			}
			
			return resultList;
		}
		
		/// <summary>
		/// Only the first reward of a Message item decides the result, because every inner case
		/// returns; an empty reward list and every other item type give 0.
		/// </summary>
		public int TipIndex()
		{
			switch( m_ItemType )
			{
			case GLEnum.ItemType.Message:
			{
				foreach( var data in RewardList )
				{
					GLEnum.QuestRewardType rewarType = (GLEnum.QuestRewardType)data.RewardVal1;
					// Mapping: plain resources, reputation, preference points, diamonds and trade
					// goods give 3; arm units 2; VIP points 1; the five elements 4; everything
					// else 0.
					switch( rewarType )
					{
					case GLEnum.QuestRewardType.Reputation:
					case GLEnum.QuestRewardType.PreferPoint:
					case GLEnum.QuestRewardType.Gold:
					case GLEnum.QuestRewardType.Food:
					case GLEnum.QuestRewardType.Wood:
					case GLEnum.QuestRewardType.Iron:
					case GLEnum.QuestRewardType.Diamond:
					case GLEnum.QuestRewardType.TradeGoods:
						return 3;

					case GLEnum.QuestRewardType.ArmUnit:
						return 2;

					case GLEnum.QuestRewardType.TakeHeroCard:
					case GLEnum.QuestRewardType.ExchangeHeroCard:
						return 0;

					case GLEnum.QuestRewardType.VIPPoint:
						return 1;

					case GLEnum.QuestRewardType.TempleFreeUpdate:
					case GLEnum.QuestRewardType.HeroDrillCard:
						return 0;

					case GLEnum.QuestRewardType.Water:
					case GLEnum.QuestRewardType.Fire:
					case GLEnum.QuestRewardType.Light:
					case GLEnum.QuestRewardType.Wind:
					case GLEnum.QuestRewardType.Earth:
						return 4;

					case GLEnum.QuestRewardType.HeroItem:
						return 0;

					default:
						return 0;
					}
				}

				return 0;
			}

			case GLEnum.ItemType.Period:
				return 0;
			
			case GLEnum.ItemType.InfinityBuff:
				return 0;
			}
			
			return 0;
		}
		
		/// <summary>
		/// Maps the item attribute to the resource used for enchanting: no attribute uses Diamond,
		/// each element uses its own essence, and any other attribute gives None.
		/// </summary>
		public GLEnum.ItemEnchantResourceType ItemEnchantResourceType
		{
			get{ 
				switch( m_ItemAttribute )
				{
				case GLEnum.ItemAttribute.NoAttribute:
					return GLEnum.ItemEnchantResourceType.Diamond;
				case GLEnum.ItemAttribute.Light:
					return GLEnum.ItemEnchantResourceType.Light;
				case GLEnum.ItemAttribute.Fire:
					return GLEnum.ItemEnchantResourceType.Fire;
				case GLEnum.ItemAttribute.Water:
					return GLEnum.ItemEnchantResourceType.Water;
				case GLEnum.ItemAttribute.Earth:
					return GLEnum.ItemEnchantResourceType.Earth;
				case GLEnum.ItemAttribute.Wind:
					return GLEnum.ItemEnchantResourceType.Wind;
				}
				return GLEnum.ItemEnchantResourceType.None;
			}
		}
		
		/// <summary>
		/// Orders by category, type, grade and attribute as integer enum values, then by localized
		/// name, then by ID. other must be non-null.
		/// </summary>
		public int CompareTo(HeroItemData other)
	    {
        	// ItemCategory
        	if( m_ItemCategory != other.ItemCategory )
        	{
        		return ItemCategoryOrder.CompareTo( other.ItemCategoryOrder );
        	}
        	// Type
        	if( m_ItemType != other.ItemType )
        	{
        		return ItemTypeOrder.CompareTo( other.ItemTypeOrder );
        	}
        	// Grade
        	if( m_ItemGrade != other.ItemGrade )
        	{
        		return ItemGradeOrder.CompareTo( other.ItemGradeOrder );
        	}
        	// Attribute
        	if( m_ItemAttribute != other.ItemAttribute )
        	{
        		return ItemAttriOrder.CompareTo( other.ItemAttriOrder );
        	}
        	// Name
        	if( Name != other.Name )
        	{
        		// A culture-sensitive comparison of the resolved names; it is reached only when
        		// the names differ.
        		return Name.CompareTo( other.Name );
        	}
        	// ID
        	return m_ItemID.CompareTo( other.ID );
	    }
	    
	    /// <summary>
	    /// The four Order properties expose each enum's integer value, so sorting follows
	    /// declaration order in GLEnum rather than enum names.
	    /// </summary>
	    public int ItemCategoryOrder
	    {
	    	get{ return (int)ItemCategory; }
	    }
	    
	    public int ItemTypeOrder
	    {
	    	get{ return (int)ItemType; }
	    }
	    
	    public int ItemGradeOrder
	    {
	    	get{ return (int)ItemGrade; }
	    }
	    
	    public int ItemAttriOrder
	    {
	    	get{ return (int)ItemAttribute; }
	    }
	    
		/// <summary>
		/// One stat effect of an item, with an optional bonus that applies when a named
		/// collaborating hero is present.
		/// </summary>
		public class EffectData
		{
			private int m_EquipEffectType;
			private GLEnum.BuffEffectType m_BuffEffectType;
			private GLEnum.HeroItemEffectCategory m_HeroItemEffectCategory;
			private double m_EffectValue;
			private int m_CollaboHeroID;
			private double m_CollaboEffectValue;
			private long m_DescriptionFmID;
			private float m_Correction;
			private bool m_PercentFlag;
			/// <summary>
			/// Arm unit types the effect applies to; AddEffectArmUnitData keeps it free of
			/// duplicates.
			/// </summary>
			private List<int> m_EffectArmUnitList;

			public EffectData()
			{
				m_EffectArmUnitList = new List<int>();
			}

			public EffectData( JStruct.HeroUnitCodeData.HeroItemData.Effect effectData )
			{
				m_EffectArmUnitList = new List<int>();

				m_EquipEffectType = effectData.EquipEffectType;
				m_BuffEffectType = effectData.EffectType;
				m_HeroItemEffectCategory = effectData.EffectCategory;
				m_EffectValue = effectData.EffectValue;
				m_CollaboHeroID = effectData.CollaboHeroID;
				m_CollaboEffectValue = effectData.CollaboEffectValue;
				m_DescriptionFmID = effectData.DescriptionFmID;
				m_Correction = effectData.Correction;
				// Any PercentFlag value other than 1 is treated as false.
				m_PercentFlag = (effectData.PercentFlag == 1);
				
				foreach( int arm in effectData.EffectArmUnitList )
				{
					AddEffectArmUnitData( arm );
				}
			}
			
			public int EquipEffectType
			{
				get{ return m_EquipEffectType; }
			}
			
			public GLEnum.BuffEffectType BuffEffectType
			{
				get{ return m_BuffEffectType; }
			}
			
			public GLEnum.HeroItemEffectCategory HeroItemEffectCategory
			{
				get{ return m_HeroItemEffectCategory; }
			}
			
			public double EffectValue
			{
				get{ return m_EffectValue; }
			}
			
			public int CollaboHeroID
			{
				get{ return m_CollaboHeroID; }
			}
			
			public double CollaboEffectValue
			{
				get{ return m_CollaboEffectValue; }
			}
			
			public long DescriptionFmID
			{
				get{ return m_DescriptionFmID; }
			}
			
			public string Description
			{
				get{ return GL.Inst.LocalStringMgr.FormatCode.GetFormatContents( m_DescriptionFmID ); }
			}
			
			public float Correction
			{
				get{ return m_Correction; }
			}
			
			public bool PercentFlag
			{
				get{ return m_PercentFlag; }
			}
			
			/// <summary>
			/// Builds the effect text for a given enchant level by filling the localized
			/// description format with up to two signed values: the base value and, when a
			/// collaborating hero is set, the base plus collaboration value.
			/// </summary>
			public string EnchantDescription( int inchantLevel )
			{
				// 인챈트 계산
				float enchantIncRate = 0.0f;
				EquipEffectData effectData = null;
				// If no equip effect entry exists for this type, the increase rate stays 0 and the
				// enchant rate is 1, so the level has no effect.
				effectData = DM.Inst.GetHeroItemEquipEffectData( EquipEffectType );
				if( effectData != null )
				{
					enchantIncRate = effectData.EnchantIncRate;
				}
				
				double effectVal = 0;																	// 효과값
				int refinedDigit = 3;																	// 절사기준(3자리)
				
				string[] data = new string[2];															// MessageStringType 의 데이터 부분 맞추기
				
				int count = 0;																			// data 배열에 추가될 인덱스
				
				// The float product is rounded to three places to tidy float error. Example: level
				// 3 at rate 0.05 gives 1.15.
				double enchantRate = System.Math.Round( 1 + inchantLevel * enchantIncRate, refinedDigit );		// 인챈트 비율
				
				if( m_EffectValue != 0 )
				{
					// Example: value 10, rate 1.15, correction 1 gives 11.5.
					effectVal = System.Math.Round( m_EffectValue * enchantRate * m_Correction, refinedDigit );
					if( m_PercentFlag )
					{
						data[count] = GL.Inst.LocalStringMgr.GetMessageString( (effectVal > 0) ? GLEnum.MessageStringType.ValPlus : GLEnum.MessageStringType.ValMinus, StringUtil.GetPercentString( effectVal, 0, false, false ));
					}
					else
					{
						// Non-percent values are cast to long, which truncates: 11.5 displays as
						// 11. Values of 0 or below take the ValMinus message.
						data[count] = GL.Inst.LocalStringMgr.GetMessageString( (effectVal > 0) ? GLEnum.MessageStringType.ValPlus : GLEnum.MessageStringType.ValMinus, StringUtil.GetCountString( MAX_COUNT, (long)effectVal ));
					}
					count++;
				}

				// When EffectValue is 0 the combined value fills slot 0 instead of slot 1; an
				// unfilled slot is null and formats as empty.
				if( CollaboHeroID >= 0 )
				{
					effectVal = System.Math.Round( (m_EffectValue + m_CollaboEffectValue) * enchantRate * m_Correction, refinedDigit );
					if( m_PercentFlag )
					{
						data[count] = GL.Inst.LocalStringMgr.GetMessageString( (effectVal > 0) ? GLEnum.MessageStringType.ValPlus : GLEnum.MessageStringType.ValMinus, StringUtil.GetPercentString( effectVal, 0, false, false ));
					}
					else
					{
						data[count] = GL.Inst.LocalStringMgr.GetMessageString( (effectVal > 0) ? GLEnum.MessageStringType.ValPlus : GLEnum.MessageStringType.ValMinus, StringUtil.GetCountString( MAX_COUNT, (long)effectVal ));
					}
					count++;
				}
				
				// The string array is passed as the params argument array, so {0} and {1} in the
				// description receive the two slots.
				return string.Format( GL.Inst.LocalStringMgr.FormatCode.GetFormatContents( m_DescriptionFmID ), data );
			}
			
			public List<int> EffectArmUnitList
			{
				get{ return m_EffectArmUnitList; }
			}
			
			public bool HasEffecteeData( int unitType )
			{
				return m_EffectArmUnitList.Contains( unitType );
			}
				
			/// <summary>
			/// Duplicates are rejected with a warning, so the list acts as an ordered set.
			/// </summary>
			public void AddEffectArmUnitData( int armUnitType )
			{
				if( m_EffectArmUnitList.Contains( armUnitType ) )
				{
					GL.Inst.DebugLogWarning( "HeroItemData::EffectData::AddEffecteeData(" + armUnitType + ") key has already existed!" );
					return;
				}
				
				m_EffectArmUnitList.Add( armUnitType );
			}
			
			/// <summary>
			/// Returns the collaboration bonus only for the matching hero; -1 and any other hero ID
			/// give 0.
			/// </summary>
			public double CollaboHeroEffectValue( long heroID )
			{
				if( heroID == -1 )
					return 0;
				
				if( m_CollaboHeroID == heroID )
				{
					return m_CollaboEffectValue;
				}

				return 0;
			}
		}

		public class EquipEffectData
		{
			private int m_EquipEffectType;
			private float m_EnchantIncRate;
			private string m_ProfileSpriteName;

			public EquipEffectData( JStruct.HeroUnitCodeData.ItemEquipEffectData equipData )
			{
				m_EquipEffectType = equipData.EquipEffectType;
				m_EnchantIncRate = equipData.EnchantIncRate;
				m_ProfileSpriteName = equipData.ProfileSpriteName;
			}
			
			public int EquipEffectType
			{
				get{ return m_EquipEffectType; }
			}
			
			public float EnchantIncRate
			{
				get{ return m_EnchantIncRate; }
			}
			
			public string ProfileSpriteName
			{
				get{ return m_ProfileSpriteName; }
			}
		}
		
		/// <summary>
		/// Raw reward row; what each value means depends on the owning item's type, as
		/// RewardDescList reads them.
		/// </summary>
		public class RewardData
		{
			private int m_RewardVal1;		// 보상 항목
			private long m_RewardVal2;		// 값
			private int m_RewardVal3;
			private int m_RewardVal4;

			public RewardData( JStruct.HeroUnitCodeData.HeroItemData.Reward rewardData )
			{
				m_RewardVal1 = rewardData.RewardVal1;
				m_RewardVal2 = rewardData.RewardVal2;
				m_RewardVal3 = rewardData.RewardVal3;
				m_RewardVal4 = rewardData.RewardVal4;
			}
			
			public int RewardVal1
			{
				get{ return m_RewardVal1; }
			}
			
			public long RewardVal2
			{
				get{ return m_RewardVal2; }
			}
			
			public int RewardVal3
			{
				get{ return m_RewardVal3; }
			}
			
			public int RewardVal4
			{
				get{ return m_RewardVal4; }
			}
		}
		
		/// <summary>
		/// Pairs an enchant level with an item grade in one value.
		/// </summary>
		public struct EnchantKey
		{
			public int EnchantValue;
			public GLEnum.ItemGrade Grade;
			
			public EnchantKey( int enchant, GLEnum.ItemGrade grade )
			{
				EnchantValue = enchant;
				Grade = grade;
			}
		}
		
		/// <summary>
		/// 마법부 관련
		/// </summary>
		public class EnchantData
		{
			private int m_EnchantValue;			// 인챈트 레벨
			private int m_Grade;				// grade
			private int m_ReqEssence;			// 추출 재료 수량
			private float m_Probability;		// 인챈트 성공 확률
			private int m_PlusReqDiamond;		// 누적 재료 수량 - 다이아
			private float m_PlusProbability;	// 인챈트 확률 증가량

			public EnchantData( JStruct.HeroUnitCodeData.ItemEnchantData enchantData )
			{
				m_EnchantValue = enchantData.EnchantValue;
				m_Grade = enchantData.Grade;
				m_ReqEssence = enchantData.ReqEssence;
				m_Probability = enchantData.Probability;
				m_PlusReqDiamond = enchantData.PlusReqDiamond;
				m_PlusProbability = enchantData.PlusProbability;
			}
			
			public int EnchantValue
			{
				get{ return m_EnchantValue; }
			}
		
			public int Grade
			{
				get{ return m_Grade; }
			}
		
			public int ReqEssence
			{
				get{ return m_ReqEssence; }
			}
		
			public float Probability
			{
				get{ return m_Probability; }
			}
		
			public int PlusReqDiamond
			{
				get{ return m_PlusReqDiamond; }
			}
		
			public float PlusProbability
			{
				get{ return m_PlusProbability; }
			}
		}
		
		/// <summary>
		/// One display line of an item reward: where it is delivered, what kind it is, its title
		/// and its amount or duration.
		/// </summary>
		public class RewardResult
		{
			/// <summary>
			/// Separate from the outer MAX_COUNT and used only by this class's count text.
			/// </summary>
			private const long MAX_COUNT = 9999999;
			public GLEnum.ItemRewardItemType ItemType;
			public GLEnum.ItemRewardPosition PositionType;
			public string RewardTitle;	// 보상항목 이름(개화, 병사 이름) 정도만 따로 받는다.
			public long RewardValue;
			public bool IsTimeType;
			
			public RewardResult( GLEnum.ItemRewardItemType itemType, GLEnum.ItemRewardPosition positionType, string title, long value )
			{
				ItemType = itemType;
				PositionType = positionType;
				RewardTitle = title;
				RewardValue = value;
				IsTimeType = false;
			}
			
			public RewardResult( GLEnum.ItemRewardItemType itemType, GLEnum.ItemRewardPosition positionType, string title, long value, bool isTime )
			{
				ItemType = itemType;
				PositionType = positionType;
				RewardTitle = title;
				RewardValue = value;
				IsTimeType = isTime;
			}
			
			/// <summary>
			/// The message is picked by delivery position and filled with the title, the count or
			/// time text, and the localized kind label.
			/// </summary>
			public string Description
			{
				get{
					GLEnum.MessageStringType type = GLEnum.MessageStringType.None;
					switch( PositionType )
					{
					case GLEnum.ItemRewardPosition.Item:
						type = GLEnum.MessageStringType.ItemRewardInStorage;
						break;
					case GLEnum.ItemRewardPosition.Territory:
						type = GLEnum.MessageStringType.ItemRewardInTerritory;
						break;
					case GLEnum.ItemRewardPosition.AllTerritory:
						type = GLEnum.MessageStringType.ItemRewardInAllTerritory;
						break;
					case GLEnum.ItemRewardPosition.UserInfo:
						type = GLEnum.MessageStringType.ItemRewardToUser;
						break;
					case GLEnum.ItemRewardPosition.Message:
						type = GLEnum.MessageStringType.ItemRewardByMessage;
						break;
					// Any position not listed falls back to the user message, the same text as
					// UserInfo.
					default:
						type = GLEnum.MessageStringType.ItemRewardToUser;
						break;
					}
					
					string itemTypeName = string.Empty;
					// Item kinds not listed leave the label empty.
					switch( ItemType )
					{
					case GLEnum.ItemRewardItemType.Item:
						itemTypeName = GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.ItemRewardItem );
						break;
					case GLEnum.ItemRewardItemType.Point:
						itemTypeName = GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.ItemRewardPoint );
						break;
					case GLEnum.ItemRewardItemType.Unit:
						itemTypeName = GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.ItemRewardUnit );
						break;
					case GLEnum.ItemRewardItemType.Resource:
						itemTypeName = GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.ItemRewardRes );
						break;
					case GLEnum.ItemRewardItemType.Essence:
						itemTypeName = GL.Inst.LocalStringMgr.GetMessageString( GLEnum.MessageStringType.ItemRewardEssence );
						break;
					}

					// For time-based results RewardValue is converted to a time span through
					// TimeMgr instead of being shown as a count.
					if( IsTimeType )
					{
						return GL.Inst.LocalStringMgr.GetMessageString( type, RewardTitle, StringUtil.GetTextTime( GL.Inst.TimeMgr.GetTimeSpan( RewardValue ) ), itemTypeName );
					}
					else
					{
						return GL.Inst.LocalStringMgr.GetMessageString( type, RewardTitle, StringUtil.GetCountString( MAX_COUNT, RewardValue ), itemTypeName );
					}
				}
			}
		}
	}
