/*
 * Drives the game end to end through Play, one xUnit test per job. Each test starts from a
 * settings string whose names match the saved keys it later reads back through the static
 * PlayerPrefs. It then feeds Play.Do commands such as click, pull, key, wait, send, pause and
 * resume. Finally it asserts on shown objects, texts, sprites, money, and the audio and ad lines
 * in the returned log. Play.Restart checks what survives a new start, and Plot builds one field's
 * settings.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, run from the start as a player would.
/// </summary>
public class JobTests
{
	[Fact]
	public void Title_OpensWithItsButtons_AndMarksAnUnseenFind()
	{
		// GETTARGET1 at 1 brings up the title's zukan_new badge, while 2, in the second start,
		// leaves it hidden. This matches the pictorial-book test, where 1 shows a New mark and 2
		// does not.
		Play.Start("GETTARGET1=1");
		foreach (string button in new[] { "Button_PlayGame", "Button_Tutorial", "Button_PictorialBook", "ChartboostWall" })
			Assert.True(Play.Shown("Game02Title/" + button));
		Assert.True(Play.Shown("zukan_new"));
		// The title asked for again while no earlier part is kept stays up.
		Play.Do("send GameController ChangeTitle");
		Assert.True(Play.Shown("Game02Title/Button_PlayGame"));

		Play.Start("GETTARGET1=2");
		Assert.False(Play.Shown("zukan_new"));
	}

	[Fact]
	public void Tutorial_OnAFirstRun_SlidesItsPages_ThenStartsTheGame()
	{
		// With no settings, Button_PlayGame leads into the tutorial. After Play.Restart at the end
		// of this test, the same click goes straight to Game02Stage.
		Play.Start();
		Play.Do("click Button_PlayGame", "wait 1");
		Assert.Equal("Tap a plot with the seed bag to plant a seed.", Play.Text("Game02Tutorial/Text"));
		Assert.False(Play.Shown("BackButton"));

		// Each Next moves PageBase 500 units left: page 2 sits at x -500 and Back returns it to 0.
		// BackButton appears from page 2 on, and the third page trades NextButton for
		// Button_PlayGameOne.
		Play.Do("click NextButton", "wait 0.6");
		Assert.StartsWith("Water it twice", Play.Text("Game02Tutorial/Text"));
		Assert.Equal(-500f, Play.Get<Transform>("PageBase").localPosition.x);
		Assert.True(Play.Shown("BackButton") && Play.Shown("NextButton") && !Play.Shown("Button_PlayGameOne"));

		Play.Do("click BackButton", "wait 0.6");
		Assert.Equal(0f, Play.Get<Transform>("PageBase").localPosition.x);
		Assert.StartsWith("Tap a plot", Play.Text("Game02Tutorial/Text"));

		Play.Do("click NextButton", "wait 0.6", "click NextButton", "wait 0.6");
		Assert.True(Play.Shown("Button_PlayGameOne") && !Play.Shown("NextButton"));
		Play.Do("click Button_PlayGameOne", "wait 1");
		Assert.True(Play.Shown("Game02Stage"));

		Play.Restart();
		Play.Do("click Button_PlayGame", "wait 1");
		Assert.True(Play.Shown("Game02Stage"));
	}

	[Fact]
	public void Tutorial_FromTheTitle_LeadsBackToTheTitle()
	{
		Play.Start(Play.Played());
		Play.Do("click Button_Tutorial", "wait 1", "click NextButton", "wait 0.6", "click NextButton", "wait 0.6");
		Play.Do("click Button_Title", "wait 1");
		Assert.True(Play.Shown("Game02Title"));
		Assert.False(Play.Shown("Game02Tutorial"));
	}

	[Fact]
	public void GameScreen_PlaysMusic_PaysTheDailyBonusOnce_AndFollowsTheSeason()
	{
		// FIRSTLOGIN at Play.Minutes(90) is expected to give the winter background, sky and snow.
		// Money reads 600 while the bonus message is open and 700 once both OKs are clicked.
		// LASTLOGIN then holds Play.Today.
		Play.Start("FIRSTLOGIN=" + Play.Minutes(90));
		string log = Play.Do("click Button_PlayGame", "wait 3");
		Assert.Contains("audio: play BGM_00", log);
		Assert.Equal("Login bonus! Here is some money.", Play.Text("Message1/Text"));
		Assert.Equal(600, Play.Money);
		Assert.Matches(@"^(29|30):\d\d$", Play.Text("Timer"));
		Assert.Equal("back_fuyu", Play.Get<UI2DSprite>("Bg").sprite2D.name);
		Assert.Equal("back_fuyu_sora", Play.Get<UISprite>("Sky").spriteName);
		Assert.True(Play.Get<ParticleSystem>("Snow").isPlaying);
		Assert.False(Play.Get<ParticleSystem>("Flower").isPlaying);
		Assert.False(Play.Shown("Button_PictorialBook/new"));

		Play.Do("click Message1/OK", "click Message1/OK");
		Assert.Equal(700, Play.Money);
		Assert.Equal(Play.Today, PlayerPrefs.GetInt("LASTLOGIN"));
	}

	[Fact]
	public void Tools_SelectTheirMode_AndOnlyTheSelectedOneIsWhite()
	{
		// Tools are clicked from the fourth back to the first. After each click, modenum equals
		// that tool's one-based position, and only its sprite keeps red at 1 while the other three
		// sit at 0.6.
		Play.ToGame(Play.Played());
		string[] tools = { "Button_tane_n", "Button_tane_r", "Button_water_n", "Button_water_r" };
		for (int mode = 4; mode >= 1; mode--)
		{
			Play.Do("click " + tools[mode - 1]);
			Assert.Equal(mode, Play.Get<Game2Controller>("Game02Stage").modenum);
			for (int i = 0; i < 4; i++)
				Assert.Equal(i == mode - 1 ? 1f : 0.6f, Play.Get<UISprite>(tools[i]).color.r);
		}
	}

	[Fact]
	public void Planting_PaysForTheSeed_AndRefusesTheWrongTool_OrTooLittleMoney()
	{
		// MONNEY=150 covers one normal seed: planting Field1 leaves 50. The Field2 attempt is then
		// refused with money unchanged and no Field2TIMEPLANT saved. Watering an empty plot and
		// planting an occupied one get their own messages.
		Play.ToGame(Play.Played() + "MONNEY=150");
		Play.Do("click Button_water_n", "click Field1");
		Assert.Equal("Plant a seed first.", Play.Text("Message1/Text"));

		string log = Play.Do("click Message1/OK", "click Button_tane_n", "click Field1", "wait 1");
		Assert.Contains("audio: play SE_05", log);
		Assert.Equal(50, Play.Money);
		Assert.Equal("tane_nomal", Play.Get<UISprite>("Field1/seed").spriteName);

		Play.Do("click Field1");
		Assert.Equal("Something is already planted here.", Play.Text("Message1/Text"));
		Play.Do("click Message1/OK", "click Field2");
		Assert.Equal("Not enough money.", Play.Text("Message1/Text"));
		Assert.Equal(50, Play.Money);
		Assert.False(Play.Shown("Field2/seed"));
		Assert.False(PlayerPrefs.HasKey("Field2TIMEPLANT"));
	}

	[Fact]
	public void Watering_WaitsForDrySoil_AndSproutsAfterTheLastWatering()
	{
		// Field1 was watered once about two minutes ago, Field2 ten minutes ago; Field5 sprouted and
		// was last watered about eight minutes ago, so it is dry but not yet ready.
		Play.ToGame(Play.Played(60) + Plot("Field1", -1, 3, 0, 3480) + Plot("Field2", -1, 3, 0, 3000) + Plot("Field5", 50, 0, 0, 3150));
		Assert.True(Play.Shown("Field1/wet"));
		Assert.False(Play.Shown("Field2/wet"));

		// Taking the clock as near second 3600, Field1's last watering at 3480 is 120 seconds
		// back, so its NEEDWATER stays 3. Field2's, at 3000, is 600 seconds back, so it drops to 0
		// and gets a sprout time. Field5's, at 3150, is 450 seconds back, and its target stays
		// disabled.
		Play.Do("click Button_water_n", "click Field1", "click Field2", "wait 1");
		Assert.Equal(590, Play.Money);
		Assert.Equal(3, PlayerPrefs.GetInt("Field1NEEDWATER"));
		Assert.Equal(0, PlayerPrefs.GetInt("Field2NEEDWATER"));
		Assert.True(PlayerPrefs.GetInt("Field2TIMESPROUT") >= 0);
		Assert.False(Play.Get<BoxCollider>("Field5/target").enabled);

		// A normal seed in Field3 costs 100 and one Button_water_r watering 50, so 590 falls to
		// 440. That one watering already sets Field3's sprout time.
		string log = Play.Do("click Button_tane_n", "click Field3", "wait 1", "click Button_water_r", "click Field3", "wait 1");
		Assert.Contains("audio: play SE_06", log);
		Assert.Equal(590 - 100 - 50, Play.Money);
		Assert.True(PlayerPrefs.GetInt("Field3TIMESPROUT") >= 0);
		Assert.True(Play.Shown("Field3/wet"));
	}

	[Fact]
	public void Harvest_OpensThePlot_DrawsFromItsTables_AndShowsANewFind()
	{
		// A rare seed planted in spring, last watered eleven minutes ago; it is now fall.
		Play.ToGame(Play.Played(60) + Plot("Field1", 40, 0, 1, 2940));
		Game2LoadData gl = Play.Get<Game2LoadData>("Game02Stage");
		// Clearing spring_fall2 and setting only entry 7 to 1 is expected to decide the draw. The
		// harvest then shows up as find 8: GETTARGET8, TOTALTARGET8 and the sprite new_ninjin_08.
		Array.Clear(gl.spring_fall2);
		gl.spring_fall2[7] = 1f;
		Play.Do("wait 0.5");
		Assert.True(Play.Get<BoxCollider>("Field1/target").enabled);

		// A message still open when the carrot comes out is closed first; the new find can then be
		// answered.
		string log = Play.Do("click Button_water_n", "click Field2", "pull Field1/target 150", "wait 1", "click Message1/OK");
		Assert.Contains("audio: play SE_03", log);
		Assert.Contains("audio: play SE_01", Play.Do("click Button_tane_n"));
		Assert.Equal("Purple Carrot", Play.Text("Message2/Name"));
		Assert.Equal("An old purple kind.", Play.Text("Message2/Text"));
		Assert.Equal("new_ninjin_08", Play.Get<UISprite>("Message2/Picture").spriteName);
		Assert.Equal(1, PlayerPrefs.GetInt("GETTARGET8"));
		Assert.Equal(1, PlayerPrefs.GetInt("TOTALTARGET8"));

		// Once the find is answered, money reads 900, the book button's new mark is on, and the
		// target is gone. Field1TIMEPLANT is back at -1.
		Play.Do("click Message2/OK", "wait 1.5");
		Assert.Equal(900, Play.Money);
		Assert.True(Play.Shown("Button_PictorialBook/new"));
		Assert.False(Play.Shown("Field1/target"));
		Assert.Equal(-1, PlayerPrefs.GetInt("Field1TIMEPLANT"));
	}

	[Fact]
	public void Saving_KeepsMoneyPlotsAndFinds_AndAClockSetBackRestartsTheSeasons()
	{
		Play.ToGame(Play.Played(90));
		// Before the restart, Field1 is planted and Field4 harvested, leaving 600. The restart
		// must keep the money, the seed, Field4 without its target, Field5 with one, and both
		// counts for find 1.
		Play.Do("click Field1", "wait 1", "pull Field4/target 100", "wait 1", "click Message2/OK", "wait 1.5");
		Assert.Equal(600, Play.Money);

		Play.Restart();
		Play.Do("click Button_PlayGame", "wait 1");
		Assert.Equal(600, Play.Money);
		Assert.True(Play.Shown("Field1/seed"));
		Assert.False(Play.Shown("Field4/target"));
		Assert.True(Play.Shown("Field5/target"));
		// The 1.0 tolerance lets FIRSTLOGIN be off by up to one from Play.Minutes(90).
		Assert.Equal(Play.Minutes(90), PlayerPrefs.GetInt("FIRSTLOGIN"), 1.0);
		Assert.Equal(1, PlayerPrefs.GetInt("GETTARGET1"));
		Assert.Equal(1, PlayerPrefs.GetInt("TOTALTARGET1"));

		// With LASTLOGIN overwritten, the next start is expected to reset FIRSTLOGIN to
		// Play.Minutes(0), store today again and open the stage in spring.
		PlayerPrefs.SetInt("LASTLOGIN", 20991231);
		Play.Restart();
		Play.Do("click Button_PlayGame", "wait 1");
		Assert.Equal(Play.Minutes(0), PlayerPrefs.GetInt("FIRSTLOGIN"), 1.0);
		Assert.Equal(Play.Today, PlayerPrefs.GetInt("LASTLOGIN"));
		Assert.Equal(SEASONNAME.SPRING, Play.Get<Game2Controller>("Game02Stage").nowseason);
	}

	[Fact]
	public void PictorialBook_ShowsFoundAndUnfoundSlots_AndGoesBackWhereItCameFrom()
	{
		// TOTALTARGET1 of 1234 shows as 1,234本. Slot PictorialParts02 is find 3, which
		// GETTARGET3=2 shows by name without New. Find 2, with no setting, stays a ??? shadow. One
		// visit to the book clears find 1's New mark and the title's zukan_new badge.
		Play.Start(Play.Played() + "GETTARGET1=1 TOTALTARGET1=1234 GETTARGET3=2 TOTALTARGET3=5");
		Play.Do("click Button_PictorialBook", "wait 1");
		Assert.True(Play.Shown("Scroll View/PictorialParts19"));
		Assert.Equal("Carrot", Play.Text("PictorialParts00/Name"));
		Assert.Equal("1,234本", Play.Text("PictorialParts00/total"));
		Assert.Equal("The carrot everyone knows.", Play.Text("PictorialParts00/text"));
		Assert.True(Play.Shown("PictorialParts00/New") && Play.Shown("PictorialParts00/Chara"));
		Assert.False(Play.Shown("PictorialParts00/Chara_Shadow"));
		Assert.Equal("???", Play.Text("PictorialParts01/Name"));
		Assert.True(Play.Shown("PictorialParts01/Chara_Shadow"));
		Assert.False(Play.Shown("PictorialParts01/Chara") || Play.Shown("PictorialParts01/total"));
		Assert.Equal("Spring Carrot", Play.Text("PictorialParts02/Name"));
		Assert.False(Play.Shown("PictorialParts02/New"));

		Play.Do("click Button_Title", "wait 1");
		Assert.True(Play.Shown("Game02Title"));
		Assert.False(Play.Shown("zukan_new"));
		Play.Do("click Button_PictorialBook", "wait 1");
		Assert.False(Play.Shown("PictorialParts00/New"));

		// Button_Title in the book returns to the screen the book was opened from, here
		// Game02Stage.
		Play.Do("click Button_Title", "wait 1", "click Button_PlayGame", "wait 1", "click Button_PictorialBook", "wait 1");
		Assert.True(Play.Shown("Game02PictorialBook"));
		Play.Do("click Button_Title", "wait 1");
		Assert.True(Play.Shown("Game02Stage"));
	}

	[Fact]
	public void Back_GoesToTheTitle_OrAsksBeforeQuitting()
	{
		// Escape on the title opens GameEnd, and B_Cancel closes it. In the game, escape leaves an
		// open Message2 up and returns to the title only after it is closed. From the tutorial it
		// goes to the title, and from a book opened in game back to the stage. B_OK sets
		// Application.quitRequested.
		Play.Start(Play.Played());
		Play.Do("key escape");
		Assert.True(Play.Shown("GameEnd/B_OK"));
		Play.Do("click B_Cancel");
		Assert.False(Play.Shown("GameEnd"));

		Play.Do("click Button_PlayGame", "wait 1.5", "pull Field4/target 100", "wait 1", "key escape", "wait 1");
		Assert.True(Play.Shown("Message2"));
		Play.Do("click Message2/OK", "wait 1.5", "key escape", "wait 1");
		Assert.True(Play.Shown("Game02Title"));

		Play.Do("click Button_Tutorial", "wait 1", "key escape", "wait 1");
		Assert.True(Play.Shown("Game02Title"));
		Play.Do("click Button_PlayGame", "wait 1", "click Button_PictorialBook", "wait 1", "key escape", "wait 1");
		Assert.True(Play.Shown("Game02Stage"));
		Play.Do("click BackButton", "wait 1");
		Assert.True(Play.Shown("Game02Title"));

		Play.Do("key escape", "click B_OK");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void Ads_ShowAroundEachChange_AndTheWallsGiveInputBack()
	{
		// Entering the game hides banner 0 and adds icon0. After the Adfurikun wall opens,
		// Button_tane_r still sets modenum 2. Leaving hides the icon, shows a GameFeat popup and
		// shows banner 0 again.
		Play.Start(Play.Played());
		Assert.Contains("ad: Chartboost wall", Play.Do("click ChartboostWall"));
		string log = Play.Do("click Button_PlayGame", "wait 1");
		Assert.Contains("ad: hide banner 0", log);
		Assert.Contains("ad: add icon icon0", log);

		Assert.Contains("ad: show wall", Play.Do("click Adfurikun"));
		Play.Do("click Button_tane_r");
		Assert.Equal(2, Play.Get<Game2Controller>("Game02Stage").modenum);

		log = Play.Do("click BackButton", "wait 1");
		Assert.Contains("ad: hide icon 0", log);
		Assert.Contains("ad: GameFeat popup 5", log);
		Assert.Contains("ad: show banner 0", log);
	}

	[Fact]
	public void Sound_FollowsTheGame_AndComesBackASecondAfterAPause()
	{
		// Pausing stops BGM_00, and resuming alone does not start it again. It plays within the
		// next 1.2 seconds of waiting, and escaping to the title stops it.
		Play.Start(Play.Played());
		Assert.Contains("audio: play SE_01", Play.Do("click Button_PlayGame", "wait 1"));
		Assert.Contains("audio: stop BGM_00", Play.Do("pause"));
		Assert.DoesNotContain("audio: play BGM_00", Play.Do("resume"));
		Assert.Contains("audio: play BGM_00", Play.Do("wait 1.2"));
		Assert.Contains("audio: stop BGM_00", Play.Do("key escape", "wait 1"));
	}

	[Fact]
	public void ScreenFit_RaisesTheHeightOnTallerScreensOnly()
	{
		Play.Start("", "1024x768");
		Assert.Equal(720, Play.Get<UIRoot>("UI Root").manualHeight);
		Play.Start("", "1280x720");
		Assert.Equal(640, Play.Get<UIRoot>("UI Root").manualHeight);
	}

	[Fact]
	public void MessageDialog_ShowsEachLayout_AndClosingHidesItAll()
	{
		Play.Start(Play.Played());
		// SetUp with text only shows Close, and clicking Close deactivates every child of
		// MessageDialog. The four-argument SetUp shows OK and Cancel for 0 and Close alone for 1.
		// It sets the receiver as Cancel's target and the method name as OK's functionName.
		Play.Do("send MessageDialog SetUp Hello there");
		Assert.Equal("Hello there", Play.Text("MessageDialog/Text"));
		Assert.True(Play.Shown("MessageDialog/Close") && !Play.Shown("MessageDialog/OK"));
		Play.Do("click MessageDialog/Close");
		Assert.All(GameObject.Find("MessageDialog").transform.Cast<Transform>(), t => Assert.False(t.gameObject.activeSelf));

		MessageDialog dialog = Play.Get<MessageDialog>("MessageDialog");
		GameObject receiver = GameObject.Find("GameController");
		dialog.SetUp("Sure?", receiver, "Answer", 0);
		Assert.True(Play.Shown("MessageDialog/OK") && Play.Shown("MessageDialog/Cancel") && !Play.Shown("MessageDialog/Close"));
		Assert.Same(receiver, Play.Get<UIButtonMessage>("MessageDialog/Cancel").target);
		Assert.Equal("Answer", Play.Get<UIButtonMessage>("MessageDialog/OK").functionName);
		dialog.SetUp("Done", receiver, "Answer", 1);
		Assert.True(Play.Shown("MessageDialog/Close") && !Play.Shown("MessageDialog/OK"));

		dialog.SetUpGetNew("Found it", receiver, "Answer", "New!", GameObject.Find("Button_PlayGame"), Vector3.zero);
		Assert.Equal("New!", Play.Text("MessageDialog/Title"));
		Assert.Equal("Found it", Play.Text("MessageDialog/SubText"));
		Assert.True(Play.Shown("MessageDialog/imgobj"));
	}

	/// <summary>
	/// A plot's saved state: sprouted at that minute (-1: not yet), water still needed, rare seed (1)
	/// or not (0), last watered at that second of the season clock; planted in spring at minute 30.
	/// </summary>
	public static string Plot(string field, int sprout, int needwater, int rarity, int addwater)
	{
		// For example, Plot("Field1", -1, 3, 0, 3480) gives "Field1TIMEPLANT=30
		// Field1TIMESPROUT=-1 Field1SEASONPLANT=0 Field1NEEDWATER=3 Field1SEEDRARITY=0
		// Field1TIMEADDWATER=3480 ". The trailing space lets several calls be joined one after
		// another.
		return field + "TIMEPLANT=30 " + field + "TIMESPROUT=" + sprout + " " + field + "SEASONPLANT=0 " + field + "NEEDWATER="
			+ needwater + " " + field + "SEEDRARITY=" + rarity + " " + field + "TIMEADDWATER=" + addwater + " ";
	}
}
