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
		Assert.Equal(new[] { "90", "70", "60", "50", "30", "60", "5", "4", "3", "2" }, new[] {
			text("UI_whole_score_best_1"), text("UI_whole_score_best_2"), text("UI_whole_score_best_3"), text("UI_whole_score_best_4"), text("UI_whole_score_best_5"),
			text("UI_whole_score_current_1"), text("UI_whole_score_current_2"), text("UI_whole_score_current_3"), text("UI_whole_score_current_4"), text("UI_whole_score_current_5") });
	}
}
