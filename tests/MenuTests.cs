/*
 * Exercises menu buttons and GameSession's menu side: splash and intro view moves,
 * tutorial-complete markers, sublevel and tutorial loads, and what switching the menu camera off
 * and on does to music, lightmaps and ads. Buttons are pressed by sending OnMouseDown with
 * SendMessage. Loads, sounds, warnings and ads are checked through lines the Level harness prints.
 * Tutorial numbers on components count from 1, while SaveGameSystem's tutorial indices count from
 * 0, as the assertions pair them.
 */
using UnityEngine;
using Xunit;

// Job 15: the menus and the game session's side of them.
public class MenuTests
{
	/// <summary>
	/// Adds a component of type T on a new object with the given name, for objects that act as
	/// buttons.
	/// </summary>
	static T Button<T>(string name) where T : Component
	{
		return Level.Add<T>(name);
	}

	[Fact]
	public void SplashIntroTutorialMarksAndLevelButtons()
	{
		using (Level level = new Level())
		{
			Level.Add<SaveGameSystem>("SaveGameSystem");
			GameSession game = Level.Add<GameSession>("GameSession");
			game.menuCamera = Level.Add<Camera>("MenuCamera");
			Transform view = new GameObject("MenuView").transform;
			SplashScreenScript splash = Level.Add<SplashScreenScript>("Splash");
			splash.target = view;
			splash.cameraOffset = new Vector3(0f, 0f, 5f);
			splash.menuMusicSFX = Level.Clip("music");
			UI_Intro intro = Button<UI_Intro>("PlayButton");
			intro.target = view;
			intro.cameraOffset = new Vector3(0f, 10f, 0f);
			intro.audioSFX = Level.Clip("click");
			GameObject hidden = Level.Add<HideIfTutorialComplete>("Lock").gameObject;
			hidden.GetComponent<HideIfTutorialComplete>().tutorialLevelNum = 1;
			ShowIfTutorialComplete tick = Level.Add<ShowIfTutorialComplete>("Tick");
			tick.tutorialLevelNum = 1;
			tick.gameObject.AddComponent<SpriteRenderer>().enabled = false;

			// The view is still at the origin at 2.9 s and moved by 3.1 s, so the splash waits
			// between those times.
			level.Run(2.9f);
			Assert.Equal(Vector3.zero, view.position);
			level.Run(0.2f);
			Assert.Equal(new Vector3(0f, 0f, 5f), view.position);
			Assert.True(level.Printed("[sound] music at"));
			// The intro adds its offset to where the splash left the view: (0, 0, 5) + (0, 10, 0)
			// gives (0, 10, 5).
			intro.gameObject.SendMessage("OnMouseDown");
			Assert.Equal(new Vector3(0f, 10f, 5f), view.position);
			Assert.True(level.Printed("[sound] click at"));

			Assert.True(hidden.activeSelf);
			// Index 0 is tutorial 1 by the components' count, so the lock hides and the tick shows
			// after one frame.
			SaveGameSystem.GetInstance().SetTutorialComplete(0);
			level.Run(0.05f);
			Assert.False(hidden.activeSelf);
			Assert.True(tick.GetComponent<SpriteRenderer>().enabled);

			Button<LoadSublevel>("CarnivalButton").sublevelName = "carnival";
			GameObject.Find("CarnivalButton").SendMessage("OnMouseDown");
			Assert.True(level.Printed("[level] load carnival"));
			// Loading a sublevel also switches off the menu camera.
			Assert.False(game.menuCamera.enabled);
			Button<LoadTutorialLevel>("Tutorial2Button").tutorialNumber = 2;
			GameObject.Find("Tutorial2Button").SendMessage("OnMouseDown");
			// Tutorial 2 loads the level name with a two-digit number.
			Assert.True(level.Printed("[level] load training02"));
		}
	}

	[Fact]
	public void TutorialLevelNeedsAValidNumberAndThePreviousTutorial()
	{
		using (Level level = new Level())
		{
			LoadTutorialLevel button = Button<LoadTutorialLevel>("TutorialButton");
			button.gameObject.SendMessage("OnMouseDown");
			// A button left at its default number is rejected with a warning.
			Assert.True(level.Printed("[warning] Invalid tutorialNumber specified"));
			button.tutorialNumber = 3;
			button.gameObject.SendMessage("OnMouseDown");
			// Tutorial 3 stays blocked until index 1, which is tutorial 2, is complete.
			Assert.False(level.Printed("[level] load"));
			SaveGameSystem.GetInstance().SetTutorialComplete(1);
			button.gameObject.SendMessage("OnMouseDown");
			Assert.True(level.Printed("[level] load training03"));
		}
	}

	[Fact]
	public void GameSessionSwitchesTheMenuCameraPlaysMusicKeepsLightmapsAndShowsAdsSparingly()
	{
		using (Level level = new Level())
		{
			GameSession game = Level.Add<GameSession>("GameSession");
			// The AudioListener sits on the camera's object, and both are switched together.
			game.menuCamera = Level.Add<AudioListener>("MenuCamera").gameObject.AddComponent<Camera>();
			game.menuMusicSFX = Level.Clip("menu-music");
			LightmapSettings.lightmaps = new[] { new LightmapData() };
			level.Run(0.1f);

			game.DisableMenuCamera();
			Assert.False(game.IsInMenu() || game.menuCamera.enabled || game.menuCamera.GetComponent<AudioListener>().enabled);
			// While out of the menu, lightmaps cleared from outside stay empty. Returning to the
			// menu brings back the one that was kept.
			LightmapSettings.lightmaps = new LightmapData[0];
			level.Run(0.1f);
			Assert.Empty(LightmapSettings.lightmaps);

			game.EnableMenuCamera();
			Assert.True(game.IsInMenu() && game.menuCamera.enabled && game.menuCamera.GetComponent<AudioListener>().enabled);
			// Menu music is not played by 0.4 s after the camera returns, and plays once by 0.6 s.
			level.Run(0.4f);
			Assert.False(level.Printed("menu-music"));
			level.Run(0.2f);
			Assert.Equal(1, level.Count("[sound] menu-music"));
			Assert.Single(LightmapSettings.lightmaps);
			Assert.False(level.Printed("[ad]"));

			// After 120 s, two menu returns in a row show only one ad, and the earlier return
			// showed none.
			level.Run(120f);
			game.EnableMenuCamera();
			game.EnableMenuCamera();
			Assert.Equal(1, level.Count("[ad] shown"));
		}
	}
}
