/*
 * Quit confirmation. No restores the title screen's interactivity and buttons and hides this
 * dialog, and Yes quits the application. Every click is marked as processed. _IsExitDBOpen mirrors
 * visibility for other code to query.
 */
using UnityEngine;
using System;

public class UiExitGameDB : UiInterface
{
	public UiTitle _UiTitle;
	
	[NonSerialized]
	public static bool _IsExitDBOpen = false;
	
	public override void Initialize()
	{
		base.Initialize();	
	}
	
	public override void ProcessClicked(UiItem item)
	{
		base.ProcessClicked(item);
		if(item.GetName() == "BtnNo")
		{
			_UiTitle.SetInteractive(true);
			SetVisibility(false);
			_UiTitle.ShowButtons(true);
		}
		else if(item.GetName() == "BtnYes")
		{
			Application.Quit();
		}
		
		UiInterface.MarkInputProcessed();
	}
	
	public override void SetVisibility(bool t)
	{
		base.SetVisibility(t);
		_IsExitDBOpen = t;
	}
}
