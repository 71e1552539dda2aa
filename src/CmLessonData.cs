/// <summary>
/// The lesson the player picked (or the default one): its content, table and levels. The lesson
/// table (one row per lesson; pContentLevel is the row) is read from Data/Content on first use.
/// </summary>
public static class CmLessonData
{
	/// <summary>
	/// Static state shared by the whole program; a value stays until something sets it again.
	/// </summary>
	private static bool mSetByLessonMenu;
	private static string mContentFile;
	private static string mContentTableName;
	private static string mAssetBundleName;
	private static int mMinQuestionsPerRound;
	private static int mActivityID;
	private static int mLessonID;
	private static string mLessonDisplayName;
	private static int mGamePlayLevel;
	private static int mContentLevel;
	private static bool mCurMastered;
	private static UtTable mLessonTable;

	public static bool pSetByLessonMenu
	{
		get { return mSetByLessonMenu; }
		set { mSetByLessonMenu = value; }
	}

	public static string pContentFile
	{
		get { return mContentFile; }
		set { mContentFile = value; }
	}

	public static string pContentTableName
	{
		get { return mContentTableName; }
		set { mContentTableName = value; }
	}

	public static string pAssetBundleName
	{
		get { return mAssetBundleName; }
		set { mAssetBundleName = value; }
	}

	public static int pMinQuestionsPerRound
	{
		get { return mMinQuestionsPerRound; }
		set { mMinQuestionsPerRound = value; }
	}

	public static int pActivityID
	{
		get { return mActivityID; }
		set { mActivityID = value; }
	}

	public static int pLessonID
	{
		get { return mLessonID; }
		set { mLessonID = value; }
	}

	public static string pLessonDisplayName
	{
		get { return mLessonDisplayName; }
		set { mLessonDisplayName = value; }
	}

	public static int pGamePlayLevel
	{
		get { return mGamePlayLevel; }
		set { mGamePlayLevel = value; }
	}

	public static int pContentLevel
	{
		get { return mContentLevel; }
		set { mContentLevel = value; }
	}

	public static bool pCurMastered
	{
		get { return mCurMastered; }
		set { mCurMastered = value; }
	}

	public static UtTable pLessonTable
	{
		get
		{
			// Read on the first get and cached from then on; a null result is read again on the
			// next get.
			if (mLessonTable == null)
			{
				mLessonTable = CmInterface.ReadTable("TbLessons.xml", "tnLessons");
			}
			return mLessonTable;
		}
	}
}
