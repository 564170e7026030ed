/// <summary>
/// Describes one reward as a type and a count, plus target and replace-target values, and sorts
/// rewards by a fixed rank for each reward type. The properties and the rank function are virtual,
/// so a derived class can change both what is stored and where a type sorts.
/// </summary>
public class CommonRewardBase : System.IComparable<CommonRewardBase>
{
	protected GLEnum.QuestRewardType m_RewardType;
	protected long m_RewardCount;
	protected int m_RewardTarget;
	protected int m_ReplaceTarget;

	public CommonRewardBase()
	{

	}

	/// <summary>
	/// RewardTarget and ReplaceTarget stay 0 with this constructor.
	/// </summary>
	public CommonRewardBase(GLEnum.QuestRewardType type, long count)
	{
		m_RewardType = type;
		m_RewardCount = count;
	}


	public virtual GLEnum.QuestRewardType RewardType
	{
		get { return m_RewardType; }
		set { m_RewardType = value; }
	}
	
	public virtual long RewardCount
	{
		get { return m_RewardCount; }
		set { m_RewardCount = value; }
	}

	public virtual int RewardTarget
	{
		get { return m_RewardTarget; }
		set { m_RewardTarget = value; }
	}

	public virtual int ReplaceTarget
	{
		get { return m_ReplaceTarget; }
		set { m_ReplaceTarget = value; }
	}

	/// <summary>
	/// Compares only the type ranks, so two rewards of the same type compare equal whatever their
	/// counts. The rank for other comes from other's own RewardTypeOrder and its RewardType
	/// property, while this side reads the field directly. Example: Gold (20) against Wood (40)
	/// gives a negative result, so Gold sorts first.
	/// </summary>
	public int CompareTo(CommonRewardBase other)
	{
		return RewardTypeOrder(m_RewardType).CompareTo(other.RewardTypeOrder(other.RewardType));
	}

	/// <summary>
	/// Lower numbers sort first. ArmUnit gets 150, so it sorts after HeroDrillCard (140) even
	/// though it is listed earlier. Any type not listed gets 999 and sorts last.
	/// </summary>
	protected virtual int RewardTypeOrder(GLEnum.QuestRewardType type)
	{
		int order = 0;
        switch(type)
        {
            case GLEnum.QuestRewardType.Diamond:
                order = 10;
                break;
            case GLEnum.QuestRewardType.Gold:
                order = 20;
                break;
            case GLEnum.QuestRewardType.Food:
                order = 30;
                break;
            case GLEnum.QuestRewardType.Wood:
                order = 40;
                break;
            case GLEnum.QuestRewardType.Iron:
                order = 50;
                break;
            case GLEnum.QuestRewardType.Reputation:
                order = 60;
                break;
            case GLEnum.QuestRewardType.PreferPoint:
                order = 70;
                break;
			case GLEnum.QuestRewardType.ArmUnit:
				order = 150;
				break;
            case GLEnum.QuestRewardType.TradeGoods:
                order = 90;
                break;
            case GLEnum.QuestRewardType.TakeHeroCard:
                order = 100;
                break;
            case GLEnum.QuestRewardType.ExchangeHeroCard:
                order = 110;
                break;
            case GLEnum.QuestRewardType.VIPPoint:
                order = 120;
                break;
            case GLEnum.QuestRewardType.TempleFreeUpdate:
                order = 130;
                break;
            case GLEnum.QuestRewardType.HeroDrillCard:
                order = 140;
                break;
            default:
                order = 999;
                break;
        }
		return order;
	}
}
