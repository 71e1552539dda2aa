using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// The content manager: loads the lesson's maths content, hands out questions for a round and
/// takes the results. It reports readiness by sending the named message to the game object.
/// </summary>
public class CmInterface
{
	private GameObject mMsgObject;
	private UtTable mContentTable;
	private Dictionary<CmRK, bool> mRoundResults = new Dictionary<CmRK, bool>();

	public void InitCM(GameObject inMsgObject, string inReadyMsg)
	{
		mMsgObject = inMsgObject;
		CmLessonData.pCurMastered = false;
		mMsgObject.SendMessage(inReadyMsg);
	}

	public int GetMinQuestionsPerRound()
	{
		return CmLessonData.pMinQuestionsPerRound;
	}

	public void LoadContentFile(string inReadyMsg)
	{
		mContentTable = ReadTable(CmLessonData.pContentFile, CmLessonData.pContentTableName);
		mMsgObject.SendMessage(inReadyMsg);
	}

	// Multiple-choice questions from the content table's rows (tfQuestion, tfAnswer, optional
	// tfImage); each has the right answer and NumDistract other answers of the table, shuffled.
	public T GetContent<T>(int inNumQuestions, bool inRandom, string inContentType, string[] inQuestionDispKeys, string[] inDisplayAreaDisplays, Dictionary<string, object> inExtraParams)
	{
		int numDistract = (int)inExtraParams["NumDistract"];
		int questionIdx = mContentTable.GetFieldIndex("tfQuestion");
		int answerIdx = mContentTable.GetFieldIndex("tfAnswer");
		int imageIdx = mContentTable.GetFieldIndex("tfImage");
		int numRows = mContentTable._Rows.Count;

		int[] order = new int[numRows];
		CmMCQuestion[] questions = new CmMCQuestion[inNumQuestions];
		for (int q = 0; q < inNumQuestions; q++)
		{
			if (q % numRows == 0)
			{
				for (int i = 0; i < numRows; i++)
				{
					order[i] = i;
				}
				if (inRandom)
				{
					UtUtilities.Shuffle<int>(order);
				}
			}
			int row = order[q % numRows];
			string answer = mContentTable.GetValue<string>(answerIdx, row);
			CmRK rk = new CmRK();

			CmDisplayArea area = new CmDisplayArea();
			area.pText = new List<string>();
			area.pText.Add(mContentTable.GetValue<string>(questionIdx, row));
			if (imageIdx >= 0 && mContentTable.GetValue<string>(imageIdx, row).Length > 0)
			{
				area.pImage = new Dictionary<string, string>();
				foreach (string display in inDisplayAreaDisplays)
				{
					area.pImage[display] = mContentTable.GetValue<string>(imageIdx, row);
				}
			}

			List<string> wrong = new List<string>();
			for (int i = 0; i < numRows; i++)
			{
				string other = mContentTable.GetValue<string>(answerIdx, i);
				if (other != answer && !wrong.Contains(other))
				{
					wrong.Add(other);
				}
			}
			string[] wrongArray = wrong.ToArray();
			UtUtilities.Shuffle<string>(wrongArray);

			CmAnswerItem[] answers = new CmAnswerItem[Mathf.Min(numDistract, wrongArray.Length) + 1];
			for (int i = 0; i < answers.Length; i++)
			{
				answers[i] = new CmAnswerItem();
				answers[i].pText = new List<string>();
				answers[i].pText.Add(i == 0 ? answer : wrongArray[i - 1]);
				answers[i].pbCorrect = (i == 0);
				answers[i].pRK = rk;
			}
			UtUtilities.Shuffle<CmAnswerItem>(answers);

			questions[q] = new CmMCQuestion();
			questions[q].pDisplayArea = area;
			questions[q].pAnswerList = new List<CmAnswerItem>(answers);
		}

		CmMCContent content = new CmMCContent();
		content.pQuestionList = questions;
		return (T)(object)content;
	}

	public void BeginRound()
	{
		mRoundResults.Clear();
	}

	// A completed round masters the lesson when at least the minimum questions per round were
	// answered right at the first try and none wrong.
	public void EndRound(bool inCompleted)
	{
		int numRight = 0;
		int numWrong = 0;
		foreach (bool result in mRoundResults.Values)
		{
			if (result)
			{
				numRight++;
			}
			else
			{
				numWrong++;
			}
		}
		if (inCompleted && numWrong == 0 && numRight >= GetMinQuestionsPerRound())
		{
			CmLessonData.pCurMastered = true;
		}
		mRoundResults.Clear();
	}

	public void SetResultSuccess(CmRK inRK)
	{
		if (!mRoundResults.ContainsKey(inRK))
		{
			mRoundResults[inRK] = true;
		}
	}

	public void SetResultFailure(CmRK inRK)
	{
		if (!mRoundResults.ContainsKey(inRK))
		{
			mRoundResults[inRK] = false;
		}
	}

	// Reads the named table of a content file under Data/Content: one element per row, one
	// attribute per field (the fields are the first row's attributes).
	public static UtTable ReadTable(string inFile, string inTableName)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(Path.Combine(Application.dataPath, "Content"), inFile));
		UtTable table = new UtTable();
		foreach (XmlElement row in doc.DocumentElement.SelectNodes("Table[@Name='" + inTableName + "']/Row"))
		{
			if (table._Fields == null)
			{
				table._Fields = new string[row.Attributes.Count];
				for (int i = 0; i < table._Fields.Length; i++)
				{
					table._Fields[i] = row.Attributes[i].Name;
				}
			}
			string[] values = new string[table._Fields.Length];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = row.GetAttribute(table._Fields[i]);
			}
			table._Rows.Add(values);
		}
		return table;
	}
}
