using System;

/// <summary>
/// A promotional message shown on the title screen: its text, how often it shows, and what
/// OK does (1 open the URL in action, 2 open the store, 3 start registration, 4 open the URL).
/// </summary>
[Serializable]
public class PromptMsg
{
	public string message;
	public int Frequency;
	public int actionType;
	public string action;
}
