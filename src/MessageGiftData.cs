/*
 * Adds a receive state to a reward from CommonRewardBase, so a message gift can be marked as
 * received or not; UserMessageData reads and sets this state. Ordering is left entirely to
 * CommonRewardBase.
 */
using System;

public class MessageGiftData : CommonRewardBase, IComparable<MessageGiftData>
{
    //------------------------------------------------------------------------------
    // variable
    //------------------------------------------------------------------------------
    protected GLEnum.MessageGiftState m_GiftState;

    //------------------------------------------------------------------------------
    // property
    //------------------------------------------------------------------------------

    public GLEnum.MessageGiftState GiftState { get { return m_GiftState; } set { m_GiftState = value; } }


    //------------------------------------------------------------------------------
    // public method
    //------------------------------------------------------------------------------
    public int CompareTo(MessageGiftData other)
    {
        // Sorting gifts uses the base reward comparison unchanged.
        return base.CompareTo(other);
    }

}
