/*
 * Opens the link under a click on this object's UILabel through GL.Inst.OpenCustomURL, only while
 * m_CanOpen is set; clicks off any link do nothing.
 */
using UnityEngine;

public class UILabelOpenURLOnClickExtend : MonoBehaviour
{
    public bool m_CanOpen;

    void OnClick()
    {
        if(false == m_CanOpen)
        {
            return;
        }

        UILabel lbl = GetComponent<UILabel>();
        if (lbl != null)
        {
            string url = lbl.GetUrlAtPosition(UICamera.mainCamera.ScreenPointToRay(UICamera.lastEventPosition).origin);
            if (!string.IsNullOrEmpty(url))
            {
                GL.Inst.OpenCustomURL(url);
            }
        }
    }
}
