/*
 * Seeds stored score lists, ends a round at a score of 60 with die_at_60, and checks where 60
 * lands. It is inserted in order into the five-entry best lists, pushing out the lowest entry, and
 * placed first in the recent lists, pushing out the oldest. The first test checks the menu labels,
 * and the second checks the stored data for both the whole list and the player's own list.
 */
using UnityEngine;
using Xunit;

public class ScoreTests : Play
{
	[Fact]
	public void A_rounds_score_reaches_the_menus_scoreboard()
	{
		store("3_whole_score", new[] { 90, 70, 50, 30, 10 }, new[] { 5, 4, 3, 2, 1 });
		die_at_60();
		run("wait 2", "tap Main_Button", "wait 0.04");

		Assert.Equal(new[] { "60", "60" }, new[] { text("UI_my_score_best_1"), text("UI_my_score_current_1") });
		Assert.Equal(new[] { "90", "70", "60", "50", "30" }, labels("whole_score_best_", 5));
		Assert.Equal(new[] { "60", "5", "4", "3", "2" }, labels("whole_score_current_", 5));
	}

	[Fact]
	public void A_death_inserts_the_score_into_the_best_lists_and_puts_it_first_in_the_recent_ones()
	{
		// myID selects the per-player path 4_player_score/me that the second store call seeds.
		PlayerPrefs.SetString("myID", "me");
		store("3_whole_score", new[] { 90, 70, 50, 30, 10 }, new[] { 5, 4, 3, 2, 1 });
		store("4_player_score/me", new[] { 90, 70, 50, 30, 10 }, new[] { 15, 14, 13, 12, 11 });
		die_at_60();

		Assert.Equal(new[] { "90", "70", "60", "50", "30" }, list(read(db + "3_whole_score"), "best"));
		Assert.Equal(new[] { "60", "5", "4", "3", "2" }, list(read(db + "3_whole_score"), "current"));
		Assert.Equal(new[] { "90", "70", "60", "50", "30" }, list(read(db + "4_player_score/me"), "best"));
		Assert.Equal(new[] { "60", "15", "14", "13", "12" }, list(read(db + "4_player_score/me"), "current"));
	}
}
