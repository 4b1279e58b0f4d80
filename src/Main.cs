/*
 * Runs the title scoreboard and its ads. Start puts placeholders on every score label, then gets
 * this device's ID and registers it with a timestamp, then subscribes to the shared score node and
 * to this player's child node. Each value change is parsed into the int fields and only sets a
 * flag; the frame loop then copies the fields into the labels. A banner loads at once and an
 * interstitial is preloaded, so the back key can show it and quit when it closes, or quit at once
 * if it has not loaded.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;
using AnimationOrTween;


public class Main : MonoBehaviour {

	public UILabel UI_my_score_best_1, UI_my_score_best_2, UI_my_score_best_3, UI_my_score_best_4, UI_my_score_best_5;

	public UILabel UI_my_score_current_1, UI_my_score_current_2, UI_my_score_current_3;

	public UILabel UI_whole_score_best_1, UI_whole_score_best_2, UI_whole_score_best_3, UI_whole_score_best_4, UI_whole_score_best_5;

	public UILabel UI_whole_score_current_1, UI_whole_score_current_2, UI_whole_score_current_3, UI_whole_score_current_4, UI_whole_score_current_5;

	public UIButton Start_Button;

	private int my_score_best_1, my_score_best_2, my_score_best_3, my_score_best_4, my_score_best_5;
	private int my_score_current_1, my_score_current_2, my_score_current_3, my_score_current_4, my_score_current_5;
	private int whole_score_best_1, whole_score_best_2, whole_score_best_3, whole_score_best_4, whole_score_best_5;
	private int whole_score_current_1, whole_score_current_2, whole_score_current_3, whole_score_current_4, whole_score_current_5;

	/// <summary>
	/// Handoff between the score listeners and the frame loop: listeners only set it, and the next
	/// FixedUpdate or Update, whichever comes first, writes every label and clears it.
	/// </summary>
	private bool updateScoreNeeded;

	private IFirebase fb_id_node;
	private IFirebase fb_whole_score_node, fb_my_score_node;
	/// <summary>
	/// The delegates are kept in fields so load_play_scene can remove the very instances that were
	/// added.
	/// </summary>
	private EventHandler<ChangedEventArgs> whole_score_listener, my_score_listener;

	
	// admob
	BannerView bannerView;
	InterstitialAd interstitial;
	
	private string myID;
	
	// node_string
	private string fb_id_node_string = "https://scores-db.example/g002_air_fighter/2_ID";
	private string fb_whole_score_node_string = "https://scores-db.example/g002_air_fighter/3_whole_score";
	private string fb_player_score_node_string = "https://scores-db.example/g002_air_fighter/4_player_score";
	
	// admob_string
	private string banner_id = "YOUR_BANNER_AD_UNIT_ID";
	private string interstitial_id = "YOUR_INTERSTITIAL_AD_UNIT_ID";


	// Use this for initialization
	void Start () 
	{
		// Starting false keeps the "Loading..." text on screen until the first snapshot arrives.
		updateScoreNeeded = false;

		show_loading_sign_on_scoreboard();

		// This must run before init_fb_node, which builds the player node as a child named by
		// myID.
		myID = get_myID(); // 먼저 이 단말에서 할당한 ID를 불러옴
		init_fb_node(); // 이 단말과 쓰이는 파이어베이스 노드들을 초기화

		// Admob 뷰 디자인 설정
		show_admob_banner();
		prepare_admob_interstitial();
	}

	void FixedUpdate () 
	{
		if( updateScoreNeeded )
		{
			show_score();
		}
	}

	void Update () 
	{
		// Read here, once a rendered frame: FixedUpdate may miss a key-down or see it twice.
		// The back key shows the interstitial if it has loaded. Closing the ad quits through
		// HandleOnAdClosed; otherwise the app quits at once.
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			// The interstitial was requested in Start, so this is true only once that request has
			// finished loading.
			if( interstitial.IsLoaded() )
			{
				show_admob_interstitial();
			}
			else
			{
				finish_application();
			}
		}

		if( updateScoreNeeded )
		{
			show_score();
		}
	}

	private void finish_application()
	{
		// Both ads are released before quitting; this runs from the back key or from
		// HandleOnAdClosed.
		bannerView.Destroy();
		interstitial.Destroy();
		
		Application.Quit();
	}

	private void show_loading_sign_on_scoreboard()
	{
		UI_my_score_best_1.text = "Loading...";
		UI_my_score_best_2.text = "Loading...";
		UI_my_score_best_3.text = "Loading...";
		
		UI_my_score_current_1.text = "Loading...";
		UI_my_score_current_2.text = "Loading...";
		UI_my_score_current_3.text = "Loading...";

		UI_whole_score_best_1.text = "Loading...";
		UI_whole_score_best_2.text = "Loading...";
		UI_whole_score_best_3.text = "Loading...";
		UI_whole_score_best_4.text = "Loading...";
		UI_whole_score_best_5.text = "Loading...";
		
		UI_whole_score_current_1.text = "Loading...";
		UI_whole_score_current_2.text = "Loading...";
		UI_whole_score_current_3.text = "Loading...";
		UI_whole_score_current_4.text = "Loading...";
		UI_whole_score_current_5.text = "Loading...";
		
	}

	private string get_myID()
	{
		fb_id_node = Firebase.CreateNew(fb_id_node_string);
			// "none" is the default returned when no ID has been saved, so it marks a first run on
			// this device.
			myID = PlayerPrefs.GetString("myID", "none");

			if( myID.Equals("none") )
			{
				// Push adds a new child with a generated key; that key becomes this device's ID
				// and is saved so later runs reuse it.
				IFirebase temp_node = fb_id_node.Push();

				myID = temp_node.Key;

				PlayerPrefs.SetString("myID", myID);

				// The value is the local time with fractions of a second and the zone offset,
				// written under the new ID.
				temp_node.SetValue(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff (K)"));
			}
			else
			{
				// On later runs the same ID node gets a fresh timestamp, so it records the latest
				// launch.
				fb_id_node.Child(myID).SetValue(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff (K)"));
			}

		return myID;
	}

	private void init_fb_node()
	{
		Debug.Log("init_fb_node");

		fb_whole_score_node = Firebase.CreateNew(fb_whole_score_node_string);
		// The assignment inside += stores the lambda in the field and subscribes it in one step.
		fb_whole_score_node.ValueUpdated += whole_score_listener = ( sender, e ) =>
		{
			whole_score_updated(e);
		};

		// Only this player's subtree is watched, so changes for other IDs do not raise this
		// listener.
		fb_my_score_node = Firebase.CreateNew(fb_player_score_node_string).Child(myID);
		fb_my_score_node.ValueUpdated += my_score_listener = ( sender, e ) =>
		{
			my_score_updated(e);
		};
	}

	private void whole_score_updated(ChangedEventArgs e)
	{
		Debug.Log("all_score_updated");
		
		// The shared node is read as best/1..5 and current/1..5; each call walks the same
		// snapshot.
		whole_score_best_1 = get_score(e, "best", "1");
		whole_score_best_2 = get_score(e, "best", "2");
		whole_score_best_3 = get_score(e, "best", "3");
		whole_score_best_4 = get_score(e, "best", "4");
		whole_score_best_5 = get_score(e, "best", "5");
		
		whole_score_current_1 = get_score(e, "current", "1");
		whole_score_current_2 = get_score(e, "current", "2");
		whole_score_current_3 = get_score(e, "current", "3");
		whole_score_current_4 = get_score(e, "current", "4");
		whole_score_current_5 = get_score(e, "current", "5");

		update_score();
	}

	private void my_score_updated(ChangedEventArgs e)
	{
		Debug.Log("my_score_updated");
		
		// The player's subtree has the same best and current layout as the shared node.
		my_score_best_1 = get_score(e, "best", "1");
		my_score_best_2 = get_score(e, "best", "2");
		my_score_best_3 = get_score(e, "best", "3");
		my_score_best_4 = get_score(e, "best", "4");
		my_score_best_5 = get_score(e, "best", "5");
		
		my_score_current_1 = get_score(e, "current", "1");
		my_score_current_2 = get_score(e, "current", "2");
		my_score_current_3 = get_score(e, "current", "3");
		my_score_current_4 = get_score(e, "current", "4");
		my_score_current_5 = get_score(e, "current", "5");
		
		update_score();
	}

	/// <summary>
	/// A missing or empty child gives 0, so a snapshot lacking current/4 shows "0" for that slot.
	/// Text that is not an integer makes int.Parse throw, and the fields after it in the calling
	/// listener keep their old values.
	/// </summary>
	private int get_score(ChangedEventArgs e, string node_name_1, string node_name_2)
	{
		string score_str = string.Empty;
		int value = 0;
		
		// Child is called on the snapshot for the two key levels, for example "best" then "3".
		score_str = e.DataSnapshot.Child(node_name_1).Child(node_name_2).StringValue;
		
		if( ! string.IsNullOrEmpty(score_str) )
		{
			value = int.Parse(score_str);
		}
		
		return value;	
	}

	private void show_admob_banner()
	{
		string adUnitId = banner_id;
		
		// Create a 320x50 banner at the top of the screen.
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
		
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		
		// Load the banner with the request.
		bannerView.LoadAd(request);
	}
	
	private void prepare_admob_interstitial()
	{
		string interstitialUnitId = interstitial_id;
		
		// The ad is requested here, well before the back key, so it can be ready when needed.
		interstitial = new InterstitialAd(interstitialUnitId);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
		
		// Called when the ad is closed.
		interstitial.OnAdClosed += HandleOnAdClosed;
	}

	public void HandleOnAdClosed(System.Object sender, EventArgs args) 
	{
		finish_application();
	}

	private void show_admob_interstitial()
	{
		interstitial.Show();
	} 

	private void update_score()
	{
		updateScoreNeeded = true;
	}

	private void show_score()
	{
		// The flag is cleared before the labels are written, so a listener that fires afterwards
		// sets it again and gets another pass.
		updateScoreNeeded = false;
		
		// my score
		UI_my_score_best_1.text = string.Empty + my_score_best_1;
		UI_my_score_best_2.text = string.Empty + my_score_best_2;
		UI_my_score_best_3.text = string.Empty + my_score_best_3;
		
		UI_my_score_current_1.text = string.Empty + my_score_current_1;
		UI_my_score_current_2.text = string.Empty + my_score_current_2;
		UI_my_score_current_3.text = string.Empty + my_score_current_3;
		
		// whole score
		UI_whole_score_best_1.text = string.Empty + whole_score_best_1;
		UI_whole_score_best_2.text = string.Empty + whole_score_best_2;
		UI_whole_score_best_3.text = string.Empty + whole_score_best_3;
		UI_whole_score_best_4.text = string.Empty + whole_score_best_4;
		UI_whole_score_best_5.text = string.Empty + whole_score_best_5;
		
		UI_whole_score_current_1.text = string.Empty + whole_score_current_1;
		UI_whole_score_current_2.text = string.Empty + whole_score_current_2;
		UI_whole_score_current_3.text = string.Empty + whole_score_current_3;
		UI_whole_score_current_4.text = string.Empty + whole_score_current_4;
		UI_whole_score_current_5.text = string.Empty + whole_score_current_5;
	}

	/// <summary>
	/// The ads and the score listeners are released before leaving this scene, because they are created
	/// again on the next Start.
	/// </summary>
	private void load_play_scene()
	{
		bannerView.Destroy();
		interstitial.Destroy();
		fb_whole_score_node.ValueUpdated -= whole_score_listener;
		fb_my_score_node.ValueUpdated -= my_score_listener;
		Application.LoadLevel("Game");
	}
}
