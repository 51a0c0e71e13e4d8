/*
 * Drives two tutorial scenarios through a test Level harness and checks the progress text, saved
 * completion flags and side effects after each step. Each test registers a SaveGameSystem and
 * tutorial components, wires their fields, then calls Run before sending any input. The first test
 * chains the kickup tutorial into the kicks tutorial and ends the level. The second checks that
 * target and obstacle tutorials, both active, count only their own hits.
 */
using UnityEngine;
using Xunit;

// Job 12: the tutorials.
public class TutorialTests
{
	[Fact]
	public void KickupTutorialCompletesEndsTheLevelAndActivatesTheNext()
	{
		using (Level level = new Level())
		{
			Level.Add<SaveGameSystem>("SaveGameSystem");
			Tutorial_Kicks kicks = Level.Add<Tutorial_Kicks>("KicksTutorial");
			// A target of one means a single received kick finishes this tutorial once it is
			// active.
			kicks.targetKicksCount = 1;
			kicks.progressText = Level.Add<TextMesh>("KicksProgress");
			Tutorial_KickupCount kickups = Level.Add<Tutorial_KickupCount>("KickupTutorial");
			kickups.startsActive = true;
			kickups.targetKickupCount = 2;
			kickups.progressText = Level.Add<TextMesh>("KickupProgress");
			kickups.tutorialToActivate = kicks;
			kickups.animationToPlayOnComplete = Level.Add<Animator>("WellDone");
			kickups.animationTriggerName = "Done";
			kickups.gameObject.AddComponent<EndOfLevel>().ball = level.ball;
			level.Run(0.1f);

			level.Tap(-100f);
			Assert.Equal("1/2", kickups.progressText.text);
			level.BallHits("Floor");
			// A floor hit resets the kickup count, so the two later taps must run unbroken from
			// zero to reach 2/2.
			Assert.Equal("0/2", kickups.progressText.text);
			TutorialManager.GetInstance().HandleTutorialEvent(TutorialEvents.TE_KICK_RECEIVED);
			// The kicks tutorial does not count yet and stays at 0/1 until the kickup tutorial
			// activates it.
			Assert.Equal("0/1", kicks.progressText.text);
			level.Tap(-100f);
			level.Tap(-100f);
			Assert.Equal("2/2", kickups.progressText.text);
			Assert.True(SaveGameSystem.GetInstance().IsTutorialComplete(0));
			Assert.True(level.session.IsLevelComplete() && level.ball.ShouldIgnoreInput());
			Assert.True(kickups.animationToPlayOnComplete.GetBool("Done"));

			TutorialManager.GetInstance().HandleTutorialEvent(TutorialEvents.TE_KICKUP);
			TutorialManager.GetInstance().HandleTutorialEvent(TutorialEvents.TE_KICK_RECEIVED);
			// Once complete, the kickup count holds at 2/2 while the now active kicks tutorial
			// counts its kick.
			Assert.Equal("2/2", kickups.progressText.text);
			Assert.Equal("1/1", kicks.progressText.text);
			Assert.True(SaveGameSystem.GetInstance().IsTutorialComplete(2));
		}
	}

	[Fact]
	public void TargetAndObstacleTutorialsCountTheirOwnHits()
	{
		using (Level level = new Level())
		{
			Level.Add<SaveGameSystem>("SaveGameSystem");
			Tutorial_Targets targets = Level.Add<Tutorial_Targets>("TargetsTutorial");
			targets.startsActive = true;
			targets.tutorialLevelNumber = 4;
			targets.targetTargetHitCount = 2;
			targets.progressText = Level.Add<TextMesh>("TargetsProgress");
			Tutorial_ObstacleTraining obstacles = Level.Add<Tutorial_ObstacleTraining>("ObstacleTutorial");
			obstacles.startsActive = true;
			obstacles.iTutorialNumber = 4;
			obstacles.targetTriggerCount = 2;
			obstacles.progressText = Level.Add<TextMesh>("ObstacleProgress");
			Tutorial_TargetHit first = Level.Add<Tutorial_TargetHit>("Target1");
			Tutorial_TargetHit second = Level.Add<Tutorial_TargetHit>("Target2");
			Tutorial_TriggerActivateChain hoop = Level.Add<Tutorial_TriggerActivateChain>("Hoop1");
			hoop.triggerToActivate = Level.Add<Tutorial_TriggerActivateChain>("Hoop2", false).transform;
			level.Run(0.1f);

			level.Enter(first);
			// Entering the same target twice counts once.
			level.Enter(first);
			Assert.Equal("1/2", targets.progressText.text);
			level.Hit(second);
			Assert.Equal("2/2", targets.progressText.text);
			// The assertion expects flag 3 here, although tutorialLevelNumber is 4.
			Assert.True(SaveGameSystem.GetInstance().IsTutorialComplete(3));

			level.Enter(hoop);
			Assert.False(hoop.gameObject.activeSelf);
			Assert.True(hoop.triggerToActivate.gameObject.activeSelf);
			Assert.Equal("1/2", obstacles.progressText.text);
			Assert.False(SaveGameSystem.GetInstance().IsTutorialComplete(4));
			// Time moves forward before the chained hoop is entered.
			level.Run(0.05f);
			level.Enter(hoop.triggerToActivate);
			Assert.Equal("2/2", obstacles.progressText.text);
			Assert.True(SaveGameSystem.GetInstance().IsTutorialComplete(4));
		}
	}
}
