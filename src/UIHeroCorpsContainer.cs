using System;
using UnityEngine;

/// <summary>
/// Drop target of the corps hero list: heroes taken out of the corps land in reparentTarget (the
/// list's table). CheckContainerItemChange reports through ContainerItemChangeCallBack whether the
/// list holds a hero.
/// </summary>
[AddComponentMenu("Project/Popup/Common/UIHeroCorpsContainer")]
public class UIHeroCorpsContainer : UIDragDropContainerExtend
{
	private bool		m_IsDummy;

	public Action<bool>	ContainerItemChangeCallBack;

	/// <summary>
	/// Set when the container stands for the whole list rather than one slot.
	/// </summary>
	public bool IsDummy
	{
		get { return m_IsDummy; }
		set { m_IsDummy = value; }
	}

	public void CheckContainerItemChange()
	{
		if (ContainerItemChangeCallBack != null)
			ContainerItemChangeCallBack(IsExistItem());
	}
}
