/*
 * Declares four named visibility modes for UI elements, listed in order.
 */
using UnityEngine;

public enum UIVisibility
{
    OnlyDuringContent,
    UntilSuperceded,
    AlwaysOnceShown,
    AlwaysFromStart
}
