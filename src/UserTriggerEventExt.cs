/*
 * Compares a SmoothMoves trigger event's tag with an EventTag name while ignoring case, either as
 * an exact match or as a prefix.
 */
using System;

public static class UserTriggerEventExt
{
    public static bool IsEquals(this SmoothMoves.UserTriggerEvent ev, BaseAvatarAnimation.EventTag tag)
    {
        return ev.tag.ToUpper().Equals(tag.ToString().ToUpper());
    }

    public static bool IsStartsWith(this SmoothMoves.UserTriggerEvent ev, BaseAvatarAnimation.EventTag tag)
    {
        return ev.tag.ToUpper().StartsWith(tag.ToString().ToUpper());
    }
}
