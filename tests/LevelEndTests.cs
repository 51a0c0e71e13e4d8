using UnityEngine;
using Xunit;

// Jobs 9 and 10: the end of a level, pausing and leaving it.
public class LevelEndTests
{
	[Fact]
	public void EndOfLevelShowsTheStatsAndSavesTheBestScore()
	{
		using (Level level = new Level())
		{
			Level.Add<SaveGameSystem>("SaveGameSystem");
			Level.Add<GameSession>("GameSession");
			CamCtrl follow = level.camera.gameObject.AddComponent<CamCtrl>();
			follow.target = level.ball.transform;
			EndOfLevel end = Level.Add<EndOfLevel>("EndOfLevel");
			end.camera = follow;
			end.newCameraTarget = new GameObject("Podium").transform;
			end.uiHierarchy = new GameObject("EndUI");
			end.uiHierarchy.SetActive(false);
			end.completingTournamentLevel = true;
			end.tournamentLevelNumber = 2;
			EndOfLevelStatsDisplay stats = Level.Add<EndOfLevelStatsDisplay>("Stats", false);
			stats.scoreLabel = Level.Add<TextMesh>("Score");
			stats.multiplierLabel = Level.Add<TextMesh>("Multiplier");
			stats.premultipliedScoreLabel = Level.Add<TextMesh>("TimeLeft");
			stats.bestScoreLabel = Level.Add<TextMesh>("Best");
			stats.newHighScoreLabel = Level.Add<TextMesh>("NewHighScore");
			stats.animsToTrigger = new[] { Level.Add<Animation>("Fanfare") };
			end.endStatsDisplay = stats;
			GameObject hint = Level.Add<DeactivateOnLevelComplete>("Hint").gameObject;
			level.session.infiniteTime = true;
			level.Run(0.1f);
			level.session.IncrementGoals();
			level.session.IncrementGoals();

			level.Enter(end);
			Assert.Equal(end.newCameraTarget, follow.target);
			Assert.True(level.session.IsLevelComplete());
			Assert.True(end.uiHierarchy.activeSelf && stats.gameObject.activeSelf);
			Assert.Equal("x2", stats.multiplierLabel.text);
			Assert.Equal("90.000", stats.premultipliedScoreLabel.text);
			Assert.Equal("18000", stats.bestScoreLabel.text);
			Assert.Equal("NEW HIGH SCORE!!", stats.newHighScoreLabel.text);
			Assert.True(stats.animsToTrigger[0].isPlaying);
			int best;
			SaveGameSystem.GetInstance().GetLevelRecordInformation(1, out best);
			Assert.Equal(18000, best);

			// the ball needs no view, takes no floor penalty and no input
			level.ball.transform.position = new Vector3(100f, 1f, 0f);
			level.Tap(-100f);
			level.BallHits("Floor");
			Assert.Equal(0, level.Count("[sound] concede"));
			Assert.Equal("0", level.session.kickupLabel.text);
			Assert.False(hint.activeSelf);

			// the score counts up from 0 after the delay
			level.Run(2.9f);
			Assert.Equal("0", stats.scoreLabel.text);
			level.Run(1.5f);
			int shown = int.Parse(stats.scoreLabel.text);
			Assert.True(shown > 0 && shown < 18000);
			level.Run(2f);
			Assert.Equal("18000", stats.scoreLabel.text);

			// a lower score later keeps the best
			level.session.AddBonusTime(-50f);
			end.DoEndOfLevel();
			Assert.Equal("18000", stats.bestScoreLabel.text);
			Assert.Equal("", stats.newHighScoreLabel.text);
			SaveGameSystem.GetInstance().GetLevelRecordInformation(1, out best);
			Assert.Equal(18000, best);
		}
	}

	[Fact]
	public void PauseResumeReloadAndReturnToTheMenu()
	{
		using (Level level = new Level())
		{
			GameSession game = Level.Add<GameSession>("GameSession");
			game.menuCamera = Level.Add<Camera>("MenuCamera");
			game.menuCamera.gameObject.AddComponent<AudioListener>();
			game.DisableMenuCamera();
			AudioListener listener = level.camera.gameObject.AddComponent<AudioListener>();
			HandlePauseButton pause = Level.Add<HandlePauseButton>("PauseButton");
			pause.playerBall = level.ball;
			pause.pauseMenuHierarchy = new GameObject("PauseMenu");
			pause.pauseMenuHierarchy.SetActive(false);
			ResumeOrReturnToMenu resume = Level.Add<ResumeOrReturnToMenu>("Resume");
			resume.playerBall = level.ball;
			resume.pauseMenuHierarchy = pause.pauseMenuHierarchy;
			resume.pauseButton = pause;
			resume.levelCamera = level.camera;
			level.Run(0.1f);

			pause.gameObject.SendMessage("OnMouseDown");
			Assert.True(pause.pauseMenuHierarchy.activeSelf);
			Assert.True(level.ball.ShouldIgnoreInput());
			Assert.Equal(0.001f, Time.timeScale);
			Assert.False(pause.gameObject.activeSelf);

			resume.gameObject.SendMessage("OnMouseDown");
			Assert.False(pause.pauseMenuHierarchy.activeSelf);
			Assert.False(level.ball.ShouldIgnoreInput());
			Assert.Equal(1f, Time.timeScale);
			Assert.True(pause.gameObject.activeSelf);

			Level.Add<ReloadCurrentLevel>("Retry").gameObject.SendMessage("OnMouseDown");
			level.session.timeLeft = -1f;
			resume.gameObject.SendMessage("OnMouseDown");
			Assert.Equal(2, level.Count("[level] load"));
			Assert.Equal(1f, Time.timeScale);

			level.session.MarkLevelComplete();
			pause.gameObject.SendMessage("OnMouseDown");
			Assert.False(pause.pauseMenuHierarchy.activeSelf);
			resume.gameObject.SendMessage("OnMouseDown");
			Assert.True(level.Printed("[level] load emptylevel"));
			Assert.False(level.camera.enabled || listener.enabled);
			Assert.True(game.menuCamera.enabled && game.menuCamera.GetComponent<AudioListener>().enabled);

			game.DisableMenuCamera();
			ReturnToMenu back = Level.Add<ReturnToMenu>("Back");
			back.levelCamera = Level.Add<Camera>("OtherCamera");
			back.gameObject.SendMessage("OnMouseDown");
			Assert.Equal(2, level.Count("[level] load emptylevel"));
			Assert.False(back.levelCamera.enabled);
			Assert.True(game.menuCamera.enabled);
		}
	}
}
