using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static void Back() { Program.Click(20, 300); }
	static bool Has(string name) { return GameObject.Find(name) != null; }
	static GUIRecord Drawn(string text) { return StandIn.Drawn.Find(r => r.Text.Trim() == text); }

	// Job 1: splash, two taps, main menu with the saved records and options loaded.
	[Fact]
	public void SplashTapsLeadToTheMainMenuWithSavedDataLoaded()
	{
		PlayerPrefs.SetInt("MarkForLevelGnom'o'rama", 1234);
		PlayerPrefs.SetFloat("MusicVolume", 0.3f);
		StandIn.LoadScene(0);
		Frames(40);
		Assert.NotNull(Drawn("Splash1"));
		Program.Click(240, 160);
		Frames(40);
		Assert.NotNull(Drawn("Splash2"));
		Program.Click(240, 160);
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(Shows("PLAY"));
		Assert.Equal(1234, Manager.WorldInfo[0].LevelsInfo[0].BestScore);
		Assert.Equal(0.3f, Manager.MusicVolume);
		Assert.Equal(0.3f, GameObject.Find("Music").audio.volume);
	}

	// Job 2: the main menu's texts come from the sheet; the rotated PLAY button opens the game modes.
	[Fact]
	public void PlayButtonOpensTheGameModes()
	{
		StartToMainMenu();
		Assert.True(Shows("PLAY") && Shows("OPTIONS") && Shows("PLAYER"));
		Click("PLAY");
		Assert.False(Has("MainMenu"));
		Assert.True(Has("GameModeSelection"));
		Assert.True(Shows("SINGLE HOLE") && Shows("TIME ATTACK"));
	}

	// Job 3: the character chosen is kept and the hole creates it.
	[Fact]
	public void ChosenCharacterIsKeptAndPlaysTheHole()
	{
		StartToMainMenu();
		Click("PLAYER");
		Program.Click(350, 160);
		Assert.Equal(1, PlayerPrefs.GetInt("LastCharacter"));
		Back();
		Click("PLAY");
		Click("SINGLE HOLE");
		Program.Click(148, 140);
		Frames(30);
		GameObject player = GameObject.FindWithTag("Player");
		Assert.StartsWith("Sprunch", player.name);
		Assert.Equal(GameManager.PlayerCharacter.Sprunch, Manager.GetSelectedPlayer());
	}

	// Job 4: each game mode leads to its own choice; back returns.
	[Fact]
	public void GameModesLeadToTheirChoiceAndBack()
	{
		StartToMainMenu();
		Click("PLAY");
		Click("TIME ATTACK");
		Assert.Equal(GameManager.TypeOfGame.TimeAttack, Manager.GetGameMode());
		Assert.True(Has("CampaignSelection"));
		Back();
		Click("SINGLE HOLE");
		Assert.Equal(GameManager.TypeOfGame.HoleIndividual, Manager.GetGameMode());
		Assert.True(Has("LevelSelection"));
		Back();
		Click("CAMPAIGN");
		Assert.Equal(GameManager.TypeOfGame.Campaign, Manager.GetGameMode());
		Back();
		Back();
		Assert.True(Has("MainMenu"));
	}

	// Job 5: the arrows switch world (wrapping both ways); a hole loads through the loading screen.
	[Fact]
	public void HoleChoiceLoadsThroughTheLoadingScreen()
	{
		StartToMainMenu();
		Click("PLAY");
		Click("SINGLE HOLE");
		Program.Click(140, 20);
		Assert.Equal(GameManager.World.UnFair, Manager.GetWorld());
		Program.Click(340, 20);
		Assert.True(Shows("MutantJungle"));
		Program.Click(340, 20);
		Assert.True(Shows("UnFair"));
		Program.Click(220, 90);
		Assert.NotNull(Drawn("LoadingScreen"));
		Assert.Equal(2, Application.loadedLevel);
		Frames(12);
		Assert.Equal(14, Application.loadedLevel);
		Assert.Equal(1, Manager.GetLevel());
	}

	// Job 6: a campaign loads its first hole.
	[Fact]
	public void CampaignChoiceLoadsItsFirstHole()
	{
		StartToMainMenu();
		Click("PLAY");
		Click("CAMPAIGN");
		Click("Mutant Jungle Advanced");
		Frames(12);
		Assert.Equal(6, Application.loadedLevel);
		Assert.Equal("Mutant Jungle Advanced", Manager.GetActualCampaign().Name);
		Assert.Equal(3, Manager.GetLevel());
	}

	// Job 7: options change the manager and the music, and back saves them.
	[Fact]
	public void OptionsAreSavedOnBack()
	{
		StartToMainMenu();
		Click("OPTIONS");
		Program.Drag(300, 235, 250, 235, 0);
		Program.Click(300, 192);
		Assert.Equal(0.25f, GameObject.Find("Music").audio.volume, 3);
		Assert.False(PlayerPrefs.HasKey("MusicVolume"));
		Back();
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("MusicVolume"), 3);
		Assert.Equal(0, PlayerPrefs.GetInt("ShowTips"));
		Assert.False(Has("Options"));
		Assert.True(Shows("PLAY"));
	}

	// Job 8: the flag and the language menu switch every text; the choice outlives a restart; the menu lists the two
	// languages and, opened by the GameManager, goes back to the main menu.
	[Fact]
	public void LanguageChoiceSwitchesTextsAndOutlivesARestart()
	{
		string prefs = Path.GetTempFileName();
		try
		{
			StandIn.SetPrefsFile(prefs);
			StartToMainMenu();
			Click("OPTIONS");
			Click("SpainFlag");
			Assert.True(Shows("Idioma") && Shows("INSTRUCCIONES"));
			Assert.Equal("es", PlayerPrefs.GetString("language"));

			StandIn.Reset();
			Scenes.Register();
			StandIn.SetPrefsFile(prefs);
			StartToMainMenu();
			Assert.True(Shows("JUGAR"));
			Manager.GoToLanguageSelection();
			Frames(2);
			Click("INGLÉS");
			Assert.Equal("en", PlayerPrefs.GetString("language"));
			Assert.True(Shows("ENGLISH") && Shows("SPANISH"));
			Assert.False(Shows("SIZE"));
			Back();
			Assert.True(Has("MainMenu"));
			Assert.False(Has("LanguageSelection"));
		}
		finally
		{
			StandIn.Reset();
			File.Delete(prefs);
		}
	}

	// Job 9: the instructions scroll with a drag and close with back.
	[Fact]
	public void InstructionsScrollByDragAndClose()
	{
		StartToMainMenu();
		Click("OPTIONS");
		Click("INSTRUCTIONS");
		float before = Drawn("Game modes").Rect.y;
		Program.Drag(240, 100, 240, 200, 0);
		Assert.True(Drawn("Game modes").Rect.y < before - 50);
		Back();
		Assert.False(Shows("Game modes"));
		Click("CREDITS");
		Assert.True(Shows("Team"));
	}

	// Job 10: the credits roll with their own music; back brings the menu music back, and, when the GameManager opened
	// them, the main menu.
	[Fact]
	public void CreditsPlayTheirMusicAndBackRestoresIt()
	{
		StartToMainMenu();
		AudioSource music = GameObject.Find("Music").audio;
		Click("OPTIONS");
		Click("CREDITS");
		Assert.Equal("MusicForCredits", music.clip.name);
		Assert.True(music.isPlaying);
		float before = Drawn("Team").Rect.y;
		Frames(120);
		Assert.True(Drawn("Team").Rect.y < before);
		Back();
		Assert.Equal("MenuMusic", music.clip.name);
		Assert.False(Shows("Team"));
		Manager.GoToCreditsScreen();
		Frames(2);
		Back();
		Assert.True(Has("MainMenu"));
		Assert.Equal("MenuMusic", music.clip.name);
	}

	// Job 11: the developers menu resets data and goes back.
	[Fact]
	public void DevelopersMenuResetsDataAndGoesBack()
	{
		PlayerPrefs.SetInt("MarkForLevelGnom'o'rama", 500);
		PlayerPrefs.SetInt("CampaignParMutant Jungle Beginner", -3);
		StartToMainMenu();
		Manager.GoToDevelopersMenu();
		Frames(2);
		Assert.Equal(500, Manager.WorldInfo[0].LevelsInfo[0].BestScore);
		Click("UNLOCK HOLES");
		Click("RESET DATA");
		Assert.Equal(-1, Manager.WorldInfo[0].LevelsInfo[0].BestScore);
		Assert.Equal(200, Manager.Campaigns[0].BestPar);
		Back();
		Assert.False(Has("Developers"));
		Assert.True(Shows("PLAY"));
	}

	// Job 12: the world choice has one button a world and sets the world.
	[Fact]
	public void WorldChoiceSetsTheWorld()
	{
		StartToMainMenu();
		Manager.ChangeMenuState(GameManager.MenuState.WorldSelection);
		Frames(2);
		Assert.Equal(2, StandIn.Drawn.FindAll(r => r.Kind == "Button").Count);
		Click("UnFair");
		Assert.Equal(GameManager.World.UnFair, Manager.GetWorld());
		Click("MutantJungle");
		Assert.Equal(GameManager.World.MutantJungle, Manager.GetWorld());
	}

	// Job 13: high scores show each hole's best score and the campaign cards.
	[Fact]
	public void HighScoresShowHoleRecordsAndCampaignCards()
	{
		PlayerPrefs.SetInt("MarkForLevelNested!", 4321);
		PlayerPrefs.SetInt("CampaignParMutant Jungle Beginner", -2);
		StartToMainMenu();
		Manager.GoToHighScores();
		Frames(2);
		Click("SINGLE HOLE");
		Assert.True(Has("ScoreView"));
		Assert.True(Shows("Nested!") && Shows("4321") && Shows("-"));
		Back();
		Click("CAMPAIGN");
		Assert.True(Shows("Mutant Jungle Beginner"));
		Assert.True(Shows("Best par: -2"));
	}

	// Rules: a campaign's best result is the lowest total over par, a tie broken by the shorter time; saved.
	[Fact]
	public void CampaignBestParRule()
	{
		StartToMainMenu();
		GameManager gm = Manager;
		GameManager.Campaign c = gm.Campaigns[0];
		gm.SetCampaignToPlay(c);
		float[] times = { 10, 10, 10, 10, 10 };
		gm.SetScoreForCampaign(new int[] { 3, 5, 5, 5, 6 }, times);
		Assert.True(gm.IsHighScore);
		Assert.Equal(1, c.BestPar);
		Assert.Equal(50f, c.BestTime);
		Assert.Equal(new int[] { 0, 0, 0, 0, 1 }, c.BestLevelPar);
		gm.SetScoreForCampaign(new int[] { 3, 5, 5, 6, 6 }, new float[] { 1, 1, 1, 1, 1 });
		Assert.False(gm.IsHighScore);
		gm.SetScoreForCampaign(new int[] { 3, 5, 5, 6, 5 }, new float[] { 9, 9, 9, 9, 9 });
		Assert.True(gm.IsHighScore);
		Assert.Equal(45f, c.BestTime);
		gm.SetScoreForCampaign(new int[] { 3, 5, 5, 5, 6 }, times);
		Assert.False(gm.IsHighScore);
		gm.SetScoreForCampaign(new int[] { 2, 5, 5, 5, 5 }, times);
		Assert.True(gm.IsHighScore);
		Assert.Equal(-1, c.BestPar);
		Assert.Equal(-1, PlayerPrefs.GetInt("CampaignPar" + c.Name));
	}

	// Rules: a hole's record is a strictly higher score, saved only when beaten; time attack keeps the lowest total.
	[Fact]
	public void HoleRecordAndTimeAttackRules()
	{
		StartToMainMenu();
		GameManager gm = Manager;
		gm.SetWorld(GameManager.World.UnFair);
		gm.SetScoreForLevel(2, 500);
		Assert.True(gm.IsHighScore);
		gm.SetScoreForLevel(2, 400);
		Assert.False(gm.IsHighScore);
		Assert.Equal(400, gm.WorldInfo[1].LevelsInfo[2].ScoreDoneThisTime);
		gm.SetScoreForLevel(2, 500);
		Assert.False(gm.IsHighScore);
		Assert.Equal(500, PlayerPrefs.GetInt("MarkForLevelDwarf's Mine"));

		GameManager.Campaign c = gm.Campaigns[1];
		gm.SetCampaignToPlay(c);
		gm.SetScoreForTimeAttack(new float[] { 20, 20, 20, 20, 20 });
		Assert.True(gm.IsHighScore);
		gm.SetScoreForTimeAttack(new float[] { 20, 20, 20, 20, 21 });
		Assert.False(gm.IsHighScore);
		gm.SetScoreForTimeAttack(new float[] { 20, 20, 20, 20, 19 });
		Assert.True(gm.IsHighScore);
		Assert.Equal(99f, PlayerPrefs.GetFloat("TimeAttack_CampaignTime" + c.Name));
	}

	// Rules: the flag steps through the languages and wraps; a missing key shows the key.
	[Fact]
	public void NextLanguageWrapsAndAMissingKeyShowsTheKey()
	{
		StartToMainMenu();
		LanguageManager texts = Manager.Texts();
		texts.LoadNextLanguage();
		Assert.Equal("JUGAR", texts.GetText("PLAY"));
		texts.LoadNextLanguage();
		Assert.Equal(LanguageManager.Languages.English, texts.GetLoadedLanguage());
		Assert.Equal("SINGLE HOLE", texts.GetText("INDIVIDUAL"));
		Assert.Equal("NO_SUCH_KEY", texts.GetText("NO_SUCH_KEY"));
	}
}
