/// <summary>
/// An interface that holds a UiSelectMenu.
/// </summary>
public class UiSelect : UiInterface
{
}
