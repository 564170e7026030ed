/*
 * Forwards NGUI input events from this object's UIInput to a named method on m_Target through
 * SendMessage, filtered by m_Trigger. A missing target, an empty function name or a trigger that
 * does not match makes the handler return without sending.
 */
using UnityEngine;

[AddComponentMenu("Project/Popup/Common/PopupCommonInputMessage")]
public class PopupCommonInputMessage : MonoBehaviour
{
    public enum Trigger
    {
        OnInput,
        OnKey,
    }

    // The game object to send the message to
    public GameObject m_Target;

    // Name of the function on the game object
    public string m_FunctionName;

    // Type of event used to send the message
    public Trigger m_Trigger;

    UIInput input;

    private void Start()
    {
        input = GetComponent<UIInput>();
    }

    private void OnInput(string text)
    {
        if (m_Target == null || string.IsNullOrEmpty(m_FunctionName) == true || m_Trigger != Trigger.OnInput)
        {
            return;
        }

        // On Android and iPhone the event's text is forwarded; elsewhere the current UIInput value
        // is read instead. In both cases null becomes an empty string.
        if (GL.Inst.Platform == RuntimePlatform.Android || GL.Inst.Platform == RuntimePlatform.IPhonePlayer)
        {
            text = string.IsNullOrEmpty(text) ? string.Empty : text;
        }
        else 
        {
            text = input == null || string.IsNullOrEmpty(input.value) ? string.Empty : input.value;
        }

        // DontRequireReceiver means no error is raised when the target lacks the method.
        m_Target.SendMessage(m_FunctionName, text, SendMessageOptions.DontRequireReceiver);
    }

    void OnKey(KeyCode keyCode)
    {
        if (m_Target == null || string.IsNullOrEmpty(m_FunctionName) == true || m_Trigger != Trigger.OnKey)
        {
            return;
        }

        m_Target.SendMessage(m_FunctionName, keyCode, SendMessageOptions.DontRequireReceiver);
    }
}
