/*
 * Fills the resource-dispatch popup with four amount rows for gold, food, wood and iron and keeps
 * their total within the corps' convoy capacity left after the action's own food requirement. Each
 * row is capped by the smaller of its stock and that capacity; when the user changes one row,
 * CountChangedCallBack trims the other three by the excess through CalcReducingCount. The
 * resource-max button spreads the capacity over the rows, and OK copies the counts into the
 * request data before handing back to the popup. m_ActionReqData and m_ActionResPopup must be
 * assigned before Start.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

[AddComponentMenu("Project/Popup/KingdomActionResPopup/KingdomActionResPopupContentsUI")]
public class KingdomActionResPopupContentsUI : MonoBehaviour
{
    /// <summary>
    /// Number of rows; also the divisor for the even shares in OnResMaxClick.
    /// </summary>
    const int INPUT_UI_COUNT = 4;

	public KingdomActionResPopup    m_ActionResPopup  = null;      
	public KingdomActionData.ReqData  m_ActionReqData = null;

    GameObject m_AnchorMObj = null;
    GameObject m_GoldInputUIObj = null;
    GameObject m_FoodInputUIObj = null;
    GameObject m_WoodInputUIObj = null;
    GameObject m_IronInputUIObj = null;

    GameObject m_OKBtnObj = null;
    GameObject m_OKBtnLabelObj = null;
    GameObject m_CancelBtnObj = null;
    GameObject m_CancelBtnLabelObj = null;
    GameObject m_ResMaxBtnObj = null;
    GameObject m_ResMaxBtnLabelObj = null;
    
    KingdomActionResInputUI m_GoldInputUI = null;
    KingdomActionResInputUI m_FoodInputUI = null;
    KingdomActionResInputUI m_WoodInputUI = null;
    KingdomActionResInputUI m_IronInputUI = null;

    UILabel m_OKBtnLabel = null;
    UILabel m_CancelBtnLabel = null;
    UILabel m_ResMaxBtnLabel = null;

	List<KingdomActionResInputUI> m_InputUIList = null;

    // Use this for initialization.
    void Start()
    {
        m_InputUIList = new List<KingdomActionResInputUI>();
        
        FindGameObjects();
        InitScripts();
		SetUIData();
    }

	//------------------------------------------------------------------------
	// Update is called once per frame.
	//------------------------------------------------------------------------
	void Update()
	{
	}

    //------------------------------------------------------------------------
    void FindGameObjects()
    {
        m_AnchorMObj = transform.Find("Anchor_MM/Offset/Anchor_M").gameObject; 
        m_GoldInputUIObj = m_AnchorMObj.transform.Find("GoldInputUI").gameObject;
        m_FoodInputUIObj = m_AnchorMObj.transform.Find("FoodInputUI").gameObject;
        m_WoodInputUIObj = m_AnchorMObj.transform.Find("WoodInputUI").gameObject;
        m_IronInputUIObj = m_AnchorMObj.transform.Find("IronInputUI").gameObject;

        m_OKBtnObj = m_AnchorMObj.transform.Find("ButtonUI/OK").gameObject;
        m_OKBtnLabelObj = m_OKBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_CancelBtnObj = m_AnchorMObj.transform.Find("ButtonUI/Cancel").gameObject;
        m_CancelBtnLabelObj = m_CancelBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
        m_ResMaxBtnObj = m_AnchorMObj.transform.Find("ButtonUI/ResMaxBtn").gameObject;
        m_ResMaxBtnLabelObj = m_ResMaxBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;
                      
        m_OKBtnLabel = m_OKBtnLabelObj.GetComponent<UILabel>();
        m_CancelBtnLabel = m_CancelBtnLabelObj.GetComponent<UILabel>();
        m_ResMaxBtnLabel = m_ResMaxBtnLabelObj.GetComponent<UILabel>();
    }

    //------------------------------------------------------------------------
    void InitScripts()
    {
		long actualConvoyPoint = GetActualConvoyPoint();

		m_GoldInputUI = m_GoldInputUIObj.AddComponent<KingdomActionResInputUI>();
		// Stored amounts are rounded up, e.g. 12.2 becomes 13.
		m_GoldInputUI.m_Count          = (long)Math.Ceiling(m_ActionReqData.GoldCount);
		m_GoldInputUI.m_CountMax       = Math.Min(m_ActionReqData.StartTerritory.UIGoldCount, actualConvoyPoint);
		m_GoldInputUI.m_CountChangedCallBack = CountChangedCallBack;

		m_FoodInputUI = m_FoodInputUIObj.AddComponent<KingdomActionResInputUI>();
		m_FoodInputUI.m_Count          = (long)Math.Ceiling(m_ActionReqData.FoodCount);
		// Food is capped by the stock left after the action's food requirement, while the other
		// rows use their full UI stock.
		m_FoodInputUI.m_CountMax       = Math.Min(GetActualFoodCount(), actualConvoyPoint);
		m_FoodInputUI.m_CountChangedCallBack = CountChangedCallBack;

		m_WoodInputUI = m_WoodInputUIObj.AddComponent<KingdomActionResInputUI>();
		m_WoodInputUI.m_Count          = (long)Math.Ceiling(m_ActionReqData.WoodCount);
		m_WoodInputUI.m_CountMax       = Math.Min(m_ActionReqData.StartTerritory.UIWoodCount, actualConvoyPoint);
		m_WoodInputUI.m_CountChangedCallBack = CountChangedCallBack;

		m_IronInputUI = m_IronInputUIObj.AddComponent<KingdomActionResInputUI>();
		m_IronInputUI.m_Count          = (long)Math.Ceiling(m_ActionReqData.IronCount);
		m_IronInputUI.m_CountMax       = Math.Min(m_ActionReqData.StartTerritory.UIIronCount, actualConvoyPoint);
		m_IronInputUI.m_CountChangedCallBack = CountChangedCallBack;

        m_InputUIList.Add(m_GoldInputUI);
		m_InputUIList.Add(m_FoodInputUI);
		m_InputUIList.Add(m_WoodInputUI);
		m_InputUIList.Add(m_IronInputUI);

        GL.Inst.InstallButtonMsg(m_OKBtnObj, gameObject, "OnOKClick");
        GL.Inst.InstallButtonMsg(m_CancelBtnObj, gameObject, "OnCancelClick");
        GL.Inst.InstallButtonMsg(m_ResMaxBtnObj, gameObject, "OnResMaxClick");
    }

    //------------------------------------------------------------------------
    void SetUIData()
    {
        m_OKBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.OK);
        m_CancelBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Cancel);
        m_ResMaxBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.SendResourceMax);
    }

    //------------------------------------------------------------------------
	long GetActualConvoyPoint()
    {
		// Corps convoy points minus the action's food requirement, floored at 0; e.g. 1000 and 200
		// give 800, while 100 and 200 give 0.
		return Math.Max( m_ActionReqData.GetCorpsConvoyPoint() - m_ActionReqData.ActionReqFood, 0 );
    }

	//------------------------------------------------------------------------
	long GetActualFoodCount()
	{
		return Math.Max( m_ActionReqData.StartTerritory.UIFoodCount - m_ActionReqData.ActionReqFood, 0 );
	}

    //------------------------------------------------------------------------
    void OnOKClick()
    {
		m_ActionReqData.GoldCount  = m_GoldInputUI.m_Count;
		m_ActionReqData.FoodCount  = m_FoodInputUI.m_Count;
		m_ActionReqData.WoodCount  = m_WoodInputUI.m_Count;
		m_ActionReqData.IronCount  = m_IronInputUI.m_Count;

        m_ActionResPopup.OnDeployClick(true);
    }

    //------------------------------------------------------------------------
    void OnCancelClick()
    {
        // Cancel skips the copying done in OnOKClick, so the request data keeps its earlier
        // counts.
        m_ActionResPopup.OnDeployClick(false);
    }

    //------------------------------------------------------------------------
	void OnResMaxClick()
	{
		long actualConvoyPoint = GetActualConvoyPoint();

		long eachMaxCount = 0;

		long goldCount  = m_ActionReqData.StartTerritory.UIGoldCount;
		long foodCount  = (long)m_ActionReqData.StartTerritory.FoodCount;
		long woodCount  = (long)m_ActionReqData.StartTerritory.WoodCount;
		long ironCount  = (long)m_ActionReqData.StartTerritory.IronCount;

		bool goldMaxFlag = false, foodMaxFlag = false, woodMaxFlag = false, ironMaxFlag = false;

		int inputActionFlagCount = 0;

		// Each pass splits the remaining capacity evenly among rows not yet fixed, and any row
		// whose stock is below that share takes its whole stock and frees the rest. i becomes the
		// number of fixed rows, so the loop ends when all four are fixed or a pass fixes none.
		// E.g. capacity 1000, gold 100, others 500: share 250 fixes gold at 100 leaving 900; the
		// next share of 300 fixes none, so food, wood and iron get 300 each.
		for( int i = 0; i < INPUT_UI_COUNT; i = inputActionFlagCount )
		{
			// All checks in one pass use this share, even after an earlier row in the same pass
			// has been fixed.
			eachMaxCount = actualConvoyPoint / ( INPUT_UI_COUNT - inputActionFlagCount );

			if( !goldMaxFlag && eachMaxCount > goldCount )
			{
				m_GoldInputUI.m_Count = goldCount;
				actualConvoyPoint -= goldCount;
				goldMaxFlag = true;

				inputActionFlagCount++;
			}
			if( !foodMaxFlag && eachMaxCount > foodCount )
			{
				m_FoodInputUI.m_Count = foodCount;
				actualConvoyPoint -= foodCount;
				foodMaxFlag = true;

				inputActionFlagCount++;
			}
			if( !woodMaxFlag && eachMaxCount > woodCount )
			{
				m_WoodInputUI.m_Count = woodCount;
				actualConvoyPoint -= woodCount;
				woodMaxFlag = true;

				inputActionFlagCount++;
			}
			if( !ironMaxFlag && eachMaxCount > ironCount )
			{
				m_IronInputUI.m_Count = ironCount;
				actualConvoyPoint -= ironCount;
				ironMaxFlag = true;

				inputActionFlagCount++;
			}
			if( inputActionFlagCount == i )
			{
				break;
			}
		}

		// Rows never fixed get the last share; the remainder of the integer division stays
		// unassigned, e.g. 1000 over 3 rows gives 333 each.
		if( !goldMaxFlag ) m_GoldInputUI.m_Count = eachMaxCount;
		if( !foodMaxFlag ) m_FoodInputUI.m_Count = eachMaxCount;
		if( !woodMaxFlag ) m_WoodInputUI.m_Count = eachMaxCount;
		if( !ironMaxFlag ) m_IronInputUI.m_Count = eachMaxCount;

		foreach( var inputUI in m_InputUIList )
		{
			// Clamps each row to its own max and refreshes its widgets without firing
			// CountChangedCallBack, so the rows are not rebalanced against each other.
			inputUI.ApplyReducingCountNotSlideCallBack();
		}
	}

	//------------------------------------------------------------------------
	void CountChangedCallBack(KingdomActionResInputUI resInputUI)
	{
		long actualConvoyPoint    = GetActualConvoyPoint();
		long sumOtherConvoyPoint  = 0;

		List<KingdomActionResInputUI> otherInputUIList = new List<KingdomActionResInputUI>();

		foreach( var inputUI in m_InputUIList )
		{
			// The sum includes the row that just changed, so it is the total of all four rows.
			sumOtherConvoyPoint += inputUI.m_Count;
			if( inputUI != resInputUI )
			{
				otherInputUIList.Add( inputUI );
			}
		}

		if( sumOtherConvoyPoint <= actualConvoyPoint )
		{
			return;
		}

		// E.g. capacity 800 with food, wood and iron at 200 and gold raised to 500: total 1100,
		// excess 300, and each of the other three drops to 100.
		CalcReducingCount( otherInputUIList, sumOtherConvoyPoint - actualConvoyPoint );

		foreach( var inputUI in otherInputUIList )
		{
			// Each call runs the row's input handler, which re-enters this method; that call
			// recomputes the total and returns at the early check once the excess has been
			// absorbed.
			inputUI.ApplyReducingCount();
		}
	}

	//------------------------------------------------------------------------
	void CalcReducingCount(List<KingdomActionResInputUI> otherInputUIList, long reducingCount)
	{
		// Sorted largest first by CompareTo; indexes 0 to 2 are read, so the list needs at least
		// three rows, here the three other than the changed one.
		otherInputUIList.Sort();

		long intervalBetweenFirstAndSecond	= otherInputUIList[0].m_Count - otherInputUIList[1].m_Count;
		long intervalBetweenSecondAndThird	= otherInputUIList[1].m_Count - otherInputUIList[2].m_Count;

		long correctionalValue	= 0;
		long remnantPoint		= 0;

		// Step one lowers the largest row toward the second by at most the excess.
		if( intervalBetweenFirstAndSecond > 0 )
		{
			if( intervalBetweenFirstAndSecond > reducingCount )
			{
				correctionalValue = reducingCount;
			}
			else
			{
				correctionalValue = intervalBetweenFirstAndSecond;
			}

			reducingCount					-= correctionalValue;
			otherInputUIList[0].m_Count		-= correctionalValue;
		}

		// Step two lowers the top two rows together toward the third, by up to twice the gap; an
		// odd amount leaves one point for the remnant pass, e.g. an excess of 5 takes 2 from each
		// and carries 1.
		if( reducingCount > 0 && intervalBetweenSecondAndThird > 0 )
		{
			if( intervalBetweenSecondAndThird * 2 > reducingCount )
			{
				correctionalValue = reducingCount;
			}
			else
			{
				correctionalValue = intervalBetweenSecondAndThird * 2;
			}

			reducingCount					-= correctionalValue;
			remnantPoint					+= correctionalValue % 2;
			otherInputUIList[0].m_Count		-= correctionalValue / 2;
			otherInputUIList[1].m_Count		-= correctionalValue / 2;
		}

		// Step three splits what is left equally over all three rows, carrying the remainder
		// modulo 3. E.g. rows 500, 300, 100 with excess 700: step one gives 300, 300, 100 (excess
		// 500), step two 100, 100, 100 (excess 100), step three 67, 67, 67 with remnant 1.
		if( reducingCount > 0 )
		{
			correctionalValue				= reducingCount;
			reducingCount					= 0;
			remnantPoint					+= correctionalValue % 3;
			otherInputUIList[0].m_Count		-= correctionalValue / 3;
			otherInputUIList[1].m_Count		-= correctionalValue / 3;
			otherInputUIList[2].m_Count		-= correctionalValue / 3;
		}

		if( remnantPoint > 0 )
		{
			long isRemnantCountZero = 1;

			// Takes one point from each positive row in sorted order until the remnant is used up;
			// isRemnantCountZero sums the counts seen in a pass, so if every row is 0 the loop
			// stops with the remnant unspent. In the example above the first row drops to 66,
			// giving a total of 200.
			while( remnantPoint > 0 && isRemnantCountZero > 0 )
			{
				isRemnantCountZero = 0;

				foreach( var inputUI in otherInputUIList )
				{
					if( inputUI.m_Count > 0 )
					{
						inputUI.m_Count--;
						remnantPoint--;

						if( remnantPoint <= 0 )
						{
							break;
						}
					}

					isRemnantCountZero += inputUI.m_Count;
				}
			}
		}
	}
}
