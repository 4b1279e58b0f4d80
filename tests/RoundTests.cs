/*
 * Plays whole rounds through the harness's scripted commands (wait, tap, hit, enter, key) and
 * checks what follows: stage timing and speed growth, which objects spawn at which stage, touch
 * movement and missile fire, hits and scores, the slow-motion ending, the return to the menu with
 * its ad calls, and the removal of objects at walls and bounds. Several tests find new objects by
 * comparing Engine.live() with a set of objects already seen after each 0.02 s step, and record
 * the stage, position or time at which each one appeared.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : Play
{
	[Fact]
	public void Stages_rise_every_15_seconds_and_speeds_from_stage_6()
	{
		start_round();
		Assert.Equal(1, GameManager.stage);
		// Each stage lasts 15 s, so the change from stage 1 to 2 falls between 14.9 s and 15.1 s.
		run("wait 14.9");
		Assert.Equal(1, GameManager.stage);
		run("wait 0.2");
		Assert.Equal(2, GameManager.stage);
		// At 60.1 s four boundaries have passed, giving stage 5, where the speeds are still at
		// their base values.
		run("wait 45.1");
		Assert.Equal(5, GameManager.stage);
		Assert.Equal(new[] { 0.5f, 0.8f, 0.3f }, new[] { GameManager.bubble_moving_speed, GameManager.bullet_moving_speed, GameManager.boss_moving_speed });
		run("wait 15");
		Assert.Equal(6, GameManager.stage);
		Assert.Equal(0.6, GameManager.bubble_moving_speed, 4);
		run("wait 15");
		Assert.Equal(7, GameManager.stage);
		// Stage 7 applies the stage-6 growth twice: 0.5 × 1.2² = 0.72, 0.8 × 1.2² = 1.152 and 0.3
		// × 1.1² = 0.363.
		Assert.Equal(new[] { 0.72, 1.152, 0.363 }, new double[] { GameManager.bubble_moving_speed, GameManager.bullet_moving_speed, GameManager.boss_moving_speed }, (a, b) => System.Math.Abs(a - b) < 1e-4);

		Transform bubble = GameObject.Find("Enemy_Bubble_Item").transform, bullet = GameObject.Find("Enemy_Bullet").transform;
		float bubble_y = bubble.position.y, bullet_y = bullet.position.y;
		run("wait 0.02");
		// One 0.02 s step should move each object down by speed × time, for example 1.152 × 0.02 =
		// 0.02304 for the bullet.
		Assert.Equal(-0.72 * 0.02, bubble.position.y - bubble_y, 4);
		Assert.Equal(-1.152 * 0.02, bullet.position.y - bullet_y, 4);
	}

	[Fact]
	public void Spawns_follow_the_stages_and_the_boss_fires_a_missile_a_second()
	{
		start_round();
		// Objects present at the start are put in the set first, so only objects created during
		// the round count as spawns.
		var seen = new HashSet<GameObject>(Engine.live());
		var spawns = new List<(string name, int stage, Vector3 at, float time)>();
		while (GameManager.stage < 5)
		{
			run("wait 0.02");
			foreach (GameObject go in Engine.live()) if (seen.Add(go)) spawns.Add((go.name, GameManager.stage, go.transform.position, Time.time));
		}
		// Returns the distinct stages before 5, in the order first seen, in which objects with the
		// given name appeared.
		int[] stages(string name) => spawns.Where(s => s.name == name && s.stage < 5).Select(s => s.stage).Distinct().ToArray();

		Assert.Equal(new[] { 1, 4 }, stages("Enemy_Bubble_Item"));
		Assert.Equal(new[] { 2, 4 }, stages("Enemy_Bullet"));
		Assert.All(spawns.Where(s => s.name == "Enemy_Bubble_Item" || s.name == "Enemy_Bullet"), s => Assert.True(s.at.y == 3 && s.at.x >= -0.5f && s.at.x <= 0.5f));
		// Exactly one boss appears, in stage 3, at (-0.7, 1).
		var boss = Assert.Single(spawns, s => s.name == "Enemy_Boss");
		Assert.Equal((3, -0.7f, 1f), (boss.stage, boss.at.x, boss.at.y));

		// The first eight boss missiles come about one second apart, and each starts at the boss's
		// x of -0.7.
		var volley = spawns.Where(s => s.name == "Boss_missile(Clone)").Take(8).ToList();
		Assert.Equal(8, volley.Count);
		Assert.All(volley.Zip(volley.Skip(1)), pair => Assert.InRange(pair.Second.time - pair.First.time, 0.99f, 1.03f));
		Assert.All(volley, s => Assert.Equal(-0.7f, s.at.x, 4));
	}

	[Fact]
	public void A_touch_moves_the_craft_and_fires_ten_missiles_until_death()
	{
		start_round();
		GameObject player = GameObject.Find("Player");
		var animator = player.GetComponent<Animator>();
		// The muzzle is looked up again on each call, so it follows the craft as it moves.
		Vector3 muzzle() => GameObject.Find("MissilePosition").transform.position;
		var fired = new List<float>();
		// Steps about seconds × 50 times at 0.02 s and records each new player missile, which must
		// appear at the muzzle.
		void watch(float seconds)
		{
			var seen = new HashSet<GameObject>(Engine.live());
			for (int n = 0; n < seconds * 50; n++)
			{
				run("wait 0.02");
				foreach (GameObject go in Engine.live().Where(go => go.name == "Cat_Missile(Clone)" && seen.Add(go)))
				{
					Assert.Equal((muzzle().x, muzzle().y), (go.transform.position.x, go.transform.position.y));
					fired.Add(Time.time);
				}
			}
		}

		run("tap Left_key");
		// One tap moves the craft 0.06 to the left and starts the left animation.
		Assert.Equal(-0.06f, player.transform.position.x, 4);
		Assert.True(animator.GetBool("Left_Motion"));
		// Firing has not started by about 0.28 s, but by about 0.32 s the left motion has ended
		// and the attack motion is on.
		watch(0.28f);
		Assert.False(animator.GetBool("Attack_Motion"));
		watch(0.04f);
		Assert.False(animator.GetBool("Left_Motion"));
		Assert.True(animator.GetBool("Attack_Motion"));
		watch(1.5f);
		// One tap gives ten missiles about 0.1 s apart, so the volley is over well within 1.5 s.
		Assert.Equal(10, fired.Count);
		Assert.All(fired.Zip(fired.Skip(1)), pair => Assert.InRange(pair.Second - pair.First, 0.09f, 0.11f));

		run("tap Right_key");
		Assert.Equal(0f, player.transform.position.x, 4);
		Assert.True(animator.GetBool("Right_Motion"));
		watch(1.5f);
		Assert.Equal(20, fired.Count);

		wait_for("Enemy_item");
		// Once the player has been hit, later taps neither move the craft nor start any motion or
		// missile.
		run("hit Player Enemy_item", "tap Left_key", "tap Right_key");
		watch(1);
		Assert.Equal(0f, player.transform.position.x, 4);
		Assert.False(animator.GetBool("Left_Motion") || animator.GetBool("Right_Motion"));
		Assert.Equal(20, fired.Count);
	}

	[Fact]
	public void Missiles_kill_a_bubble_in_three_hits_and_the_boss_in_forty()
	{
		start_round();
		GameObject enemy = wait_for("Enemy_item");
		// item_1 is the drop that the part reveals when it dies.
		GameObject item = enemy.GetComponent<Enemy_hp>().item_1;
		run("wait 0.02", "tap Left_key");
		// The part takes three missiles: the score stays 0 and the drop stays hidden until the
		// third hit, and each missile is removed when it hits.
		for (int hit = 1; hit <= 3; hit++)
		{
			Assert.Equal(0, GameManager.Score);
			Assert.False(item.activeSelf);
			GameObject missile = wait_for("Cat_Missile(Clone)");
			run("hit Cat_Missile(Clone) Enemy_item", "wait 0.02");
			Assert.DoesNotContain(missile, Engine.live());
		}
		Assert.Equal(10, GameManager.Score);
		Assert.True(item.activeInHierarchy);
		Assert.DoesNotContain(enemy, Engine.live());
		// Collecting the drop adds 20, taking the score from 10 to 30.
		run("enter Player Item", "wait 0.02");
		Assert.Equal(30, GameManager.Score);
		Assert.DoesNotContain(item, Engine.live());
		Assert.Equal("30", text("Bar_score"));

		GameObject boss = wait_for("cat_boss");
		run("wait 0.02");
		for (int hit = 1; hit <= 40; hit++)
		{
			Assert.Contains(boss, Engine.live());
			// A tap fires ten missiles, so a new tap is needed before hits 1, 11, 21 and 31.
			if (hit % 10 == 1) run("tap Left_key");
			wait_for("Cat_Missile(Clone)");
			run("hit Cat_Missile(Clone) cat_boss");
			// Each hit adds 5, reaching 225 at hit 39. The killing hit sets the score to 430,
			// which is 200 more than 30 + 5 × 40.
			Assert.Equal(hit < 40 ? 30 + 5 * hit : 430, GameManager.Score);
		}
		run("wait 0.02");
		Assert.DoesNotContain(boss, Engine.live());
		Assert.Equal("430", text("Bar_score"));
	}

	[Fact]
	public void Touching_an_enemy_ends_the_round_in_slow_motion_once()
	{
		// the time scale, and whether the end score, the main button and the score window are shown
		(float, bool, bool, bool) end() => (Time.timeScale, GameObject.Find("Game_end_score").GetComponent<UILabel>().enabled,
			Engine.find("Main_Button").activeSelf, GameObject.Find("Score_window").GetComponent<UISprite>().enabled);

		foreach (string enemy in new[] { "Enemy_item", "Enemy_Bullet", "Boss_missile(Clone)", "cat_boss" })
		{
			start_round();
			wait_for(enemy);
			// Touching the bubble body does not kill the player.
			run("hit Player Enemy_Bubble_Item");
			Assert.True(Airplane.Cat_Alive);

			printed.GetStringBuilder().Clear();
			// The player is hit twice in one step, but only one score write may be printed, so the
			// round ends only once.
			run("hit Player " + enemy, "hit Player " + enemy);
			Assert.False(Airplane.Cat_Alive);
			Assert.Equal(0.3f, Time.timeScale);
			Assert.Single(lines(), line => line.StartsWith("firebase: " + db + "3_whole_score = {best: {1: 0"));
			// The end screen stays hidden at a time scale of 0.3 until between 1.6 s and 1.7 s,
			// then it appears and the time scale goes back to 1.
			run("wait 1.6");
			Assert.Equal((0.3f, false, false, false), end());
			run("wait 0.1");
			Assert.Equal((1f, true, true, true), end());
			Assert.Equal("" + GameManager.Score, text("Game_end_score"));
		}

		// leaving during the slow motion does not carry it into the next round
		start_round();
		wait_for("Enemy_item");
		run("hit Player Enemy_item", "key escape", "wait 0.04");
		start_round();
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Rounds_go_back_to_the_menu_and_from_the_fifth_an_interstitial_shows_first()
	{
		// cntAd counts the rounds started. After the fifth round it is back at 0, and that round
		// shows an interstitial before it is destroyed.
		for (int round = 1; round <= 5; round++)
		{
			start_round();
			Assert.Equal(round, PlayerPrefs.GetInt("cntAd", 0));
			if (round == 2)
			{
				wait_for("Enemy_item");
				run("hit Player Enemy_item", "wait 2");
			}
			printed.GetStringBuilder().Clear();
			run(round == 2 ? "tap Main_Button" : "key escape");
			// in round 3 the key's frame comes before the next physics step
			Engine.frame(round == 3 ? 0 : 1);
			run("wait 0.02");
			string[] leaving = round < 5 ? new[] { "ads: banner destroyed", "ads: interstitial destroyed" }
				: new[] { "ads: banner destroyed", "ads: interstitial shown", "ads: interstitial closed", "ads: interstitial destroyed" };
			// Only the first lines printed after leaving are compared with the expected ad calls.
			Assert.Equal(leaving, lines().Take(leaving.Length));
			Assert.NotNull(GameObject.Find("Main"));
		}
		Assert.Equal(0, PlayerPrefs.GetInt("cntAd", 0));
	}

	[Fact]
	public void Bullets_are_removed_at_the_wall_and_the_player_and_Bound_removes_what_enters()
	{
		start_round();
		GameObject bubble = wait_for("Enemy_Bubble_Item"), part = wait_for("Enemy_item");
		// When the bubble enters Bound, both the bubble and the part it carries are removed.
		run("enter Bound Enemy_Bubble_Item", "wait 0.02");
		Assert.DoesNotContain(bubble, Engine.live());
		Assert.DoesNotContain(part, Engine.live());

		GameObject bullet = wait_for("Enemy_Bullet");
		run("hit Enemy_Bullet Under_wall", "wait 0.02");
		Assert.DoesNotContain(bullet, Engine.live());
		bullet = wait_for("Enemy_Bullet");
		run("hit Enemy_Bullet Player", "wait 0.02");
		Assert.DoesNotContain(bullet, Engine.live());
	}
}
