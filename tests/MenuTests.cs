using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	// records a label's text when the scene's Start calls have run, before any frame's update
	class Peek : MonoBehaviour
	{
		public static string seen;
		void Start() { seen = text("UI_whole_score_best_1"); }
	}

	[Fact]
	public void Scoreboard_shows_stored_lists_with_a_missing_entry_as_0()
	{
		Firebase.CreateNew(db + "3_whole_score").SetValue(new Dictionary<string, object> {
			["best"] = new Dictionary<string, object> { ["1"] = "900", ["2"] = "800", ["3"] = "700", ["4"] = "600" },
			["current"] = new Dictionary<string, object> { ["1"] = "100", ["2"] = "200", ["3"] = "300", ["4"] = "400", ["5"] = "500" } });
		Engine.load("Main");
		GameObject.Find("Main").AddComponent<Peek>();
		run("wait 0.02");

		Assert.Equal("Loading...", Peek.seen);
		Assert.Equal(new[] { "900", "800", "700", "600", "0", "100", "200", "300", "400", "500", "0", "0", "0" }, new[] {
			text("UI_whole_score_best_1"), text("UI_whole_score_best_2"), text("UI_whole_score_best_3"), text("UI_whole_score_best_4"), text("UI_whole_score_best_5"),
			text("UI_whole_score_current_1"), text("UI_whole_score_current_2"), text("UI_whole_score_current_3"), text("UI_whole_score_current_4"), text("UI_whole_score_current_5"),
			text("UI_my_score_best_1"), text("UI_my_score_current_1"), text("UI_my_score_current_3") });

		string me = PlayerPrefs.GetString("myID", "none");
		Firebase.CreateNew(db + "4_player_score/" + me).SetValue(new Dictionary<string, object> {
			["best"] = new Dictionary<string, object> { ["1"] = "50", ["2"] = "40", ["3"] = "30" },
			["current"] = new Dictionary<string, object> { ["1"] = "30", ["2"] = "50", ["3"] = "40" } });
		run("wait 0.02");
		Assert.Equal(new[] { "50", "40", "30", "30", "50", "40" }, new[] {
			text("UI_my_score_best_1"), text("UI_my_score_best_2"), text("UI_my_score_best_3"),
			text("UI_my_score_current_1"), text("UI_my_score_current_2"), text("UI_my_score_current_3") });
	}
}
