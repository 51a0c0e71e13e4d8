/*
 * Checks SaveGameSystem's PlayerPrefs storage. GetInstance makes the system on demand and writes
 * default keys, best scores keep the higher value, and data survives Level.Restart. An older save
 * version is rewritten without losing scores. Out-of-range indices only print a warning and write
 * nothing.
 */
using UnityEngine;
using Xunit;

// Job 13: the save game.
public class SaveGameTests
{
	[Fact]
	public void SaveGameIsMadeOnDemandKeepsTheBestScoreAndSurvivesARestart()
	{
		using (Level level = new Level())
		{
			SaveGameSystem save = SaveGameSystem.GetInstance();
			Assert.NotNull(save);
			// The first GetInstance writes the saved flag and a zero best score up to level index
			// 6.
			Assert.Equal(1, PlayerPrefs.GetInt("SoccerKO_Scrooge_AnyGamesSaved", 0));
			Assert.Equal(0, PlayerPrefs.GetInt("SoccerKO_Scrooge_BestScore_Level_6", -1));
			save.SetTutorialComplete(1);
			save.SetEndOfLevelInformation(2, 500);
			// The lower second score must not replace 500.
			save.SetEndOfLevelInformation(2, 300);

			// Restart drops the instance, so the next GetInstance reads everything back from the
			// prefs.
			Level.Restart();
			save = SaveGameSystem.GetInstance();
			int best;
			save.GetLevelRecordInformation(2, out best);
			Assert.Equal(500, best);
			Assert.True(save.IsTutorialComplete(1));
			Assert.False(save.IsTutorialComplete(0));
		}
	}

	[Fact]
	public void OutOfRangeNumbersAreIgnoredAndAnOldSaveIsRewritten()
	{
		using (Level level = new Level())
		{
			// A version 1 save is seeded before the system first loads.
			PlayerPrefs.SetInt("SoccerKO_Scrooge_AnyGamesSaved", 1);
			PlayerPrefs.SetInt("SoccerKO_Scrooge_SaveGameVersion", 1);
			PlayerPrefs.SetInt("SoccerKO_Scrooge_BestScore_Level_3", 42);
			SaveGameSystem save = SaveGameSystem.GetInstance();
			// Loading rewrites it as version 2, writes a default for tutorial index 4, and keeps
			// the level 3 score of 42.
			Assert.Equal(2, PlayerPrefs.GetInt("SoccerKO_Scrooge_SaveGameVersion", 0));
			Assert.Equal(0, PlayerPrefs.GetInt("SoccerKO_Scrooge_TutorialComplete_4", -1));
			int best;
			save.GetLevelRecordInformation(3, out best);
			Assert.Equal(42, best);

			// Tutorial 5 and level 7 lie above the ranges the keys show, and -1 lies below, so
			// these four calls give four warnings.
			save.SetTutorialComplete(5);
			save.SetEndOfLevelInformation(-1, 99);
			Assert.False(save.IsTutorialComplete(-1));
			save.GetLevelRecordInformation(7, out best);
			Assert.Equal(0, best);
			Assert.Equal(4, level.Count("[warning] SetTutorialComplete: Out of bounds") + level.Count("[warning] SetEndOfLevelInformation: Out of bounds")
				+ level.Count("[warning] IsTutorialComplete: Out of bounds") + level.Count("[warning] GetLevelRecordInformation: Out of bounds"));
			Assert.Equal(-1, PlayerPrefs.GetInt("SoccerKO_Scrooge_TutorialComplete_5", -1));
		}
	}
}
