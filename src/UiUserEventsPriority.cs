/// <summary>
/// Priorities for user events; the menu priority is the only one.
/// </summary>
public enum UiUserEventsPriority
{
	UI_EVENTS_PRIORITY_MENU
}
