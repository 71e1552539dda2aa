using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Small helpers: alerts, locale and device id, e-mail check, shuffling, self-lit objects.
/// </summary>
public static class UtUtilities
{
	private static Regex mEmailRegex = new Regex(@"^[A-Za-z0-9._%+\-]+@[A-Za-z0-9.\-]+\.[A-Za-z]{2,}$");

	// Shows an alert box with a title and a message (the generic dialog, over all else); OK closes it
	// and hands the input back to the screen that had it.
	public static void Alert(string inTitle, string inMessage)
	{
		GameObject db = (GameObject)Object.Instantiate(Resources.Load("PfUiGenericDB"));
		UiGenericDB ui = db.GetComponent<UiGenericDB>();
		ui.SetAlertExclusive();
		ui.SetButtonVisibility(false, false, true, false);
		ui.FindItem("TxtTitle").SetText(inTitle);
		ui.SetText(inMessage, false);
		ui._MessageObject = db;
		ui._OKMessage = "Close";
	}

	// The device's language as a locale name such as "en-US" ("en-US" when it names no region).
	public static string GetLocaleLanguageV2()
	{
		string name = System.Globalization.CultureInfo.CurrentUICulture.Name;
		return name.IndexOf('-') > 0 ? name : "en-US";
	}

	// The device's id: made on first use and kept in PlayerPrefs ("UNIQUE_ID").
	public static string GetUniqueID()
	{
		string id = PlayerPrefs.GetString("UNIQUE_ID");
		if (id.Length == 0)
		{
			id = System.Guid.NewGuid().ToString("N");
			PlayerPrefs.SetString("UNIQUE_ID", id);
		}
		return id;
	}

	public static bool IsValidEmail(string inEmail)
	{
		if (string.IsNullOrEmpty(inEmail))
		{
			return false;
		}
		return mEmailRegex.IsMatch(inEmail);
	}

	public static void Shuffle<T>(IList<T> inList)
	{
		for (int i = inList.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			T temp = inList[i];
			inList[i] = inList[j];
			inList[j] = temp;
		}
	}

	// Makes the object and its children self-lit (lit without scene lights).
	public static void SetObjectSelfLite(Transform inObject, bool inSelfLit)
	{
		foreach (Renderer r in inObject.GetComponentsInChildren<Renderer>(true))
		{
			r.material.shader = Shader.Find(inSelfLit ? "Self-Illumin/Diffuse" : "Diffuse");
		}
	}
}
