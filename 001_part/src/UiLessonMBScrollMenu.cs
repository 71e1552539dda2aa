/// <summary>
/// The scroll menu of the lesson menu; mMainUI is the lesson menu it belongs to.
/// </summary>
public class UiLessonMBScrollMenu : UiMenu
{
	[System.NonSerialized]
	protected UiLessonMB	mMainUI;

	public override void Initialize( UiInterface parentInt)
	{
		base.Initialize( parentInt);
		mMainUI = parentInt as UiLessonMB;
	}
}
