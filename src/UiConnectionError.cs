using UnityEngine;

/// <summary>
/// UI displayed when there is a error accessing internet
/// </summary>
public class UiConnectionError : UiInterface 
{
	public UiTitle _UiTitle;

	public UiItem mBtnOk;
	/// <summary>
	/// Initialize
	/// </summary>
	public override void Initialize()
	{		
		base.Initialize();
    	 mBtnOk = FindItem("BtnOk");
    }
	
	/// <summary>
	/// When Ok is clicked, return to Title screen
	/// The user must click login, which will lead to an attempt
	/// to reconnect, and login
	/// </summary>
	public override void ProcessClicked(UiItem item)
	{
		base.ProcessClicked(item);
		if(item == mBtnOk)
		{
			_UiTitle.SetInteractive(true);
			SetVisibility(false);
			_UiTitle.ShowButtons(true);
		}
		// Every click is marked processed, not only the OK button.
		MarkInputProcessed();
    }

    /// <summary>
    /// Close DB
    /// </summary>
    public void CloseDB()
    {
        // Reuses the OK path so the title screen is restored exactly as on a click.
        ProcessClicked(mBtnOk);
    }
}
