/*
 * Drives one resource-amount row made of a slider, a numeric text field and a max button, keeping
 * m_Count between 0 and m_CountMax and showing it in both widgets. Start looks up the child
 * widgets, binds their events, then fills them from the count and max the owner set beforehand.
 * Slider moves and input messages update m_Count and then call m_CountChangedCallBack so the owner
 * can rebalance other rows. The owner pushes reduced counts back through the two Apply methods.
 */
using UnityEngine;
using System;
using System.Linq;

[AddComponentMenu("Project/Popup/KingdomActionResPopup/KingdomActionResInputUI")]
public class KingdomActionResInputUI : MonoBehaviour,
                                                          IComparable<KingdomActionResInputUI>
{
    const int COUNT_MIN = 0;

    // 누적 출격 허용치 최대.
    public long m_CountMax = 0;
    /// <summary>
    /// Current amount; the owner may write it directly and then call an Apply method to re-clamp it
    /// and refresh the widgets.
    /// </summary>
    public long m_Count = 0;
    public System.Action<KingdomActionResInputUI> m_CountChangedCallBack = null;

    GameObject m_CountSliderObj = null;
    GameObject m_CountInputObj = null;
    protected GameObject m_CountMaxBtnObj = null;
    GameObject m_CountMaxBtnLabelObj = null;

    UISlider   m_CountSlider = null;
    UIInput    m_CountInput = null;
    UILabel    m_CountMaxBtnLabel = null;

    // Use this for initialization.
    void Start()
    {
        FindGameObjects();
        InitScripts();
        SetUIData();
    }

    //------------------------------------------------------------------------
    // UpdateCorpsReqLimitUI에 의한 늘어난 변경 접수시 체크 후 갱신된 값 반영.
    //------------------------------------------------------------------------
    public void ApplyReducingCount()
    {
        // Before Start has run, m_CountInput is still null, so nothing can be refreshed and the
        // count is reset to 0 instead.
        if (m_CountInput == null)
        {
            m_Count = 0;
            return;
        }

        // Goes through the input handler, so the value is clamped to 0..m_CountMax and the changed
        // callback fires again.
        OnCountInput(Math.Max(0, m_Count).ToString());
    }

    public void ApplyReducingCountNotSlideCallBack()
    {
        if (m_CountInput == null)
        {
            m_Count = 0;
            return;
        }

        // Same clamping and refresh as ApplyReducingCount, but m_CountChangedCallBack is not
        // invoked, so the owner is not re-entered.
        SetResCount(Math.Max(0, m_Count).ToString(), 0, m_CountMax);
    }

    protected virtual void FindGameObjects()
    {
        m_CountSliderObj = transform.Find("CountSlider").gameObject;
        m_CountInputObj = transform.Find("CountInput").gameObject;
        m_CountMaxBtnObj = transform.Find("CountMaxBtn").gameObject;
        m_CountMaxBtnLabelObj = m_CountMaxBtnObj.transform.Find("LabelOffset/BtnLabel").gameObject;

        m_CountSlider = m_CountSliderObj.GetComponent<UISlider>();
        m_CountInput = m_CountInputObj.GetComponent<UIInput>();
        m_CountMaxBtnLabel = m_CountMaxBtnLabelObj.GetComponent<UILabel>();
    }

    protected virtual void InitScripts()
    {
        GL.Inst.InstallButtonMsg(m_CountMaxBtnObj, gameObject, "OnCountMaxClick");

        GL.Inst.InstallInputMsg(m_CountInputObj, gameObject, "OnCountInput");

        m_CountSlider.onChange = GL.Inst.GetEventDelegateList(this, "OnSliderValueChange");
        m_CountInput.onSubmit = GL.Inst.GetEventDelegateList(this, "OnInputSubmit");
        m_CountInput.onChange = GL.Inst.GetEventDelegateList(this, "OnInputSubmit");
    }

    protected virtual void SetUIData()
    {
        m_CountMaxBtnLabel.text = GL.Inst.LocalStringMgr.GetButtonString(GLEnum.ButtonStringType.Max);
        // Slider holds the fraction count/max, e.g. 250 of 1000 gives 0.25; a max of 0 or less
        // pins it at 0 instead of dividing by zero.
        m_CountSlider.value = m_CountMax <= 0 ? 0 : (float)((double)m_Count / (double)m_CountMax);
        m_CountInput.keyboardType = UIInput.KeyboardType.NumberPad;
        m_CountInput.value = m_Count.ToString();
        m_CountInput.defaultText = string.Empty;
    }

    private void SetResCount(string countValue, long clampMin, long clampMax)
    {
        long count = 0;

        // Text that is not a whole number, including an empty field, falls back to clampMin; e.g.
        // "abc" becomes 0, and "999" with a max of 500 is clamped to 500, moving the slider to
        // 1.0.
        if (!long.TryParse(countValue, out count))
        {
            count = clampMin;
        }

       count = Math.Max(clampMin, count);
       count = Math.Min(clampMax, count);

       m_CountSlider.value = clampMax <= 0 ? 0 : (float)count / (float)clampMax;    
       m_Count             = count;

        // 아래 2줄 순서 주의.
       m_CountInput.value = m_Count.ToString();
       m_CountInput.defaultText = string.Empty;

       // An emptied field stays visually empty and shows clampMin only as placeholder text, while
       // m_Count already holds clampMin.
       if (string.IsNullOrEmpty(countValue))
       {
            m_CountInput.value = string.Empty;
            m_CountInput.defaultText = clampMin.ToString();
       }
    }

    //////////////////////////////////////////////////////////////////////////
    // CBFunctions
    //////////////////////////////////////////////////////////////////////////
    void OnSliderValueChange()
    {
        float value = m_CountSlider.value;        

        // Slider fraction times the max, rounded with Math.Round's default to-even mode: 0.25 of
        // 10 gives 2.5, which becomes 2.
        m_Count = Math.Max(0, (long)Math.Round((double)value * m_CountMax));      
        m_CountInput.value = m_Count.ToString();
        m_CountInput.defaultText = string.Empty;

        if (m_CountChangedCallBack != null)
        {
            m_CountChangedCallBack(this);
        }
    }

    void OnCountInput(string text)
    {        
        SetResCount(text, COUNT_MIN, m_CountMax);

        if (m_CountChangedCallBack != null)
        {
            m_CountChangedCallBack(this);
        }
    }

    /// <summary>
    /// Bound to both onSubmit and onChange; it re-clamps the field text but never calls
    /// m_CountChangedCallBack.
    /// </summary>
    void OnInputSubmit()
    {
        SetResCount(m_CountInput.value, COUNT_MIN, m_CountMax);
    }

    void OnCountMaxClick()
    {
        GL.Inst.SoundMgr.PlayGlobalSound(GLEnum.SoundPlayType.OneShot, GLEnum.GlobalSound.EFM_ButtonNormal);

        // Only the slider value is set; the count and text follow through OnSliderValueChange if
        // the slider raises its onChange binding.
        m_CountSlider.value = 1.0f;
    }

    //////////////////////////////////////////////////////////////////////////

    public int CompareTo (KingdomActionResInputUI other)
    {
        // Arguments are reversed so sorting puts the largest count first, e.g. counts 5 and 9 sort
        // as 9, 5.
        return other.m_Count.CompareTo(m_Count);
    }
}
