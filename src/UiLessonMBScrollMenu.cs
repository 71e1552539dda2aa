/// <summary>
/// The scroll menu of the lesson menu; mMainUI is the lesson menu it belongs to, whose packet menu
/// it is. Selecting a lesson picks it.
/// </summary>
public class UiLessonMBScrollMenu : UiMenu
{
	[System.NonSerialized]
	protected UiLessonMB	mMainUI;

	public override void Initialize( UiInterface parentInt)
	{
		base.Initialize( parentInt);
		mMainUI = parentInt as UiLessonMB;
		mMainUI.mPacketMenu = this;
	}

	public override void ProcessSelected( UiItem item, int idx)
	{
		base.ProcessSelected( item, idx);
		mMainUI.StartCoroutine( mMainUI.PickLesson( idx));
	}
}
