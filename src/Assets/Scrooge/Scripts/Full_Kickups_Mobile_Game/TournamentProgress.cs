using UnityEngine;

/// <summary>
/// Persists a seven-step tournament in PlayerPrefs. Rounds 1-3 are qualifier matches and rounds 4-7
/// are a 16-team knockout. The player always holds slot 0 of every knockout round, so the opponent
/// in each knockout match is slot 1.
/// </summary>
public class TournamentProgress : MonoBehaviour
{
	private const string tourneyInProgressString = "SoccerKO_Scrooge_Tourney_InProgress";
	private const string tourneyPlayerTeamString = "SoccerKO_Scrooge_Tourney_PlayerTeam";
	private const string tourneyCurrentRoundString = "SoccerKO_Scrooge_Tourney_CurrentRound";

	private const string tourneyQualify1String = "SoccerKO_Scrooge_Tourney_Qualify1_Opp";
	private const string tourneyQualify2String = "SoccerKO_Scrooge_Tourney_Qualify2_Opp";
	private const string tourneyQualify3String = "SoccerKO_Scrooge_Tourney_Qualify3_Opp";

	/// <summary>
	/// Each round key is this prefix plus the slot index, e.g. "..._Round1_0" to "..._Round1_15".
	/// Renaming a prefix or resizing a round array orphans existing saves.
	/// </summary>
	private const string tourneyRound1String = "SoccerKO_Scrooge_Tourney_Round1_";
	private const string tourneyRound2String = "SoccerKO_Scrooge_Tourney_Round2_";
	private const string tourneyRound3String = "SoccerKO_Scrooge_Tourney_Round3_";
	private const string tourneyRound4String = "SoccerKO_Scrooge_Tourney_Round4_";

	bool tournamentInProgress = false;

	int qualifierFirstRoundOpponent = 0;
	int qualifierSecondRoundOpponent = 0;
	int qualifierThirdRoundOpponent = 0;

	int iPlayerTeam = 0;

	public SpriteRenderer[] qualifierSprites1;
	public SpriteRenderer[] qualifierSprites2;
	public SpriteRenderer[] qualifierSprites3;
	public SpriteRenderer[] tourneySprites1_1;
	public SpriteRenderer[] tourneySprites1_2;
	public SpriteRenderer[] tourneySprites1_3;
	public SpriteRenderer[] tourneySprites1_4;
	public SpriteRenderer[] tourneySprites1_5;
	public SpriteRenderer[] tourneySprites1_6;
	public SpriteRenderer[] tourneySprites1_7;
	public SpriteRenderer[] tourneySprites1_8;
	public SpriteRenderer[] tourneySprites2_1;
	public SpriteRenderer[] tourneySprites2_2;
	public SpriteRenderer[] tourneySprites2_3;
	public SpriteRenderer[] tourneySprites2_4;
	public SpriteRenderer[] tourneySprites3_1;
	public SpriteRenderer[] tourneySprites3_2;
	public SpriteRenderer[] tourneySprites4_1;
	int currentlyPlayingRound = 0;
	
	/// <summary>
	/// Team ids index teamWeights directly, so every id must stay within 0-31. The 12 high-profile
	/// and 20 other entries cover each of the 32 ids once.
	/// </summary>
	private int[] highProfileTeams = new int[12];
	private int[] otherTeams = new int[20];
	private float[] teamWeights = new float[32];
	
	/// <summary>
	/// This value is 1-based and runs from 1 to 7. ProgressToNextRound raises it and
	/// UpdateTournamentItemVisibility compares it against the unlock thresholds.
	/// </summary>
	private int tournamentCurrentRound = 1;
	
	private int[] tournamentRound1 = new int[16];
	private int[] tournamentRound2 = new int[8];
	private int[] tournamentRound3 = new int[4];
	private int[] tournamentRound4 = new int[2];
	
	public SpriteRenderer[] roundLockIcons = new SpriteRenderer[7];
	
	public string[] tournamentLevelNames = new string[7]; // Lists the level names of all tournament levels by index (+1)

	// Load the tournament progress from saved data
	private void LoadTournamentProgress()
	{
		// Any stored value other than 1 counts as no tournament.
		tournamentInProgress = PlayerPrefs.GetInt(tourneyInProgressString, 0) == 1;
		
		if(! tournamentInProgress)
		{
			// no progress, reset it and exit
			ResetTournament();
			return;
		}
		
		// Load the team the player selected
		iPlayerTeam = PlayerPrefs.GetInt(tourneyPlayerTeamString, 0);

		// update the game session to reflect this selection
		if(GameSession.GetInstance() != null)
		{
			GameSession.GetInstance().SetPlayerCountry(iPlayerTeam, false);
		}
		
		qualifierFirstRoundOpponent = PlayerPrefs.GetInt(tourneyQualify1String, 0);
		qualifierSecondRoundOpponent = PlayerPrefs.GetInt(tourneyQualify2String, 0);
		qualifierThirdRoundOpponent = PlayerPrefs.GetInt(tourneyQualify3String, 0);

		for(int i = 0; i < tournamentRound1.Length; i++)
		{
			tournamentRound1[i] = PlayerPrefs.GetInt(tourneyRound1String + i.ToString(), 0);
		}
		
		for(int i = 0; i < tournamentRound2.Length; i++)
		{
			tournamentRound2[i] = PlayerPrefs.GetInt(tourneyRound2String + i.ToString(), 0);
		}

		for(int i = 0; i < tournamentRound3.Length; i++)
		{
			tournamentRound3[i] = PlayerPrefs.GetInt(tourneyRound3String + i.ToString(), 0);
		}

		for(int i = 0; i < tournamentRound4.Length; i++)
		{
			tournamentRound4[i] = PlayerPrefs.GetInt(tourneyRound4String + i.ToString(), 0);
		}

		// Flags are set only after all four round arrays are loaded, because they read every
		// round.
		SetSpritesForMatches();
		
		tournamentCurrentRound = PlayerPrefs.GetInt(tourneyCurrentRoundString, 1);
		// No real round is 0, so ProgressToNextRound does nothing until LoadTournamentLevel
		// records a level in this session.
		currentlyPlayingRound = 0;
		UpdateTournamentItemVisibility();
	}
	
	// Save the tournament progress, even if it's not actively happening at this point
	// this allows the player to change the team they have selected on the tournament menu
	// and not have it reset
	private void SaveTournamentProgress()
	{
		PlayerPrefs.SetInt(tourneyInProgressString, tournamentInProgress ? 1 : 0);
		PlayerPrefs.SetInt(tourneyPlayerTeamString, iPlayerTeam);
		
		PlayerPrefs.SetInt(tourneyQualify1String, qualifierFirstRoundOpponent);
		PlayerPrefs.SetInt(tourneyQualify2String, qualifierSecondRoundOpponent);
		PlayerPrefs.SetInt(tourneyQualify3String, qualifierThirdRoundOpponent);
		
		for(int i = 0; i < tournamentRound1.Length; i++)
		{
			PlayerPrefs.SetInt(tourneyRound1String+i.ToString(), tournamentRound1[i]);
		}
		
		for(int i = 0; i < tournamentRound2.Length; i++)
		{
			PlayerPrefs.SetInt(tourneyRound2String+i.ToString(), tournamentRound2[i]);
		}
		
		for(int i = 0; i < tournamentRound3.Length; i++)
		{
			PlayerPrefs.SetInt(tourneyRound3String+i.ToString(), tournamentRound3[i]);
		}
		
		for(int i = 0; i < tournamentRound4.Length; i++)
		{
			PlayerPrefs.SetInt(tourneyRound4String+i.ToString(), tournamentRound4[i]);
		}
		
		// ProgressToNextRound writes this key on its own; the team and bracket keys are written
		// only here.
		PlayerPrefs.SetInt(tourneyCurrentRoundString, tournamentCurrentRound);
	}
	
	// Load the tournament progress on game start
	void Start () 
	{
		LoadTournamentProgress();
	}

	// Called to determine if this tournament is currently active
	public bool IsTournamentInProgress()
	{
		return (tournamentInProgress);
	}
	
	// Initialize variables for working out the progress of the competition
	void PopulateTeamArrays()
	{
		// list all countries that have a greater chance to avoid high ranking teams in the first round
		// high profile teams - include: USA (0), Brazil (20), Germany (24), England (4), Spain (28), France (18), Argentina (15), South Korea (8), Italy (12), Round Table KRights (5), Japan (14), Dominatrix (27)
		highProfileTeams[0] = 0;	// 0	- USA			// high profile 0
		highProfileTeams[1] = 20;	// 1	- Brazil		// high profile 1
		highProfileTeams[2] = 24;	// 2	- Germany		// high profile 2
		highProfileTeams[3] = 4;	// 3	- England		// high profile 3
		highProfileTeams[4] = 28;	// 4	- Spain			// high profile 4
		highProfileTeams[5] = 18;	// 5	- France		// high profile 5
		highProfileTeams[6] = 15;	// 6	- Argentina		// high profile 6
		highProfileTeams[7] = 8;	// 7	- S. Korea
		highProfileTeams[8] = 12;	// 8	- Italy
		highProfileTeams[9] = 5;	// 9	- KRights
		highProfileTeams[10] = 14;	// 10	- Japan
		highProfileTeams[11] = 27;	// 11	- Dominatrix

		otherTeams[0] = 1;	// Australia		// Other teams
		otherTeams[1] = 2;	// Belgium
		otherTeams[2] = 3;	// B.G.P
		otherTeams[3] = 6;	// Canada
		otherTeams[4] = 7;	// China
		otherTeams[5] = 9;	// Crazy R.
		otherTeams[6] = 10;	// Czech Republic
		otherTeams[7] = 11;	// Greece
		otherTeams[8] = 13;	// India
		otherTeams[9] = 16;	// Mexico
		otherTeams[10] = 17;	// Netherlands
		otherTeams[11] = 19;	// South Africa
		otherTeams[12] = 21;	// Sweden
		otherTeams[13] = 22;	// Turkey
		otherTeams[14] = 23;	// Retro
		otherTeams[15] = 25;	// Pirates
		otherTeams[16] = 26;	// Zombies
		otherTeams[17] = 29;	// Wildstyle
		otherTeams[18] = 30;	// MusicOttawa
		otherTeams[19] = 31;	// Punk

		// weight values: a higher value indicates a team is more likely to be selected; the array is set up to mirror that of countries, with high profile countries towards the top
		for(int i = 0; i < teamWeights.Length; ++i)
		{
			// Other teams keep weight 0, so against any weighted team they get none of the
			// normalised share.
			teamWeights[i] = 0.0f;
		}
		
		// high profile teams have a weight of 0.5; the ordering is to provide an incremental value as things progress through
		for(int i = 0; i < highProfileTeams.Length; ++i)
		{
			teamWeights[highProfileTeams[i]] = 0.5f;
		}
		
		teamWeights[highProfileTeams[0]] = 1.0f;	// 0	(USA) == 1.0
		teamWeights[highProfileTeams[1]] = 0.85f;	// 1	(Brazil) == 0.85
		teamWeights[highProfileTeams[2]] = 0.80f;	// 2	(Germany) == 0.80
		teamWeights[highProfileTeams[3]] = 0.75f;	// 3	(England) == 0.75
		teamWeights[highProfileTeams[4]] = 0.70f;	// 4	(Spain) == 0.70
		teamWeights[highProfileTeams[5]] = 0.65f;	// 5	(France) == 0.65
		teamWeights[highProfileTeams[6]] = 0.60f;	// 6	(Argentina) == 0.60
		teamWeights[highProfileTeams[7]] = 0.55f;	// 7	(S.Korea) == 0.55
		teamWeights[highProfileTeams[8]] = 0.50f;	// 8	(Italy) == 0.50
		teamWeights[highProfileTeams[9]] = 0.45f;	// 9	(KRights) == 0.45
		teamWeights[highProfileTeams[10]] = 0.40f;	// 10	(Japan) == 0.40
		teamWeights[highProfileTeams[11]] = 0.35f;	// 11	(Dominatrix) == 0.35

		// shuffle the team array around so qualifying opponents are random
		ShuffleTeamArray(highProfileTeams);
		ShuffleTeamArray(otherTeams);

		// park the player's team in the unused first slot of the other teams so it isn't drawn twice
		for(int i = 1; i < otherTeams.Length; i++)
		{
			// BuildTournamentProgression never draws otherTeams[0], so moving the player there
			// keeps them out of the bracket. Nothing moves if the player is already at 0 or is a
			// high-profile team.
			if(otherTeams[i] == iPlayerTeam)
			{
				otherTeams[i] = otherTeams[0];
				otherTeams[0] = iPlayerTeam;
				break;
			}
		}

		// now place the player-selected one into the array; it should be the first team (position 0) unless the player selected that team
		for(int i = 0; i < highProfileTeams.Length; i++)
		{
			// Index 11 is the only high-profile slot never drawn: 0-2 are qualifiers, 3 is the
			// first knockout opponent and 4-10 fill the other seven pairs. Parking the player
			// there stops them being drawn as their own opponent.
			if(highProfileTeams[i] == iPlayerTeam)
			{
				if(i < highProfileTeams.Length -1)	// don't swap the last element with anything in case it's the team the player selected, it puts it back in its original place
				{
					int otherTableIndex = highProfileTeams.Length -1; // fetch the last element
					int tempSwap = highProfileTeams[otherTableIndex];
					highProfileTeams[otherTableIndex] = iPlayerTeam;
					highProfileTeams[i] = tempSwap;
				}
				break;
			}
		}

		// now place the USA elsewhere in the list, unless the player selected USA (in which case swap it with the last element in the list
		if(iPlayerTeam != 0) // USA, so it should not be across in the lists
		{
			for(int i = 0; i < highProfileTeams.Length; i++)
			{
				if(highProfileTeams[i] == 0)
				{
					// Any index below 8 would make USA a qualifier, the first knockout opponent,
					// or a team in round-one slots 2-9.
					if(i < 8) // first actual round team slot
					{
						// Integer Random.Range(8, 10) yields 8 or 9, which become round-one slots
						// 10 or 12. Those feed round-three slots 2 or 3, so USA can only meet the
						// player in round 7.
						int otherTableIndex = Random.Range(8, highProfileTeams.Length-2); // skip moving the USA to the last position because the player could have selected it
						int tempSwap = highProfileTeams[otherTableIndex];
						highProfileTeams[otherTableIndex] = 0;
						highProfileTeams[i] = tempSwap;
					}
					break;
				}
			}
		}
	}
	
	// randomizes the an integer array provided as input
	void ShuffleTeamArray(int [] teams)
	{
		// Fisher-Yates shuffle: the integer Random.Range excludes its max, so the swap target
		// always lies in i..Length-1.
		for(int i = 0; i < teams.Length; i++)
		{
			int tempSwap = teams[i];
			int randomTarget = Random.Range(i, teams.Length);
			teams[i] = teams[randomTarget];
			teams[randomTarget] = tempSwap;
		}
	}

	// builds the competition
	private void BuildTournamentProgression()
	{
		// add the qualifying opponents (first clue is that they also follow the high profile master team order
		qualifierFirstRoundOpponent = highProfileTeams[0];
		qualifierSecondRoundOpponent = highProfileTeams[1];
		qualifierThirdRoundOpponent = highProfileTeams[2];

		// Round one draws high-profile indices 4-10 and other-team indices 1-7, one of each per
		// pair. Indices 0-3 are used above and otherTeams[0] is skipped.
		int highTeamArrayIndex = 4; // item 1 is USA/player country in round 1
		int otherTeamIndex = 1; // item 0 is always gonna be the player country if they select the non-USA team on init
		
		tournamentRound1[0] = iPlayerTeam;	// the player country is always at the first slot
		tournamentRound1[1] = highProfileTeams[3]; // the second slot is one of the high profile teams, and always favourable to the player

		// build round one of the tournament
		for(int i = 2; i < tournamentRound1.Length; i+=2)
		{
			tournamentRound1[i] = highProfileTeams[highTeamArrayIndex++]; // from the remaining 'high' priority teams, assign one to each matching each of the whole numbers
			tournamentRound1[i+1] = otherTeams[otherTeamIndex++]; // from the 'regular' priority teams, assign one to each matching each of the whole numbers
		}

		// build round two - team 0 is always the player team
		tournamentRound2[0] = iPlayerTeam;

		float team1Factor, team2Factor, sum, rand;
		
		// The winner of the pair in round-one slots 2k and 2k+1 takes round-two slot k. k starts
		// at 1 because pair 0 is the player's own match.
		for(int i = 1; i < tournamentRound2.Length; i++)
		{
			// collect the weight scores for the two teams from round 1
			team1Factor = teamWeights[tournamentRound1[i*2]];
			team2Factor = teamWeights[tournamentRound1[i*2+1]];
			sum = team1Factor + team2Factor;
			
			// Both weights are near zero here, so the first team advances and the division below
			// is never reached. A high-profile team against a zero-weight team gets a share of
			// 1.0.
			if(sum < 0.01f)	// float comparison should use a small number like this to determine rough representation of zero
			{
				// both teams are not well defined, just give team 1 the win
				tournamentRound2[i] = tournamentRound1[i*2];
			}
			else
			{
				// make a percentage based on weights, use a normalized value
				team1Factor /= sum;
				// Example: Brazil (0.85) against England (0.75) gives a sum of 1.6, so Brazil
				// advances when rand < 0.85 / 1.6 ≈ 0.53.
				team2Factor /= sum;
				
				// generate a random float, if it's past the first teams weight percentage, give the win to the second team
				rand = Random.Range(0.0f, 1.0f);
				if(rand < team1Factor)
				{
					tournamentRound2[i] = tournamentRound1[i*2];
				}
				else
				{
					tournamentRound2[i] = tournamentRound1[i*2+1];
				}
			}
		}
		 
		// build round three
		tournamentRound3[0] = iPlayerTeam;

		// This is the same scheme one level up: round-three slot k comes from round-two slots 2k
		// and 2k+1.
		for(int i = 1; i < tournamentRound3.Length; i++)
		{
			// collect the weight scores for the two teams from round 2
			team1Factor = teamWeights[tournamentRound2[i*2]];
			team2Factor = teamWeights[tournamentRound2[i*2+1]];
			sum = team1Factor + team2Factor;
			
			if(sum < 0.01f)
			{
				// both teams are not well defined, just give team 1 the win
				tournamentRound3[i] = tournamentRound2[i*2];
			}
			else
			{
				// make a percentage based on weights, use a normalized value
				team1Factor /= sum;
				team2Factor /= sum;
				
				// generate a random float, if it's past the first teams weight percentage, give the win to the second team
				rand = Random.Range(0.0f, 1.0f);
				if(rand < team1Factor)
				{
					tournamentRound3[i] = tournamentRound2[i*2];
				}
				else
				{
					tournamentRound3[i] = tournamentRound2[i*2+1];
				}
			}
		}
		
		// build round four
		tournamentRound4[0] = iPlayerTeam;

		// collect the weight scores for the two teams from round 3
		float team3Factor = teamWeights[tournamentRound3[2]];
		float team4Factor = teamWeights[tournamentRound3[3]];
		float sum2 = team3Factor + team4Factor;
		
		if(sum2 < 0.001f)
		{
			// both teams are not well defined, just give team 1 the win
			tournamentRound4[1] = tournamentRound3[2];
		}
		else
		{
			// make a percentage based on weights, use a normalized value
			team3Factor /= sum2;
			team4Factor /= sum2;
			
			// generate a random float, if it's past the first teams weight percentage, give the win to the second team
			float rand2 = Random.Range(0.0f, 1.0f);
			if(rand2 < team3Factor)
			{
				tournamentRound4[1] = tournamentRound3[2];
			}
			else
			{
				tournamentRound4[1] = tournamentRound3[3];
			}
		}
	}
	
	// synchronises the sprite images with the country listed as the opponent opponent game object
	private void SetSpritesForMatches()
	{
		// For each sprite game object (UI image holder), swap it for the appropriate flag icon index matching the country associated with the object
		if(GameSession.GetInstance() == null)
		{
			// Without a GameSession, every flag keeps its previous sprite.
			Debug.LogError("No GameSession to retrieve flag sprites from!");
			return;
		}
		
		// Each sprite array needs at least two entries. Index 0 shows the first team of the match
		// and index 1 the second.
		qualifierSprites1[0].sprite = GameSession.GetInstance().GetSpriteForCountry(iPlayerTeam);
		qualifierSprites1[1].sprite = GameSession.GetInstance().GetSpriteForCountry(qualifierFirstRoundOpponent);
		qualifierSprites2[0].sprite = GameSession.GetInstance().GetSpriteForCountry(iPlayerTeam);
		qualifierSprites2[1].sprite = GameSession.GetInstance().GetSpriteForCountry(qualifierSecondRoundOpponent);
		qualifierSprites3[0].sprite = GameSession.GetInstance().GetSpriteForCountry(iPlayerTeam);
		qualifierSprites3[1].sprite = GameSession.GetInstance().GetSpriteForCountry(qualifierThirdRoundOpponent);
		
		tourneySprites1_1[0].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound1[0]);
		tourneySprites1_1[1].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound1[1]);
		tourneySprites1_2[0].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound1[2]);
		tourneySprites1_2[1].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound1[3]);
		tourneySprites1_3[0].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound1[4]);
		tourneySprites1_3[1].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound1[5]);
		tourneySprites1_4[0].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound1[6]);
		tourneySprites1_4[1].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound1[7]);
		tourneySprites1_5[0].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound1[8]);
		tourneySprites1_5[1].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound1[9]);
		tourneySprites1_6[0].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound1[10]);
		tourneySprites1_6[1].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound1[11]);
		tourneySprites1_7[0].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound1[12]);
		tourneySprites1_7[1].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound1[13]);
		tourneySprites1_8[0].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound1[14]);
		tourneySprites1_8[1].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound1[15]);

		tourneySprites2_1[0].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound2[0]);
		tourneySprites2_1[1].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound2[1]);
		tourneySprites2_2[0].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound2[2]);
		tourneySprites2_2[1].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound2[3]);
		tourneySprites2_3[0].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound2[4]);
		tourneySprites2_3[1].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound2[5]);
		tourneySprites2_4[0].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound2[6]);
		tourneySprites2_4[1].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound2[7]);

		tourneySprites3_1[0].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound3[0]);
		tourneySprites3_1[1].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound3[1]);
		tourneySprites3_2[0].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound3[2]);
		tourneySprites3_2[1].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound3[3]);

		tourneySprites4_1[0].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound4[0]);
		tourneySprites4_1[1].sprite = GameSession.GetInstance().GetSpriteForCountry(tournamentRound4[1]);
	}
	
	// Called when a tournament is completed (won / lost) - delete save data to reset progress on tournament
	public void ResetTournament()
	{
		// Fetch the player's country here since we don't want to reset it after progression
		// if reset occurs, reset the starting correct
		iPlayerTeam = 0;
		// Team 0 is the fallback when there is no GameSession.
		if(GameSession.GetInstance() != null)
		{
			iPlayerTeam = GameSession.GetInstance().GetPlayerCountry();
		}
		
		// initialize the tournament structures
		PopulateTeamArrays();
		// PopulateTeamArrays must run first, because it fills, shuffles and places the player in
		// the pools this call reads.
		BuildTournamentProgression();
		
		// now set the sprite objects to be flags based on
		SetSpritesForMatches();
		
		// only the first match is unlocked; the other rounds are unlocked as you beat each one
		tournamentCurrentRound = 1;
		// After a reset the tournament is not in progress; only LoadTournamentLevel sets the flag
		// again.
		tournamentInProgress = false;
		
		// reset the save data for ALL tournament-related keys since we have set this tournament to be un-started
		SaveTournamentProgress();
		UpdateTournamentItemVisibility();
	}
	
	// Set a list of passed in sprite renderers visible or invisible - used to lock out matches until progress is made by user
	void SetSpriteRenderListVisibility(SpriteRenderer[] spriteRendererList, bool bVisible)
	{
		for(int i = 0; i < spriteRendererList.Length; ++i)
		{
			SpriteRenderer lObj = spriteRendererList[i];
			// Null entries are skipped, so arrays may hold unassigned slots.
			if(lObj == null) { continue; }
			lObj.enabled = bVisible;
		}
	}
	
	// Iterate through the match list and restrict the user to a select number of games
	// The user can only play if it is unlocked (by default, only the first qualifier game is unlocked)
	void UpdateTournamentItemVisibility()
	{
		// qualifierSprites1 is never hidden, which keeps round 1 always open.
		SetSpriteRenderListVisibility(qualifierSprites2, tournamentCurrentRound >= 2);
		SetSpriteRenderListVisibility(qualifierSprites3, tournamentCurrentRound >= 3);
		
		// All eight round-one matches open together at round 4.
		SetSpriteRenderListVisibility(tourneySprites1_1, tournamentCurrentRound >= 4);
		SetSpriteRenderListVisibility(tourneySprites1_2, tournamentCurrentRound >= 4);
		SetSpriteRenderListVisibility(tourneySprites1_3, tournamentCurrentRound >= 4);
		SetSpriteRenderListVisibility(tourneySprites1_4, tournamentCurrentRound >= 4);
		SetSpriteRenderListVisibility(tourneySprites1_5, tournamentCurrentRound >= 4);
		SetSpriteRenderListVisibility(tourneySprites1_6, tournamentCurrentRound >= 4);
		SetSpriteRenderListVisibility(tourneySprites1_7, tournamentCurrentRound >= 4);
		SetSpriteRenderListVisibility(tourneySprites1_8, tournamentCurrentRound >= 4);
		
		SetSpriteRenderListVisibility(tourneySprites2_1, tournamentCurrentRound >= 5);
		SetSpriteRenderListVisibility(tourneySprites2_2, tournamentCurrentRound >= 5);
		SetSpriteRenderListVisibility(tourneySprites2_3, tournamentCurrentRound >= 5);
		SetSpriteRenderListVisibility(tourneySprites2_4, tournamentCurrentRound >= 5);
		
		SetSpriteRenderListVisibility(tourneySprites3_1, tournamentCurrentRound >= 6);
		SetSpriteRenderListVisibility(tourneySprites3_2, tournamentCurrentRound >= 6);
		
		SetSpriteRenderListVisibility(tourneySprites4_1, tournamentCurrentRound >= 7);
		
		// each level also has a locked icon attached, so lock them out if they haven't unlocked their blockout
		for(int i = 1; i < roundLockIcons.Length; ++i) // start with the second level (first are unlocked by default)
		{
			SpriteRenderer lockObj = roundLockIcons[i];
			if(lockObj == null) { continue; }
			// Icon i belongs to level i+1 and shows while that level is locked. Example: at round
			// 3, icons 3-6 (levels 4-7) are shown.
			lockObj.enabled = tournamentCurrentRound < (i+1);
		}
	}
	
	// Progresses the tournament if the player beat the last round
	// Current design is to allow the player to proceed if they have scored greater than zero goals in the game (ATM)
	public void ProgressToNextRound()
	{
		// while it's in progress, check to see if the 
		if(currentlyPlayingRound == tournamentCurrentRound)
		{
			// check for a win
			bool beatRound = false;
			
			if(SaveGameSystem.GetInstance() != null)
			{
				int goalsScored = 0;
				// Level records are 0-based, so round n reads record n-1.
				SaveGameSystem.GetInstance().GetLevelRecordInformation(currentlyPlayingRound-1, out goalsScored);
				// Any goal counts as a win. Without a SaveGameSystem, nothing advances.
				if(goalsScored > 0)
				{
					beatRound = true;
				}
			}

			if(beatRound)
			{
				// progress the level
				tournamentCurrentRound++;
				PlayerPrefs.SetInt(tourneyCurrentRoundString, tournamentCurrentRound);
				UpdateTournamentItemVisibility();
			}
		}
	}
	
	// Swaps the game session opponent for the player to be the country expected at the given round
	private void SetOppositionTeamFromRound(int iRound)
	{
		GameSession gameSession = GameSession.GetInstance();
		if(gameSession == null)
		{
			return;
		}
		
		if(iRound == 1)
		{
			gameSession.SetOpponentCountry(qualifierFirstRoundOpponent);
		}
		else if(iRound == 2)
		{
			gameSession.SetOpponentCountry(qualifierSecondRoundOpponent);
		}
		else if(iRound == 3)
		{
			gameSession.SetOpponentCountry(qualifierThirdRoundOpponent);
		}
		else if(iRound == 4)
		{
			gameSession.SetOpponentCountry(tournamentRound1[1]);
		}
		else if(iRound == 5)
		{
			gameSession.SetOpponentCountry(tournamentRound2[1]);
		}
		else if(iRound == 6)
		{
			gameSession.SetOpponentCountry(tournamentRound3[1]);	
		}
		else if(iRound == 7)
		{
			gameSession.SetOpponentCountry(tournamentRound4[1]);
		}
	}
	
	///////
	//	Called by the tournament select menu to fetch a particular level in the tournament
	///////
	public void LoadTournamentLevel(int iTournamentLevel)
	{
		// Valid levels are 1-7, matching the seven tournamentLevelNames entries at index level-1.
		if(iTournamentLevel < 1 || iTournamentLevel > 7)
		{
			Debug.LogError("Invalid tournament level specified");
			return;
		}
		
		// Don't let the user play levels which are locked
		if(iTournamentLevel > tournamentCurrentRound)
		{
			return;
		}
		
		// if the tutorial is not complete, don't let the player start that level up
		if(iTournamentLevel == 1)
		{
			// Level 1 requires tutorial step 4, the same step TournamentSelect checks with its
			// default of 5.
			if(SaveGameSystem.GetInstance() == null || ! SaveGameSystem.GetInstance().IsTutorialComplete(4))
			{
				return;
			}
		}
		
		string strLevelToLoad = tournamentLevelNames[iTournamentLevel-1];
		
		if(strLevelToLoad == string.Empty)
		{
			return;
		}
		
		// Swap out the team that the user is playing against, based on the clicked level
		SetOppositionTeamFromRound(iTournamentLevel);
		
		// store this level as indicating the one playing currently
		// so that if it's won, we can search the save data
		// for the current level having it's highest score being greater than zero goals to indicate a win
		currentlyPlayingRound = iTournamentLevel;
		
		tournamentInProgress = true;
		// This is written before the scene change. The flag makes the next load keep this bracket
		// instead of drawing a new one.
		PlayerPrefs.SetInt(tourneyInProgressString, 1);
		
		Application.LoadLevel(strLevelToLoad);
		
		// make sure the menu camera is off when the other level loads, because the main material control for MenuBackground
		// can turn black during the overlay if two cameras overlap
		if(GameSession.GetInstance() != null)
		{
			GameSession.GetInstance().DisableMenuCamera();
		}
	}
}
