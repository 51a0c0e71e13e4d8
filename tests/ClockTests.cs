using UnityEngine;
using Xunit;

// Job 5: the level clock and score, and what runs out with the time.
public class ClockTests
{
	[Fact]
	public void ClockCountsDownWithBonusTimeAndScoresGoalsTimesTimeLeft()
	{
		using (Level level = new Level())
		{
			level.session.timeLeft = 10f;
			level.Run(1.25f);
			Assert.Equal(8.75f, level.session.timeLeft, 3);
			Assert.Equal("9", level.session.timeLabel.text);
			level.session.AddBonusTime(2f);
			Assert.Equal("11", level.session.timeLabel.text);

			level.session.SetCountingDown(false);
			level.Run(0.5f);
			level.session.SetCountingDown(true);
			level.session.infiniteTime = true;
			level.Run(0.5f);
			Assert.Equal(10.75f, level.session.timeLeft, 3);

			level.Run(0.1f);
			level.session.IncrementGoals();
			level.session.IncrementGoals();
			Assert.Equal("x2", level.session.goalLabel.text);
			int score, goals;
			float timeLeft;
			level.session.GetLevelStatsInformation(out score, out goals, out timeLeft);
			Assert.Equal(2150, score);
			Assert.Equal(2, goals);

			level.session.AddBonusTime(-11f);
			Assert.Equal("0", level.session.timeLabel.text);
		}
	}

	[Fact]
	public void AtMinusOneSecondTheWhistleBlowsOnceAndTheBallHasFallenApart()
	{
		using (Level level = new Level())
		{
			level.session.timeLeft = 6f;
			level.session.finalWhistleSFX = Level.Clip("whistle");
			level.session.outOfTimeObject = new GameObject("OutOfTime");
			level.session.outOfTimeObject.SetActive(false);
			HandlePauseButton pause = Level.Add<HandlePauseButton>("PauseButton");
			pause.pauseMenuHierarchy = new GameObject("PauseMenu");
			pause.pauseMenuHierarchy.SetActive(false);
			level.session.pauseButton = pause;
			level.ball.hurtEffectPrefab = new GameObject("Hurt");
			level.ball.fallingApartEffectPrefab = new GameObject("Cracks");
			ScaleByRemainingTime shrinking = Level.Add<ScaleByRemainingTime>("Shrinking");
			shrinking.ScaleX = true;
			shrinking.MaxTime = 6f;
			shrinking.transform.localScale = new Vector3(2f, 2f, 2f);

			level.Run(0.5f);
			GameObject cracks = GameObject.Find("Cracks(Clone)");
			Assert.Null(cracks);
			level.Run(0.55f);
			Assert.NotNull(GameObject.Find("Cracks(Clone)"));
			Assert.Equal(new Vector3(2f * (0.001f + 0.999f * level.session.timeLeft / 6f), 2f, 2f), shrinking.transform.localScale);

			level.Run(5f);
			Assert.True(level.session.OutOfTime());
			Assert.False(level.ball.renderer.enabled);
			Assert.Null(GameObject.Find("Cracks(Clone)"));
			Object.Destroy(GameObject.Find("Hurt(Clone)"));
			level.Tap(-100f);
			Assert.Null(level.session.kickupLabel.text);
			Assert.False(level.session.outOfTimeObject.activeSelf);
			Assert.False(level.Printed("[sound] whistle"));

			level.Run(1f);
			Assert.True(level.session.outOfTimeObject.activeSelf);
			Assert.True(pause.pauseMenuHierarchy.activeSelf);
			Assert.Equal(0.001f, Time.timeScale);
			level.Run(1f);
			Assert.Equal(1, level.Count("[sound] whistle"));
			Assert.Null(GameObject.Find("Hurt(Clone)"));
			Assert.Equal("0", level.session.timeLabel.text);
		}
	}
}
