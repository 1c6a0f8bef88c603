/*
 * Tests of the heart, HUD, pause panel and tutorials. Each one loads the scene and acts on it by
 * setting manager statics, calling a heart method, queuing a key or sending a button message. It
 * then runs frames and checks components reached through the returned scene. Statics outlast a
 * test, so tests clear TutorialManager.Shown or restore KongregateManager.Enable themselves.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each test loads the example's scene and drives it as the game does. The game's state is static,
// so the tests stay in this one class, which xunit runs one test at a time.
public class GameTests
{
	/// <summary>
	/// Frame count taken as one second, so waits read as multiples of seconds.
	/// </summary>
	private const int SECOND = 60;

	/// <summary>
	/// Collects the particle systems of live copies named Particles(Clone), the name Unity gives
	/// instantiated copies, so tests can count and order bursts.
	/// </summary>
	private static ParticleSystem[] Bursts()
	{
		return GameObject.all.Where(o => o.name == "Particles(Clone)").Select(o => o.GetComponent<ParticleSystem>()).ToArray();
	}

	/// <summary>
	/// Enters pause, or resumes when already paused.
	/// </summary>
	private static void Pause()
	{
		Scene.Send("OnPauseClick");
	}

	[Fact]
	public void HeartBeatMovesPointsInAndOut()
	{
		Scene scene = Scene.Load();
		// Two frames run first so the starting distance is taken after the first updates.
		Scene.Frames(2);
		Transform point = scene.heart.polygon.objects[0].transform;
		float start = point.position.magnitude;
		float nearest = start;
		float farthest = start;
		// Four seconds track the point's least and greatest distance from the origin; the beat
		// must pull it at least 0.01 inward and push it past its start.
		for(int i = 0; i < 4 * SECOND; i++)
		{
			Scene.Frames(1);
			nearest = System.Math.Min(nearest, point.position.magnitude);
			farthest = System.Math.Max(farthest, point.position.magnitude);
		}
		Assert.True(nearest < start - 0.01f && farthest > start);
	}

	[Fact]
	public void HeartGlidesOntoNewShapeAndShowsShapeTutorial()
	{
		Scene scene = Scene.Load();
		// Cleared because a tutorial already in Shown is not shown again.
		TutorialManager.Shown.Clear();
		Scene.Frames(2);
		// Unlocking a second shape and picking id 1 starts the change: Changing after one frame,
		// Normal again a second later.
		PolygonManager.UnlockedPolygons = 2;
		PolygonManager.CurrentHeartId = 1;
		Scene.Frames(1);
		Assert.Equal(HeartState.Changing, scene.heart.currentState);
		Scene.Frames(SECOND);
		PolygonPoint point = scene.heart.polygon.objects[0];
		Assert.Equal(HeartState.Normal, scene.heart.currentState);
		// Corner 0 must end within 0.05 of the new shape's corner 0 and be joined to corner 2.
		Assert.True(Vector3.Distance(PolygonManager.GetPolygon(1).objects[0].transform.position, point.transform.position) < 0.05f);
		Assert.Same(scene.heart.polygon.objects[2], point.Target);
		Assert.Equal(TutorialType.Level01_SHAPE, TutorialManager.Showing);
	}

	[Fact]
	public void HeartTakesHeartThenDeathColours()
	{
		Scene scene = Scene.Load();
		// Two seconds let the colours settle before exact comparison.
		Scene.Frames(2 * SECOND);
		Assert.Equal(ColorsManager.CurrentHeartColor, scene.heart.polygon.renderer.material.color);
		Assert.Equal(ColorsManager.CurrentHeartColor, scene.heart.particles1.startColor);
		// Zero health switches the shape, both particle systems and the first system's material to
		// the death look; the second system's start size must be 0.5.
		GameManager.Health = 0;
		Scene.Frames(2 * SECOND);
		Assert.Equal(ColorsManager.GetDeathColor(), scene.heart.polygon.renderer.material.color);
		Assert.Equal(ColorsManager.GetDeathParticlesColor(), scene.heart.particles2.startColor);
		Assert.Same(scene.heart.deathParticlesMaterial, scene.heart.particles1.renderer.material);
		Assert.Equal(0.5f, scene.heart.particles2.startSize);
	}

	[Fact]
	public void HitShakesCameraPlaysSoundAndShrinksHeart()
	{
		Scene scene = Scene.Load();
		ProjectManager.SoundOn = true;
		// Read before the hit so the shake and its return can be checked against it.
		Vector3 rest = scene.camera.localPosition;
		scene.heart.OnHeartHit();
		// After half a second the camera has moved, the sound is playing, the heart is below 0.9
		// and scaleControl is above 1.1. Three seconds later all are back within 0.01.
		Scene.Frames(SECOND / 2);
		Assert.NotEqual(rest, scene.camera.localPosition);
		Assert.True(scene.hitSound.isPlaying);
		Assert.True(scene.heart.transform.localScale.x < 0.9f);
		Assert.True(scene.scaleControl.transform.localScale.x > 1.1f);
		Scene.Frames(3 * SECOND);
		Assert.Equal(rest, scene.camera.localPosition);
		Assert.True(scene.heart.transform.localScale.x > 0.99f);
		Assert.True(scene.scaleControl.transform.localScale.x < 1.01f);
	}

	[Fact]
	public void GoodHitBurstsInHeartColourAndShowsFirstScoreTutorial()
	{
		Scene scene = Scene.Load();
		TutorialManager.Shown.Clear();
		scene.heart.OnHeartGoodHit();
		// Single fails on zero or several bursts, so the hit must make exactly one.
		Assert.Equal(ColorsManager.CurrentHeartColor, Bursts().Single().startColor);
		Assert.Equal(TutorialType.Level01_FIRST_SCORE, TutorialManager.Showing);
	}

	[Fact]
	public void DeathBurstsOnceAndWinGrowsTheHeart()
	{
		Scene scene = Scene.Load();
		GameManager.Health = 0;
		// Death must leave exactly one burst, in the death colour and material.
		Scene.Frames(2);
		ParticleSystem death = Bursts().Single();
		Assert.Equal(ColorsManager.GetDeathParticlesColor(), death.startColor);
		Assert.Same(scene.heart.deathParticlesMaterial, death.renderer.material);

		// A second load starts the win case from a fresh scene.
		scene = Scene.Load();
		LevelManager.Finished = true;
		Scene.Frames(1);
		Assert.Equal(HeartState.WinChange, scene.heart.currentState);
		// Six seconds take the heart from WinChange to Win, grown past 1.55 along with
		// scaleControl. They also leave two bursts: win particles colour first, then win colour.
		Scene.Frames(6 * SECOND);
		Assert.Equal(HeartState.Win, scene.heart.currentState);
		Assert.True(scene.heart.transform.localScale.x > 1.55f);
		Assert.True(scene.scaleControl.transform.localScale.x > 1.55f);
		Assert.Equal(ColorsManager.GetWinColor(), scene.heart.polygon.renderer.material.color);
		Assert.Equal(new[] { ColorsManager.GetWinParticlesColor(), ColorsManager.GetWinColor() }, Bursts().Select(b => b.startColor));
	}

	[Fact]
	public void HeartbeatVolumeFollowsScoreSincePreviousMaxScore()
	{
		Scene scene = Scene.Load();
		// With MaxScore 20 and Score 12 set after a first frame, the next frame must give volume
		// 0.16 to three decimals.
		Scene.Frames(1);
		GameManager.MaxScore = 20;
		GameManager.Score = 12;
		Scene.Frames(1);
		Assert.Equal(0.16f, scene.heartbeatSound.volume, 3);
	}

	[Fact]
	public void HudLabelsFollowCounters()
	{
		Scene scene = Scene.Load();
		Scene.Frames(1);
		// The denominators 3, 10 and 3 are not set here; they come from the values the loaded
		// scene starts with.
		GameManager.Health = 2;
		GameManager.Score = 4;
		GameManager.InRowCount = 1;
		Scene.Frames(1);
		Assert.Equal("2/3", scene.gamePlayPanel.HealthLabel.text);
		Assert.Equal("4/10", scene.gamePlayPanel.ScoreLabel.text);
		Assert.Equal("1/3", scene.gamePlayPanel.InRowLabel.text);
	}

	[Fact]
	public void EventsBarEasesToClampedShare()
	{
		Scene scene = Scene.Load();
		// Two seconds let the eased bar reach its target. EventsScore 3 gives half the bar, and 9
		// would pass a full bar, so the value is held at 1.
		GameManager.EventsScore = 3;
		Scene.Frames(2 * SECOND);
		Assert.Equal(0.5f, scene.eventsSlider.sliderValue);
		GameManager.EventsScore = 9;
		Scene.Frames(2 * SECOND);
		Assert.Equal(1f, scene.eventsSlider.sliderValue);
	}

	[Fact]
	public void PolygonsPanelFadesTargetHeartsInOneAfterAnother()
	{
		Scene scene = Scene.Load();
		UISprite[] hearts = scene.gamePlayPanel.polygonsPanel.Hearts;
		Scene.Frames(SECOND);
		// After one second the first heart is more opaque than the second, which has already
		// started, so the fades are staggered.
		Assert.True(hearts[0].color.a > hearts[1].color.a && hearts[1].color.a > 0f);
		Scene.Frames(8 * SECOND);
		// Eight more seconds finish the second heart while the third stays inactive.
		Assert.Equal(1f, hearts[1].color.a, 2);
		Assert.False(hearts[2].gameObject.activeSelf);
		Assert.Equal(ColorsManager.GetColor(0).g, hearts[0].color.g, 2);
		// Hiding fades the hearts to 0; entering Tutorial on level 1 brings the first back above
		// half.
		GUIManager.Hide_GamePlayPanel();
		Scene.Frames(2 * SECOND);
		Assert.Equal(0f, hearts[0].color.a, 2);
		ProjectManager.CurrentGameState = GameStates.Tutorial;
		LevelManager.CurrentLevel = 1;
		Scene.Frames(2 * SECOND);
		Assert.True(hearts[0].color.a > 0.5f);
	}

	[Fact]
	public void HudFadesInAndOut()
	{
		Scene scene = Scene.Load();
		GamePlayPanel hud = scene.gamePlayPanel;
		// One second in, the HUD is opaque with its pause button. Hiding it must reach alpha 0 and
		// deactivate the button and labels within a second.
		Scene.Frames(SECOND);
		Assert.Equal(1f, hud.ScoreLabel.color.a);
		Assert.True(hud.PauseButton.activeSelf);
		GUIManager.Hide_GamePlayPanel();
		Scene.Frames(SECOND);
		Assert.Equal(0f, hud.HealthLabel.color.a);
		Assert.False(hud.PauseButton.activeSelf || hud.ScoreLabel.gameObject.activeSelf);
	}

	[Fact]
	public void EscapePausesAndPauseButtonResumes()
	{
		Scene scene = Scene.Load();
		PausePanel pause = scene.pausePanel;
		// The key counts as down for one frame; two seconds let the panel finish moving.
		Input.keysDown.Add(KeyCode.Escape);
		Scene.Frames(2 * SECOND);
		Assert.Equal(GameStates.Pause, ProjectManager.CurrentGameState);
		// Paused, the panel sits one screen width left, with blackout and particles on and the
		// HUD's pause button off; resuming reverses all four.
		Assert.Equal(new Vector3(-Screen.width, 0f, 0f), pause.PausePanelObject.transform.localPosition);
		Assert.True(pause.Blackout.activeSelf && pause.particles.isPlaying);
		Assert.False(scene.gamePlayPanel.PauseButton.activeSelf);
		Pause();
		Scene.Frames(2 * SECOND);
		Assert.Equal(GameStates.GamePlay, ProjectManager.CurrentGameState);
		Assert.Equal(Vector3.zero, pause.PausePanelObject.transform.localPosition);
		Assert.False(pause.Blackout.activeSelf || pause.particles.isPlaying);
		Assert.True(scene.gamePlayPanel.PauseButton.activeSelf);
	}

	[Fact]
	public void ResetLoadsTheGameAndEscapeInPauseLoadsTheMenu()
	{
		Scene.Load();
		Pause();
		Scene.Send("OnResetClick");
		// Reset from pause must load level 2; Escape while paused must set ToMenu and load level
		// 1.
		Scene.Frames(1);
		Assert.Equal(2, Application.loadedLevel);
		Scene.Load();
		Pause();
		Input.keysDown.Add(KeyCode.Escape);
		Scene.Frames(2);
		Assert.Equal(GameStates.ToMenu, ProjectManager.CurrentGameState);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SoundAndMusicSwitchesAreSavedAndReadBack()
	{
		Scene scene = Scene.Load();
		Pause();
		Scene.Send("OnSoundClick");
		Scene.Send("OnMusicClick");
		Scene.Frames(1);
		Assert.Equal("Sound Off", scene.soundLabel.text);
		Assert.Equal("Music Off", scene.musicLabel.text);
		// Turned on by hand before reloading, so reading them back as off shows the saved settings
		// were loaded.
		ProjectManager.SoundOn = ProjectManager.MusicOn = true;
		scene = Scene.Load();
		Assert.False(ProjectManager.SoundOn || ProjectManager.MusicOn);
		Pause();
		Scene.Send("OnSoundClick");
		Scene.Send("OnMusicClick");
		Scene.Frames(1);
		Assert.Equal("Sound On", scene.soundLabel.text);
		Assert.Equal("Music On", scene.musicLabel.text);
	}

	[Fact]
	public void SocialButtonsOpenTheStudioPages()
	{
		Scene.Load();
		KongregateManager.Enable = false;
		Pause();
		Scene.Send("OnFacebookButton");
		Assert.Equal("https://www.facebook.com/ExampleStudioGames", Application.openedURL);
		Scene.Send("OnTwitterButton");
		Assert.Equal("https://twitter.com/ExampleStudio", Application.openedURL);
	}

	[Fact]
	public void SocialButtonsInsideKongregateOpenThePagesThroughTheWebPage()
	{
		Scene.Load();
		KongregateManager.Enable = true;
		// Cleared so the final null check proves no direct open happened inside the page.
		Application.openedURL = null;
		Pause();
		Scene.Send("OnFacebookButton");
		Assert.Equal("window.open('https://www.facebook.com/ExampleStudioGames','_top')", Application.evaluatedScript);
		Scene.Send("OnTwitterButton");
		Assert.Equal("window.open('https://twitter.com/ExampleStudio','_top')", Application.evaluatedScript);
		Assert.Null(Application.openedURL);
		// Restored because the static outlasts this test.
		KongregateManager.Enable = false;
	}

	[Fact]
	public void PauseButtonsDoNothingOutsidePause()
	{
		Scene.Load();
		// Level 0 and a null URL are markers that any loading or opening button would change.
		Application.loadedLevel = 0;
		Application.openedURL = null;
		bool soundOn = ProjectManager.SoundOn;
		// Without Pause, every button here must leave the state, level, sound switch and URL
		// untouched.
		foreach(string button in new[] { "OnResetClick", "OnMenuClick", "OnSoundClick", "OnMusicClick", "OnFacebookButton", "OnTwitterButton" })
		{
			Scene.Send(button);
		}
		Scene.Frames(1);
		Assert.Equal(GameStates.GamePlay, ProjectManager.CurrentGameState);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(soundOn, ProjectManager.SoundOn);
		Assert.Null(Application.openedURL);
	}

	[Fact]
	public void NoSoundWhileSoundIsOff()
	{
		Scene scene = Scene.Load();
		ProjectManager.SoundOn = false;
		scene.heart.OnHeartHit();
		// No frame runs, so this checks the call itself started nothing.
		Assert.False(scene.hitSound.isPlaying);
	}

	[Fact]
	public void TutorialIsShownOnlyOnce()
	{
		Scene scene = Scene.Load();
		TutorialManager.Shown.Clear();
		scene.heart.OnHeartGoodHit();
		// Cleared by hand, so only a second showing could set it again; staying null shows the
		// once rule held.
		TutorialManager.Showing = null;
		scene.heart.OnHeartGoodHit();
		Assert.Null(TutorialManager.Showing);
	}

	[Fact]
	public void ProgressBarShowsOnlyFromLevelThree()
	{
		Scene scene = Scene.Load();
		Assert.False(scene.gamePlayPanel.ProgressBar.activeSelf);
		LevelManager.CurrentLevel = 3;
		GUIManager.Show_GamePlayPanel();
		// Show_GamePlayPanel must activate the bar at once, with no frame run.
		Assert.True(scene.gamePlayPanel.ProgressBar.activeSelf);
	}
}
