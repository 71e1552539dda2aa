// The registration prefabs: the register and add-child screens (each with its month menu) and the
// player-name picker (with its three lists of name parts).
using UnityEngine;

public static class RegisterScene
{
	public static Object Register()
	{
		return Months(MainScene.UiPrefab<UiRegister>("PfUiRegister", "Register"));
	}

	public static Object AddChild()
	{
		return Months(MainScene.UiPrefab<UiAddChild>("PfUiAddChild", "AddChild"));
	}

	static GameObject Months(UiInterface ui)
	{
		UiMonthMenu months = ui.gameObject.AddComponent<UiMonthMenu>();
		ViewLoader.Load(months, "MonthMenu");
		months._ParentInterfaceName = ui.GetType().Name;
		return ui.gameObject;
	}

	public static Object Username()
	{
		UiUsernameMain ui = MainScene.UiPrefab<UiUsernameMain>("PfUiUsername", "Username");
		Names(ui.gameObject.AddComponent<UiUsernameMenuBase>(), 1);
		Names(ui.gameObject.AddComponent<UiUsernameSecondMenu>(), 2);
		Names(ui.gameObject.AddComponent<UiUsernameThirdMenu>(), 3);
		return ui.gameObject;
	}

	// The list of part n: five rows of 50, under its scroll buttons.
	static void Names(UiUsernameMenuBase menu, int n)
	{
		menu._ParentInterfaceName = "UiUsernameMain";
		menu._BitmapList = new Texture[0];
		menu._MenuRect = new Rect(122 + (n - 1) * 270, 220, 240, 250);
		menu._ItemRect = new Rect(0, 0, 240, 50);
		menu._ScrollPrevBtnName = "BtnScrollUp" + n;
		menu._ScrollNextBtnName = "BtnScrollDown" + n;
	}
}
