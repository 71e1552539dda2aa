/// <summary>
/// The parent authorization screen.
/// </summary>
public class UiAuthorize : UiInterface
{
}
