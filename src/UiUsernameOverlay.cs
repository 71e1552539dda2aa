/*
 * An interface type with no behavior beyond its UiInterface base.
 */
using UnityEngine;

public class UiUsernameOverlay : UiInterface
{
    public UiUsernameOverlay()
        : base()
    {
        // no op
    }
}
