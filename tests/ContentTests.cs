/*
 * Loads each shipped lesson's maths content through CmInterface and checks its multiple-choice
 * questions, its round sizes and the mastery kept after a round. StartLesson copies one row of the
 * lesson table into the static CmLessonData and then initialises and loads the content, so every
 * test calls it first. GetContent asks for that many questions of the traditional multiple-choice
 * type.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ContentTests
{
	/// <summary>
	/// Counts the OnContentReady messages; InitCM and LoadContentFile are both given this callback.
	/// </summary>
	class ContentReceiver : MonoBehaviour
	{
		public int mNumReady;
		void OnContentReady() { mNumReady++; }
	}

	static CmInterface StartLesson(int inRow, out ContentReceiver outReceiver)
	{
		PlayerLoop.Reset();
		// Each lesson reads the shipped data but saves progress to a fresh temporary folder, so
		// one row's run leaves nothing for the next.
		Application.dataPath = TestGame.ShippedData();
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		UtTable lessons = CmLessonData.pLessonTable;
		CmLessonData.pContentLevel = inRow;
		CmLessonData.pContentFile = lessons.GetValue<string>(lessons.GetFieldIndex("tfContentFile"), inRow);
		CmLessonData.pContentTableName = lessons.GetValue<string>(lessons.GetFieldIndex("tfContentTable"), inRow);
		CmLessonData.pMinQuestionsPerRound = lessons.GetValue<int>(lessons.GetFieldIndex("tfQuestionsPerRound"), inRow);
		outReceiver = new GameObject("Game").AddComponent<ContentReceiver>();
		CmInterface cm = new CmInterface();
		cm.InitCM(outReceiver.gameObject, "OnContentReady");
		cm.LoadContentFile("OnContentReady");
		return cm;
	}

	static CmMCContent GetContent(CmInterface inCM, int inNumQuestions)
	{
		Dictionary<string, object> extraParams = new Dictionary<string, object>();
		// Three distractors plus the right answer make the four answers checked below.
		extraParams.Add("NumDistract", 3);
		return inCM.GetContent<CmMCContent>(inNumQuestions, true, "MCContentTraditional", new string[] { "Host" }, new string[] { "128x128" }, extraParams);
	}

	// Every lesson: the right answer (the sum's true value) is among the answers once, and the three
	// distractors are distinct and wrong.
	[Fact]
	public void EveryQuestionHasItsRightAnswerAndDistinctWrongOnes()
	{
		for (int row = 0; row < 4; row++)
		{
			ContentReceiver receiver;
			CmInterface cm = StartLesson(row, out receiver);
			// Two calls mean both the init and the file load reported ready before StartLesson
			// returned.
			Assert.Equal(2, receiver.mNumReady);
			Assert.True(CmLessonData.pLessonTable.GetValue<int>(CmLessonData.pLessonTable.GetFieldIndex("tfPointsAwarded"), row) > 0);
			foreach (CmMCQuestion question in GetContent(cm, 20).pQuestionList)
			{
				string[] parts = question.pDisplayArea.pText[0].Split(' ');
				int a = int.Parse(parts[0]);
				int b = int.Parse(parts[2]);
				// The text reads "a op b"; any operator other than x or + is taken as a minus, so
				// "7 x 3" gives 21 and "9 - 4" gives 5.
				int right = parts[1] == "x" ? a * b : parts[1] == "+" ? a + b : a - b;
				Assert.Null(question.pDisplayArea.pImage);
				Assert.Equal(4, question.pAnswerList.Count);
				List<string> seen = new List<string>();
				foreach (CmAnswerItem answer in question.pAnswerList)
				{
					Assert.DoesNotContain(answer.pText[0], seen);
					seen.Add(answer.pText[0]);
					Assert.Equal(answer.pText[0] == right.ToString(), answer.pbCorrect);
					// All answers of a question carry the first answer's pRK, which is what the
					// results below are reported by.
					Assert.Same(question.pAnswerList[0].pRK, answer.pRK);
				}
				Assert.Contains(right.ToString(), seen);
			}
		}
	}

	// Questions per round come from the lesson; a round runs through the table before it repeats;
	// a round of the minimum count all right masters the lesson, one wrong answer does not.
	[Fact]
	public void RoundCountsAndMastery()
	{
		ContentReceiver receiver;
		CmInterface cm = StartLesson(0, out receiver);
		// The 10 comes from the tfQuestionsPerRound of row 0.
		Assert.Equal(10, cm.GetMinQuestionsPerRound());
		CmMCQuestion[] questions = GetContent(cm, 30).pQuestionList;
		Assert.Equal(30, questions.Length);
		List<string> asked = new List<string>();
		// Only the first 24 of the 30 are checked for repeats.
		for (int i = 0; i < 24; i++)
		{
			Assert.DoesNotContain(questions[i].pDisplayArea.pText[0], asked);
			asked.Add(questions[i].pDisplayArea.pText[0]);
		}

		cm.BeginRound();
		cm.SetResultFailure(questions[0].pAnswerList[0].pRK);
		// One failure and ten successes, 11 answers, still leave the lesson unmastered.
		for (int i = 1; i < 11; i++)
		{
			cm.SetResultSuccess(questions[i].pAnswerList[0].pRK);
		}
		cm.EndRound(true);
		Assert.False(CmLessonData.pCurMastered);

		cm.BeginRound();
		// Nine right is one short of the minimum of 10.
		for (int i = 0; i < 9; i++)
		{
			cm.SetResultSuccess(questions[i].pAnswerList[0].pRK);
		}
		cm.EndRound(true);
		Assert.False(CmLessonData.pCurMastered);

		cm.BeginRound();
		for (int i = 0; i < 10; i++)
		{
			cm.SetResultSuccess(questions[i].pAnswerList[0].pRK);
		}
		cm.EndRound(true);
		Assert.True(CmLessonData.pCurMastered);
		// The same lesson added twice is stored once, as "1:101".
		MasteryData.AddLesson(1, 101);
		MasteryData.AddLesson(1, 101);
		Assert.Equal("1:101", PlayerPrefs.GetString("MasteredLessons"));
		PlayerLoop.Reset();
	}
}
