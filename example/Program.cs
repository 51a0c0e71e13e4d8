// The game's start: plays the engine's part for one tournament level of Kickups.
// It builds what the level's scene holds, runs its frames, taps the screen as a player would
// and delivers the physics engine's contacts: the floor, the back wall and the triggers.
using System;
using System.Collections.Generic;
using UnityEngine;

static class Program
{
	static LevelSession session;
	static Ball ball;
	static GameObject floor;
	static GameObject wall;
	static readonly List<GameObject> triggers = new List<GameObject>();
	static readonly HashSet<GameObject> entered = new HashSet<GameObject>();

	static void Main()
	{
		// they persist across levels
		new GameObject("SaveGameSystem").AddComponent<SaveGameSystem>();
		GameSession game = Make<GameSession>("GameSession", Vector3.zero);
		game.menuMusicSFX = new AudioClip { name = "menu-music" };

		session = Make<LevelSession>("LevelSession", Vector3.zero);
		session.kickupLabel = Make<TextMesh>("KickupLabel", Vector3.zero);
		session.timeLabel = Make<TextMesh>("TimeLabel", Vector3.zero);
		session.goalLabel = Make<TextMesh>("GoalLabel", Vector3.zero);
		session.finalWhistleSFX = new AudioClip { name = "final-whistle" };

		Transform returnLine = new GameObject("ReturnLine").transform;
		ball = Make<Rigidbody>("Ball", new Vector3(0f, 2f, 0f)).gameObject.AddComponent<Ball>();
		ball.rigidbody.mass = 5f;
		ball.gameObject.AddComponent<BoxCollider>();
		ball.gameObject.AddComponent<MeshRenderer>();
		ball.gameObject.layer = LayerMask.NameToLayer("Ball");
		ball.returnWindowTarget = returnLine;
		ball.wallSFX = new AudioClip { name = "wall" };

		CamCtrl follow = Make<CamCtrl>("Main Camera", new Vector3(0f, 3f, -12f));
		follow.gameObject.AddComponent<Camera>();
		follow.gameObject.tag = "MainCamera";
		follow.target = ball.transform;

		floor = Make<BoxCollider>("Floor", new Vector3(0f, -0.5f, 10f), new Vector3(40f, 1f, 60f)).gameObject;
		floor.tag = "Floor";
		floor.layer = LayerMask.NameToLayer("FloorHeightGeometry");
		floor.AddComponent<TrackFloorHeight>().TraceOriginZ = returnLine;
		wall = Make<BoxCollider>("Wall", new Vector3(0f, 10f, 25f), new Vector3(40f, 20f, 1f)).gameObject;
		wall.tag = "Wall";

		Trigger<SetCheckpoint>("Checkpoint", new Vector3(0f, 2f, 0f), new Vector3(2f, 2f, 2f));
		Trigger<Flag>("Flag", new Vector3(0f, 4f, 10f), new Vector3(6f, 12f, 2f));
		EndOfLevel end = Trigger<EndOfLevel>("EndOfLevel", new Vector3(0f, 6f, 18f), new Vector3(10f, 16f, 2f));
		end.camera = follow;
		end.newCameraTarget = new GameObject("EndCameraTarget").transform;
		end.completingTournamentLevel = true;
		end.tournamentLevelNumber = 1;
		EndOfLevelStatsDisplay stats = Make<EndOfLevelStatsDisplay>("EndStats", Vector3.zero);
		stats.scoreLabel = Make<TextMesh>("ScoreLabel", Vector3.zero);
		stats.multiplierLabel = Make<TextMesh>("MultiplierLabel", Vector3.zero);
		stats.bestScoreLabel = Make<TextMesh>("BestScoreLabel", Vector3.zero);
		stats.newHighScoreLabel = Make<TextMesh>("NewHighScoreLabel", Vector3.zero);
		stats.gameObject.SetActive(false);
		end.endStatsDisplay = stats;

		// three kickups as the ball comes down, then a kick over the flag toward the wall
		for (int i = 0; i < 3; i++)
		{
			Play(() => ball.transform.position.y < 1.5f && ball.rigidbody.velocity.y < 0f);
			Tap(-150f);
			Show();
		}
		Play(() => ball.transform.position.y < 1.5f && ball.rigidbody.velocity.y < 0f);
		Tap(150f);
		Play(() => session.IsLevelComplete());
		Show();

		// the stats count the score up after their delay
		for (int frame = 0; frame < 7 * 60; frame++)
		{
			Frame();
		}
		Console.WriteLine("score " + stats.scoreLabel.text + " | best score " + stats.bestScoreLabel.text + " | " + stats.newHighScoreLabel.text);
	}

	static T Make<T>(string name, Vector3 position, Vector3 scale = default(Vector3)) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		if (scale != Vector3.zero) go.transform.localScale = scale;
		return go.AddComponent<T>();
	}

	// a trigger box that the kick's ray passes through
	static T Trigger<T>(string name, Vector3 position, Vector3 scale) where T : Component
	{
		T script = Make<T>(name, position, scale);
		script.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		script.gameObject.layer = LayerMask.NameToLayer("IgnoreInputRaycast");
		triggers.Add(script.gameObject);
		return script;
	}

	// frames until the condition holds
	static void Play(Func<bool> until)
	{
		while (!until())
		{
			Frame();
		}
	}

	// a tap that many pixels above (or below) the ball on screen
	static void Tap(float pixelsAboveBall)
	{
		Vector3 seen = Camera.main.WorldToViewportPoint(ball.transform.position);
		Host.Tap(seen.x * Screen.width, seen.y * Screen.height + pixelsAboveBall);
		Frame();
	}

	static void Show()
	{
		Console.WriteLine("kickups " + session.kickupLabel.text + " | goals " + session.goalLabel.text + " | time " + session.timeLabel.text);
	}

	// one frame, then the physics engine's contacts: the ball bounces off the floor and the wall
	static void Frame()
	{
		Host.Frame(1f / 60f);
		Rigidbody body = ball.rigidbody;
		Vector3 p = ball.transform.position;
		Vector3 v = body.velocity;
		if (p.y < 0.5f && v.y < 0f)
		{
			body.velocity = new Vector3(v.x, -0.5f * v.y, v.z);
			ball.gameObject.SendMessage("OnCollisionEnter", new Collision(floor));
		}
		if (p.z > 24f && v.z > 0f)
		{
			body.velocity = new Vector3(v.x, v.y, -0.5f * v.z);
			ball.gameObject.SendMessage("OnCollisionEnter", new Collision(wall));
		}
		foreach (GameObject trigger in triggers)
		{
			Vector3 d = p - trigger.transform.position;
			Vector3 half = trigger.transform.localScale * 0.5f;
			bool inside = Math.Abs(d.x) < half.x && Math.Abs(d.y) < half.y && Math.Abs(d.z) < half.z;
			if (inside && entered.Add(trigger)) trigger.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
			if (!inside) entered.Remove(trigger);
		}
	}
}
