/// <summary>
/// The lessons the player has mastered, by activity.
/// </summary>
public static class MasteryData
{
	public static void AddLesson(int inActivityID, int inLessonID)
	{
		throw new System.NotImplementedException();
	}
}
