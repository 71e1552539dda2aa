/*
 * Username scroll menu that adds nothing to UiUsernameMenuBase; Initialize just calls the base.
 */
using UnityEngine;

public class UiUsernameSecondMenu : UiUsernameMenuBase
{
    public UiUsernameSecondMenu()
        : base()
    {
        // no op
    }




    public override void Initialize(UiInterface parentInt)
    {
        base.Initialize(parentInt);
    }
}
