/*
 * Drives the menu scene through Host commands and the engine, then checks the scoreboard labels,
 * the ID kept in preferences and the database, and the ad lines the stubs print.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void Scoreboard_shows_stored_lists_with_a_missing_entry_as_0()
	{
		store("3_whole_score", new[] { 900, 800, 700, 600 }, new[] { 100, 200, 300, 400, 500 });
		Engine.load("Main");
		// Right after load and before any frame, the label still holds its placeholder.
		Assert.Equal("Loading...", text("UI_whole_score_best_1"));
		run("wait 0.02");
		// Only four best scores are stored, so the fifth label shows 0.
		Assert.Equal(new[] { "900", "800", "700", "600", "0" }, labels("whole_score_best_", 5));
		Assert.Equal(new[] { "100", "200", "300", "400", "500" }, labels("whole_score_current_", 5));
		Assert.Equal(new[] { "0", "0", "0", "0", "0", "0" }, labels("my_score_best_", 3).Concat(labels("my_score_current_", 3)));

		string me = PlayerPrefs.GetString("myID", "none");
		// This node is written after the menu is already showing, and one more frame is enough for
		// the labels to show it.
		store("4_player_score/" + me, new[] { 50, 40, 30 }, new[] { 30, 50, 40 });
		run("wait 0.02");
		Assert.Equal(new[] { "50", "40", "30", "30", "50", "40" }, labels("my_score_best_", 3).Concat(labels("my_score_current_", 3)));
	}

	[Fact]
	public void First_launch_pushes_an_ID_and_later_launches_write_the_time_under_it()
	{
		Engine.load("Main");
		run("wait 0.02");
		string me = PlayerPrefs.GetString("myID", "none");
		Assert.NotEqual("none", me);
		Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d:\d{4} ", read(db + "2_ID/" + me).StringValue);

		Engine.load("Main");
		run("wait 0.02");
		Assert.Equal(me, PlayerPrefs.GetString("myID", "none"));
		string[] writes = lines().Where(line => line.StartsWith("firebase: " + db + "2_ID")).ToArray();
		// The two launches give two writes at the same ID: the push on the first launch and the
		// time on the second.
		Assert.Equal(2, writes.Length);
		Assert.All(writes, line => Assert.StartsWith("firebase: " + db + "2_ID/" + me + " = ", line));
	}

	[Fact]
	public void Start_button_removes_the_banner_and_loads_the_round()
	{
		Engine.load("Main");
		run("wait 0.02");
		printed.GetStringBuilder().Clear();
		// The tap only asks for the level, and the wait's frame ends by loading it.
		run("tap Start_Button", "wait 0.02");

		Assert.Equal("ads: banner destroyed", lines()[0]);
		Assert.Null(GameObject.Find("Main"));
		Assert.NotNull(GameObject.Find("GameManager"));
	}

	[Fact]
	public void Back_key_shows_the_interstitial_and_quits_when_it_closes()
	{
		Engine.load("Main");
		run("wait 0.1");
		Assert.Equal(new[] { "ads: banner loaded at Top", "ads: interstitial loaded" }, lines().Where(line => line.StartsWith("ads:")));
		Assert.False(Engine.quit);

		// one press in a slow frame that holds two physics steps
		printed.GetStringBuilder().Clear();
		Engine.press(KeyCode.Escape);
		// Two physics steps run with the key down, yet the interstitial shows and closes once.
		Engine.frame(2);
		Assert.True(Engine.quit);
		Assert.Equal(new[] { "ads: interstitial shown", "ads: interstitial closed", "ads: banner destroyed", "ads: interstitial destroyed" }, lines());
	}
}
