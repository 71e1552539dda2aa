/*
 * Builds interfaces from item descriptions, runs frames through PlayerLoop, then checks what
 * GUI.lastFrame drew and which names each TestInterface recorded as clicked. Each test calls Begin
 * first, so it gets a fresh loop and its own data folder. Each item is 100 by 50 at the given
 * point, and Click turns a top-left point into a simulated press and release.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The UI framework's rules that the screens rest on: clicks go to the right item, an exclusive
// interface blocks the others, a hidden item hides its children.
public class UiFrameworkTests
{
	// An interface that records the items it is told were clicked.
	public class TestInterface : UiInterface
	{
		public List<string> mClicks = new List<string>();

		public override void ProcessClicked( UiItem item)
		{
			base.ProcessClicked( item);
			// Names are kept in click order, which the assertions compare as whole arrays.
			mClicks.Add( item.GetName());
		}
	}

	static void Begin()
	{
		PlayerLoop.Reset();
		// A unique folder name keeps files written in one test from being seen in another.
		string dir = Path.Combine( Path.GetTempPath(), "uitests_" + System.Guid.NewGuid().ToString( "N"));
		Directory.CreateDirectory( dir);
		Application.persistentDataPath = dir;
	}

	static UiItemInfoC Info( string name, UiItemInfo.Kind kind, float x, float y)
	{
		UiItemInfoC info = new UiItemInfoC();
		info._Name = name;
		info._Kind = kind;
		info._Position = new Vector2( x, y);
		info._Size = new Vector2( 100, 50);
		info._Bitmap = new Texture2D( name, 100, 50);
		return info;
	}

	static TestInterface MakeInterface( string name, params UiItemInfoC[] items)
	{
		TestInterface ui = new GameObject( name).AddComponent<TestInterface>();
		ui._ItemInfo = items;
		return ui;
	}

	// A click at a point of the laid-out screen (origin top left), then a frame for the release.
	static void Click( float x, float y)
	{
		// Screen input counts y from the bottom, so the point is flipped against Screen.height.
		Input.Click( new Vector2( x, Screen.height - y));
		PlayerLoop.Frames( 2);
	}

	static bool Drawn( string name)
	{
		foreach ( GUIRecord r in GUI.lastFrame)
		{
			if ( r.name == name)	return true;
		}
		return false;
	}

	[Fact]
	public void AClickGoesToTheItemUnderItAndNotToADisabledOrHiddenOne()
	{
		Begin();
		UiItemInfoC disabled = Info( "BtnDisabled", UiItemInfo.Kind.BUTTON, 100, 200);
		disabled._Disabled = true;
		UiItemInfoC hidden = Info( "BtnHidden", UiItemInfo.Kind.BUTTON, 210, 200);
		hidden._Visible = false;
		TestInterface ui = MakeInterface( "Ui", Info( "BtnA", UiItemInfo.Kind.BUTTON, 100, 100),
			Info( "BtnB", UiItemInfo.Kind.BUTTON, 210, 100), disabled, hidden);
		PlayerLoop.Frames( 2);
		Assert.True( Drawn( "BtnA") && Drawn( "BtnB") && Drawn( "BtnDisabled"));
		Assert.False( Drawn( "BtnHidden"));

		// Items span x 100–200 and 210–310, y 100–150 and 200–250. 205 falls in the gap and 215
		// hits BtnB. The next two land on the disabled and hidden buttons, and 150,125 hits BtnA,
		// so only two clicks are recorded.
		Click( 205, 125);
		Click( 215, 125);
		Click( 150, 225);
		Click( 250, 225);
		Click( 150, 125);
		Assert.Equal( new string[] { "BtnB", "BtnA" }, ui.mClicks.ToArray());
		PlayerLoop.Reset();
	}

	[Fact]
	public void AnExclusiveInterfaceBlocksTheOthersUntilReleased()
	{
		Begin();
		TestInterface title = MakeInterface( "Title", Info( "BtnPlay", UiItemInfo.Kind.BUTTON, 100, 100));
		TestInterface dialog = MakeInterface( "Dialog", Info( "BtnOK", UiItemInfo.Kind.BUTTON, 400, 300));
		PlayerLoop.Frames( 2);

		Texture2D mask = new Texture2D( "Mask", 4, 4);
		UiInterface.SetExclusive( dialog, mask);
		PlayerLoop.Frames( 1);
		List<GUIRecord> frame = GUI.lastFrame;
		// The mask is drawn just before the exclusive interface, so the dialog sits above it and
		// everything else.
		Assert.Equal( "Mask", frame[frame.Count - 2].textureName);
		Assert.Equal( "BtnOK", frame[frame.Count - 1].name);
		Click( 150, 125);
		Click( 450, 325);
		Assert.Empty( title.mClicks);
		Assert.Equal( new string[] { "BtnOK" }, dialog.mClicks.ToArray());

		UiInterface.SetExclusive( null, null);
		Click( 150, 125);
		Assert.Equal( new string[] { "BtnPlay" }, title.mClicks.ToArray());
		PlayerLoop.Reset();
	}

	[Fact]
	public void HidingAParentItemHidesItsChildrenFromDrawingAndClicks()
	{
		Begin();
		UiItemInfoC group = Info( "Group", UiItemInfo.Kind.ITEM, 100, 100);
		group._Interactive = false;
		group._ChildInfo = new UiItemInfo[] { Info( "BtnChild", UiItemInfo.Kind.BUTTON, 20, 10) };
		TestInterface ui = MakeInterface( "Ui", group);
		PlayerLoop.Frames( 2);
		Assert.True( Drawn( "BtnChild"));
		// The child is placed relative to the group, spanning 120–220 by 110–160. The group is not
		// interactive, so only the child reports the click.
		Click( 170, 135);
		Assert.Equal( new string[] { "BtnChild" }, ui.mClicks.ToArray());

		ui.FindItem( "Group").SetVisibility( false);
		Click( 170, 135);
		Assert.False( Drawn( "Group") || Drawn( "BtnChild"));
		// The click made while hidden adds nothing, leaving only the earlier one.
		Assert.Single( ui.mClicks);

		ui.FindItem( "Group").SetVisibility( true);
		Click( 170, 135);
		Assert.Equal( 2, ui.mClicks.Count);
		PlayerLoop.Reset();
	}
}
