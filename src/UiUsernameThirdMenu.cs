/*
 * Username scroll menu that adds nothing to UiUsernameMenuBase; Initialize just calls the base.
 */
using UnityEngine;

public class UiUsernameThirdMenu : UiUsernameMenuBase
{
    public UiUsernameThirdMenu()
        : base()
    {
        // no op
    }




    public override void Initialize(UiInterface parentInt)
    {
        base.Initialize(parentInt);
    }
}
