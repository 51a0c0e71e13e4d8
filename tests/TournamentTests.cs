/*
 * Checks TournamentProgress: how the bracket is filled around the player country, which flags and
 * lock icons show, how wins and tutorial progress unlock rounds, and that the bracket and player
 * country come back from the save after Level.Restart. The Tournament helper builds the session
 * and fills every SpriteRenderer[] field by reflection. Flag sprites are named by country index,
 * so Team and Round can read the bracket back as numbers. WinRound loads a round, adds goals and
 * runs EndOfLevel as a tournament level, and that is how a win or loss reaches the progress.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// Job 14: the tournament.
public class TournamentTests
{
	// the game session with its flags and the tournament's bracket of flag sprites, as the menu holds them
	static TournamentProgress Tournament(int playerCountry)
	{
		Level.Add<SaveGameSystem>("SaveGameSystem");
		GameSession game = Level.Add<GameSession>("GameSession");
		game.playerCountry = playerCountry;
		game.menuCamera = Level.Add<Camera>("MenuCamera");
		game.materialsColourA = new Material[0];
		game.materialsColourB = new Material[0];
		for (int i = 0; i < 32; i++)
		{
			// Each sprite's name is its index, which Team parses back.
			game.countrySprites[i] = new Sprite { name = i.ToString() };
		}
		TournamentProgress tournament = game.gameObject.AddComponent<TournamentProgress>();
		// roundLockIcons gets 7 renderers, one per name in tournamentLevelNames. Every other
		// SpriteRenderer[] field gets 2, one per side of a match.
		foreach (FieldInfo field in typeof(TournamentProgress).GetFields())
		{
			if (field.FieldType != typeof(SpriteRenderer[])) continue;
			SpriteRenderer[] sprites = new SpriteRenderer[field.Name == "roundLockIcons" ? 7 : 2];
			for (int i = 0; i < sprites.Length; i++)
			{
				sprites[i] = Level.Add<SpriteRenderer>(field.Name + i);
				sprites[i].transform.parent = game.transform;
			}
			field.SetValue(tournament, sprites);
		}
		tournament.tournamentLevelNames = new[] { "qualifier1", "qualifier2", "qualifier3", "round16", "quarter", "semi", "final" };
		game.tournamentObject = tournament;
		return tournament;
	}

	/// <summary>
	/// Side 0 and side 1 are the two teams of a match, read back as country indices.
	/// </summary>
	static int Team(SpriteRenderer[] match, int side)
	{
		return int.Parse(match[side].sprite.name);
	}

	static List<int> Round(TournamentProgress t, string prefix, int matches)
	{
		List<int> teams = new List<int>();
		for (int m = 1; m <= matches; m++)
		{
			// Match fields are named by the prefix plus a match number counted from 1.
			SpriteRenderer[] match = (SpriteRenderer[])typeof(TournamentProgress).GetField(prefix + m).GetValue(t);
			teams.Add(Team(match, 0));
			teams.Add(Team(match, 1));
		}
		return teams;
	}

	/// <summary>
	/// The goal count decides the result: one goal wins and zero loses, as the tests show.
	/// </summary>
	static void WinRound(Level level, TournamentProgress t, int round, int goals)
	{
		t.LoadTournamentLevel(round);
		for (int i = 0; i < goals; i++)
		{
			level.session.IncrementGoals();
		}
		EndOfLevel end = Level.Add<EndOfLevel>("EndOfLevel");
		end.completingTournamentLevel = true;
		end.tournamentLevelNumber = round;
		end.DoEndOfLevel();
	}

	[Fact]
	public void BracketIsBuiltShownSavedAndAWonRoundUnlocksTheNext()
	{
		using (Level level = new Level())
		{
			TournamentProgress t = Tournament(20);
			level.Run(0.1f);

			List<int> first = Round(t, "tourneySprites1_", 8);
			List<int> qualifiers = new List<int> { Team(t.qualifierSprites1, 1), Team(t.qualifierSprites2, 1), Team(t.qualifierSprites3, 1) };
			Assert.Equal(20, first[0]);
			Assert.Equal(20, Team(t.qualifierSprites1, 0));
			// The 16 first-round slots plus 3 qualifier opponents give 19 distinct countries, so
			// no country appears twice.
			Assert.Equal(19, new HashSet<int>(first) { qualifiers[0], qualifiers[1], qualifiers[2] }.Count);
			List<int>[] rounds = { first, Round(t, "tourneySprites2_", 4), Round(t, "tourneySprites3_", 2), Round(t, "tourneySprites4_", 1) };
			// In each later round the player takes slot 0, and slot i is one of slots 2i and 2i+1
			// of the round before; for example, round 2 slot 1 comes from round 1 slot 2 or 3.
			for (int r = 1; r < rounds.Length; r++)
			{
				Assert.Equal(20, rounds[r][0]);
				for (int i = 1; i < rounds[r].Count; i++)
				{
					Assert.Contains(rounds[r][i], new[] { rounds[r - 1][2 * i], rounds[r - 1][2 * i + 1] });
				}
			}
			Assert.True(t.qualifierSprites1[1].enabled);
			// Only the first qualifier opponent is shown; later opponents and the round flags stay
			// hidden.
			Assert.False(t.qualifierSprites2[1].enabled || t.tourneySprites1_1[0].enabled || t.tourneySprites4_1[1].enabled);
			Assert.True(t.roundLockIcons[1].enabled && t.roundLockIcons[6].enabled);

			// Tutorial index 4 must be complete before tournament levels load.
			SaveGameSystem.GetInstance().SetTutorialComplete(4);
			LoadTournamentLevel button = Level.Add<LoadTournamentLevel>("Qualifier1Button");
			button.tournamentLevel = 1;
			button.tournamentObject = t;
			button.gameObject.SendMessage("OnMouseDown");
			Assert.True(level.Printed("[level] load qualifier1"));
			Assert.False(GameSession.GetInstance().menuCamera.enabled);
			// Loading the first qualifier sets the opponent to that qualifier's second team.
			Assert.Equal(qualifiers[0], GameSession.GetInstance().GetOpponentCountry());
			WinRound(level, t, 1, 1);
			Assert.True(t.qualifierSprites2[1].enabled);
			Assert.False(t.roundLockIcons[1].enabled);

			// a new start loads the same bracket, with round 2 open
			Level.Restart();
			// A different player country is passed in, but the saved country 20 and its bracket
			// are restored.
			t = Tournament(3);
			level.Run(0.05f);
			Assert.Equal(first, Round(t, "tourneySprites1_", 8));
			Assert.Equal(20, GameSession.GetInstance().GetPlayerCountry());
			Assert.True(t.qualifierSprites2[1].enabled);
			Assert.False(t.roundLockIcons[1].enabled);
			Assert.True(t.roundLockIcons[2].enabled);
		}
	}

	[Fact]
	public void LockedRoundsTutorialFiveAndALostRoundKeepTheNextLocked()
	{
		using (Level level = new Level())
		{
			TournamentProgress t = Tournament(0);
			level.Run(0.1f);
			// Round 1 is blocked before tutorial index 4, round 2 is still locked after it, and
			// round 8 is beyond the 7 names, which gives the error.
			t.LoadTournamentLevel(1);
			SaveGameSystem.GetInstance().SetTutorialComplete(4);
			t.LoadTournamentLevel(2);
			t.LoadTournamentLevel(8);
			Assert.False(level.Printed("[level] load"));
			Assert.True(level.Printed("[error] Invalid tournament level specified"));

			// A round lost with zero goals still loads, but round 2 stays locked.
			WinRound(level, t, 1, 0);
			Assert.True(level.Printed("[level] load qualifier1"));
			Assert.False(t.qualifierSprites2[1].enabled);
			Assert.True(t.roundLockIcons[1].enabled);
		}
	}

	[Fact]
	public void TournamentButtonsResultsTeamChoiceAndReset()
	{
		using (Level level = new Level())
		{
			TournamentProgress t = Tournament(0);
			TournamentLevelResults results = Level.Add<TournamentLevelResults>("Results");
			results.tournamentLevelNum = 1;
			results.bronzeAwardSprite = new Sprite { name = "bronze" };
			results.silverAwardSprite = new Sprite { name = "silver" };
			results.goldAwardSprite = new Sprite { name = "gold" };
			results.awardSpriteRenderer = Level.Add<SpriteRenderer>("Award");
			results.scoreTextMesh = Level.Add<TextMesh>("ResultScore");
			TournamentSelect select = Level.Add<TournamentSelect>("TournamentButton");
			select.target = new GameObject("MenuView").transform;
			select.cameraOffsetForTeamSelect = new Vector3(1f, 0f, 0f);
			select.cameraOffsetForTournament = new Vector3(0f, 1f, 0f);
			select.tournamentObject = t;
			level.Run(0.1f);

			string[] awards = new string[4];
			// Scores 0, 1, 7 and 10 give no award, bronze, silver and gold; scores in between are
			// not tested.
			int[] scores = { 0, 1, 7, 10 };
			for (int i = 0; i < scores.Length; i++)
			{
				// Save slot 0 feeds the results whose tournamentLevelNum is 1, and each rising
				// score becomes the new best.
				SaveGameSystem.GetInstance().SetEndOfLevelInformation(0, scores[i]);
				level.Run(0.02f);
				awards[i] = results.awardSpriteRenderer.sprite == null ? null : results.awardSpriteRenderer.sprite.name;
			}
			Assert.Equal(new[] { null, "bronze", "silver", "gold" }, awards);
			Assert.Equal("10", results.scoreTextMesh.text);

			// The first press does nothing while tutorial index 4 is incomplete. After that, the
			// press moves the view by the team-select offset. Once a round has loaded, the next
			// press adds the tournament offset: (1, 0, 0) + (0, 1, 0) gives (1, 1, 0).
			select.gameObject.SendMessage("OnMouseDown");
			Assert.Equal(Vector3.zero, select.target.position);
			SaveGameSystem.GetInstance().SetTutorialComplete(4);
			select.gameObject.SendMessage("OnMouseDown");
			Assert.Equal(new Vector3(1f, 0f, 0f), select.target.position);
			t.LoadTournamentLevel(1);
			select.gameObject.SendMessage("OnMouseDown");
			Assert.Equal(new Vector3(1f, 1f, 0f), select.target.position);

			ResetTournament reset = Level.Add<ResetTournament>("ResetButton");
			reset.tournamentObject = t;
			reset.gameObject.SendMessage("OnMouseDown");
			Assert.False(t.IsTournamentInProgress());
			// Picking country 4 after the reset rebuilds the bracket with 4 in the player's slots.
			Level.Add<SetPlayerCountry>("EnglandButton").playerCountryValue = 4;
			GameObject.Find("EnglandButton").SendMessage("OnMouseDown");
			Assert.Equal(4, GameSession.GetInstance().GetPlayerCountry());
			Assert.Equal(4, Team(t.tourneySprites1_1, 0));
			Assert.Equal(4, Team(t.qualifierSprites3, 0));
		}
	}
}
