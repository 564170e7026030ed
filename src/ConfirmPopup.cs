/// <summary>
/// AlertPopup with OK and Cancel, behind GL's ShowConfirmPopup family.
/// </summary>
public class ConfirmPopup : AlertPopup
{
	public ConfirmPopup() : base()
	{
		m_IsConfirm = true;
	}
}
