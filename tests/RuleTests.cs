/*
 * Starts the program on a fresh saved game through Play, takes its components by scene path, and
 * checks the rules for the carrot draw, money, the season clock, the totals in the picture book,
 * the message queue and pulling. Each test begins with Play.Start or Play.ToGame, which opens a
 * new prefs file and restarts the host. The tests share Play's static output and file, and
 * PlayerPrefs, so they run one at a time.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, in the running program.
/// </summary>
public class RuleTests
{
	[Fact]
	public void CarrotDraw_TakesTheTableOfBothSeasons_TheRareTables_AndTheTimeOut()
	{
		// The table is read the same on a device that writes decimals with a comma.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// The culture is switched before the game loads its tables and put back once loading is
		// done.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Play.ToGame(Play.Played());
		CultureInfo.CurrentCulture = culture;
		Game2LoadData gl = Play.Get<Game2LoadData>("Game02Stage");
		// Only float[] fields whose names hold an underscore, other than the price tables, are
		// checked. Entries 1 to 19 must sum to at most 1, with slack for float rounding.
		foreach (FieldInfo table in typeof(Game2LoadData).GetFields().Where(f => f.Name.Contains("_") && f.FieldType == typeof(float[])))
			if (!table.Name.StartsWith("price"))
				Assert.True(((float[])table.GetValue(gl)).Skip(1).Take(19).Sum() <= 1.0001f, table.Name);

		int now = Play.Get<Game2Controller>("Game02Stage").getTimeMin();
		// Clearing the tables makes the draw certain: summer_winter keeps only 5 and the rare
		// summer_winter2 keeps only 16.
		Array.Clear(gl.summer_winter);
		Array.Clear(gl.winter_summer);
		Array.Clear(gl.summer_winter2);
		gl.summer_winter[5] = 1f;
		gl.summer_winter2[16] = 1f;
		Assert.Equal(5, gl.getTargetID(now, SEASONNAME.SUMMER, SEASONNAME.WINTER, false));
		Assert.Equal(16, gl.getTargetID(now, SEASONNAME.SUMMER, SEASONNAME.WINTER, true));
		// The cleared winter_summer table draws 0.
		Assert.Equal(0, gl.getTargetID(now, SEASONNAME.WINTER, SEASONNAME.SUMMER, false));
		// Going 721 minutes back from now, one past the 720-minute limit, gives the time-out
		// carrot 10 instead of the table.
		Assert.Equal(10, gl.getTargetID(now - 721, SEASONNAME.SUMMER, SEASONNAME.WINTER, false));
		// With 5 and 19 both at weight 1, the draw gives 19.
		gl.summer_winter[19] = 1f;
		Assert.Equal(19, gl.getTargetID(now, SEASONNAME.SUMMER, SEASONNAME.WINTER, false));
	}

	[Fact]
	public void Money_RefusesToGoBelowZero_SavesEachChange_AndStopsAtItsLimit()
	{
		Play.ToGame(Play.Played() + "MONNEY=150");
		Game2LoadData gl = Play.Get<Game2LoadData>("Game02Stage");
		// 150 - 151 would go below zero, so the change is refused and the balance stays at 150.
		Assert.False(gl.changeMonney(-151));
		Assert.Equal(150, Play.Money);
		Assert.True(gl.changeMonney(-150));
		Assert.Equal("0", PlayerPrefs.GetString("MONNEY"));
		Assert.True(gl.changeMonney(25));
		Assert.Equal("25", PlayerPrefs.GetString("MONNEY"));
		Assert.Equal(25, Play.Money);

		// Adding 100 to MaxValue - 1 stops at decimal.MaxValue instead of overflowing.
		gl.monney = decimal.MaxValue - 1;
		gl.changeMonney(100);
		Assert.Equal(decimal.MaxValue, gl.monney);
	}

	[Fact]
	public void SeasonClock_TurnsEveryThirtyMinutes_AndShowsTheTimeLeft()
	{
		Play.ToGame(Play.Played());
		Game2LoadData gl = Play.Get<Game2LoadData>("Game02Stage");
		Game2Controller gc = Play.Get<Game2Controller>("Game02Stage");
		SEASONNAME[] seasons = { SEASONNAME.SPRING, SEASONNAME.SUMMER, SEASONNAME.FALL, SEASONNAME.WINTER, SEASONNAME.SPRING };
		for (int i = 0; i < seasons.Length; i++)
		{
			// A first login 30·i+1 minutes ago gives season i, so the fifth step wraps back to
			// spring. The timer then shows 28 or 29 of the 30 minutes left.
			gl.time_firstlogin = Play.Minutes(30 * i + 1);
			Assert.Equal(seasons[i], gc.getSeason());
			Assert.Matches(@"^2[89]:\d\d$", Play.Text("Timer"));
		}
		// A first login 10 minutes ahead makes the time 0, which is spring.
		gl.time_firstlogin = Play.Minutes(-10);
		Assert.Equal(0, gc.getTime());
		Assert.Equal(SEASONNAME.SPRING, gc.getSeason());
	}

	[Fact]
	public void Totals_AreShownInGroupsOfThree_AndStopAtTheirLimit()
	{
		Play.Start(Play.Played() + "GETTARGET1=2 TOTALTARGET1=1234567 GETTARGET2=2 TOTALTARGET2=5007 GETTARGET3=2 "
			+ "GETTARGET4=2 TOTALTARGET4=999 TOTALTARGET5=9999999");
		Game02Controller gc = Play.Get<Game02Controller>("GameController");
		// Target 4 goes from 999 to 1000, shown as 1,000. Target 5 is already at 9999999 and stays
		// there.
		gc.addTotalTarget(4);
		gc.addTotalTarget(5);
		Assert.Equal(9999999, PlayerPrefs.GetInt("TOTALTARGET5"));

		Play.Do("click Button_PictorialBook", "wait 1");
		Assert.Equal("1,234,567本", Play.Text("PictorialParts00/total"));
		Assert.Equal("5,007本", Play.Text("PictorialParts01/total"));
		// Target 3 was found but has no total saved, so it shows 0.
		Assert.Equal("0本", Play.Text("PictorialParts02/total"));
		Assert.Equal("1,000本", Play.Text("PictorialParts03/total"));
	}

	[Fact]
	public void Messages_AppearOneAtATime_InTheOrderAsked()
	{
		Play.ToGame(Play.Played());
		Game2Message ms = Play.Get<Game2Message>("Game02Stage");
		// Two messages are queued. The second is shown only after OK closes the first.
		ms.SetMessage(0);
		ms.SetMessage(3);
		Assert.Equal(ms.ErrorText[0], Play.Text("Message1/Text"));
		Play.Do("click Message1/OK", "wait 0.1");
		Assert.Equal(ms.ErrorText[3], Play.Text("Message1/Text"));
		Play.Do("click Message1/OK", "wait 0.1");
		Assert.False(Play.Shown("Message1"));
	}

	[Fact]
	public void Pull_DropsBackWhenLetGoEarly_AndALateHarvestGivesTheTimeOutCarrot()
	{
		// Sprouted at minute 50 and left until minute 900, well past the 720-minute limit; the
		// withered carrot was found before, so no window shows.
		Play.ToGame(Play.Played(900) + JobTests.Plot("Field1", 50, 0, 0, 3000) + "GETTARGET11=2");
		// A pull of 20 is let go early. The carrot drops back to a y of -11 and its pull effect
		// starts again.
		Play.Do("wait 0.5", "pull Field1/target 20");
		Assert.Equal(-11f, Play.Get<Transform>("Field1/target").localPosition.y);
		Assert.True(Play.Get<pullEffect>("Field1/target").enabled);

		// A pull of 150 harvests the carrot. The time-out carrot adds to TOTALTARGET11, and no
		// window shows because GETTARGET11 was set.
		Assert.Contains("audio: play SE_03", Play.Do("pull Field1/target 150", "wait 1.5"));
		Assert.False(Play.Shown("Message2"));
		Assert.Equal(1, PlayerPrefs.GetInt("TOTALTARGET11"));
		Assert.Equal(610, Play.Money);
	}
}
