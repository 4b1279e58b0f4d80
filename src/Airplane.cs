/*
 * Drives the player's ship: touch handlers nudge it sideways and arm a burst of missiles that the
 * Shoot coroutine fires, and a lethal collision ends the round in slow motion before showing the
 * score window. On death the round's GameManager.Score is merged into two Firebase lists, one
 * shared by all players and one under this player's ID, each keeping the five most recent and the
 * five best scores. Snapshot callbacks fill the local lists and set the flags that write_score
 * checks. Cat_Alive is static so Boss_hp and Enemy_hp can stop awarding points after death.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Airplane : MonoBehaviour {
    public UIButton Left_key;
    public UIButton Right_key;
    public UIButton Main_Button;
    public UILabel Game_end_score;
    public UISprite Score_window;
    public Transform MissilePosition;
    public GameObject Cat_Missile;

    /// <summary>
    /// Missiles left in the current burst; each touch resets it to 10 and Shoot spends one per 0.1
    /// s tick.
    /// </summary>
    int Player_bullet;

    /// <summary>
    /// Being static, it is shared with Boss_hp and Enemy_hp, which read it to withhold points once
    /// the player is dead.
    /// </summary>
    public static bool Cat_Alive = true;

    bool Left_Button;
    bool Right_Button;
    Animator animator;
    bool Left_Motion;
    bool Right_Motion;
    bool Attack_Motion;

    bool My_shoot;

    // my score
    private int my_score_best_1 = 0;
    /// <summary>
    /// Slots 1 to 5 hold the personal best scores in descending order, slot 1 highest.
    /// </summary>
    private int my_score_best_2 = 0;
    private int my_score_best_3 = 0;
    private int my_score_best_4 = 0;
    private int my_score_best_5 = 0;

    /// <summary>
    /// Personal recent list, slot 1 newest; calc_my_score shifts every slot down by one and drops
    /// slot 5.
    /// </summary>
    private int my_score_current_1 = 0;
    private int my_score_current_2 = 0;
    private int my_score_current_3 = 0;
    private int my_score_current_4 = 0;
    private int my_score_current_5 = 0;

    // whole score
    private int whole_score_best_1 = 0;
    private int whole_score_best_2 = 0;
    private int whole_score_best_3 = 0;
    private int whole_score_best_4 = 0;
    private int whole_score_best_5 = 0;

    /// <summary>
    /// The shared lists follow the same layout as the personal ones.
    /// </summary>
    private int whole_score_current_1 = 0;
    private int whole_score_current_2 = 0;
    private int whole_score_current_3 = 0;
    private int whole_score_current_4 = 0;
    private int whole_score_current_5 = 0;

    // firebase related
    private string fb_test_node_string = "https://scores-demo.example/g002_air_fighter/1_test";
    private string fb_whole_score_node_string = "https://scores-db.example/g002_air_fighter/3_whole_score";
    private string fb_player_score_node_string = "https://scores-db.example/g002_air_fighter/4_player_score";

    private IFirebase fb_test_node;
    private IFirebase fb_whole_score_node;
    private IFirebase fb_my_score_node;
    private string myID;
    /// <summary>
    /// Set by any overall-score snapshot or a non-empty test echo; until then write_score skips
    /// every write.
    /// </summary>
    private bool isNetworkOK = false;
    /// <summary>
    /// Set once this player's own snapshot has arrived; it gates only the personal lists.
    /// </summary>
    private bool isMyScoreOK = false;

    void Awake( )
    {
      animator = GetComponent<Animator>();

      // The end-of-round UI stays hidden until NewSceneLoad reveals it.
      Game_end_score.enabled = false;
      Main_Button.gameObject.SetActive(false);
      Score_window.enabled = false;

      // Must be reset here, or the next round would start with the false value left by the
      // previous death, or in its slow motion when the round was left before NewSceneLoad ended.
      Cat_Alive = true;
      Time.timeScale = 1.0f;

    }

	// Use this for initialization
	void Start ( )
    {
        // myID must be set before init_fb_score_node, which builds the personal node as a child
        // keyed by it.
        myID = get_myID();
        init_fb_score_node();

        // Runs for the object's lifetime, firing only while Player_bullet is positive.
        StartCoroutine(Shoot());
    }


    void FixedUpdate( )
    {
        // Copies the static GameManager.Score each physics step, so the end label already holds
        // the final value when it is enabled.
        Game_end_score.text = "" +GameManager.Score;
    }

    void Left_key_touch( )
    {
        // After death the ship ignores input: it neither moves nor arms a new burst.
        if (Cat_Alive)
        {
          Player_bullet = 10;
          // Moves 3 units per second of game time while the handler is called each frame; at 60
          // fps that is 0.05 units per call.
          transform.Translate (Vector2.left * 3.0f * Time.deltaTime);
          animator.SetBool( "Left_Motion", true);
          // Starts a 0.3 s timer that switches the animator from the turn pose to Attack_Motion.
          StartCoroutine(Left_AnimationUpdate());
        }
    }

    void Right_key_touch( )
    {
        if (Cat_Alive)
        {
            Player_bullet = 10;
            transform.Translate (Vector2.right* 3.0f * Time.deltaTime);
            animator.SetBool( "Right_Motion", true);
            StartCoroutine(Right_AnimationUpdate());
        }
    }

    IEnumerator Shoot ( )
    {
        while (true)
        {
          // The wait comes first, so the first missile leaves 0.1 s after a burst is armed; ten
          // armed missiles take about one second.
          yield return new WaitForSeconds (0.1f);
          if(Player_bullet>0)
          {
            // Unity appends "(Clone)" to instantiated names, which is the name Boss_hp and
            // Enemy_hp compare against.
            Instantiate (Cat_Missile, MissilePosition.position, MissilePosition.rotation);
            Player_bullet -= 1;
          }
        }

    }

    IEnumerator Left_AnimationUpdate ( )
    {
       if (Left_Motion)
       {
            yield return new WaitForSeconds (0.0f);
            animator.SetBool("Left_Motion", true);
       }

       yield return new WaitForSeconds (0.3f);
       animator.SetBool("Left_Motion", false);
       animator.SetBool("Attack_Motion", true);
    }

    IEnumerator Right_AnimationUpdate ( )
    {
       if (Right_Motion)
       {
            yield return new WaitForSeconds (0.0f);
            animator.SetBool("Right_Motion", true);
       }

       yield return new WaitForSeconds (0.3f);
       animator.SetBool("Right_Motion", false);
       animator.SetBool("Attack_Motion", true);
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
      // Matched by exact GameObject name, so objects with any other name are not lethal.
      if(coll.gameObject.name == "Enemy_item" ||
	 coll.gameObject.name == "Enemy_Bullet" ||
	 coll.gameObject.name == "Boss_missile(Clone)" ||
	 coll.gameObject.name == "cat_boss")
	    {
       // Only the first lethal contact counts, so the score is written and the coroutine started
       // once per round.
       if (Cat_Alive)
       {
            Cat_Alive = false;
            // The 0.5 s wait in NewSceneLoad runs in scaled time, so at 0.3 it lasts 0.5 / 0.3 ≈
            // 1.7 s of real time.
            Time.timeScale = 0.3f;
            StartCoroutine(NewSceneLoad());
        }
      }
    }

    IEnumerator NewSceneLoad() {
      // The score is submitted at once; the wait below only delays the UI.
      write_score(GameManager.Score);
        yield return new WaitForSeconds (0.5f);
        Time.timeScale = 1.0f;
        Main_Button.gameObject.SetActive(true);
        Game_end_score.enabled = true;
        Score_window.enabled = true;
    }




    void init_fb_network_check() {
        // Writes this ID with a timestamp; the echo arriving through ValueUpdated is what
        // fb_received takes as proof of a connection.
        fb_test_node = Firebase.CreateNew( fb_test_node_string );
        fb_test_node.ValueUpdated += delegate(object sender, ChangedEventArgs e)
            { fb_received(e); };

        fb_test_node.SetValue(myID + " : " + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff (K)") );
    }

    void fb_received(ChangedEventArgs e) {
        string str = "";

        str = e.DataSnapshot.StringValue;
        // An empty or missing value leaves isNetworkOK unchanged.
        if( !string.IsNullOrEmpty(str) ) {
            isNetworkOK = true;
        }
    }

    private string get_myID() {
        // "none" is the default for a missing key, so it serves as the not-yet-stored marker.
        myID = PlayerPrefs.GetString("myID", "none");

        if( !myID.Equals("none") ) return myID;

        return "test_id";
    }

    void init_fb_score_node() {

        Debug.Log( "init_fb_node" );

        fb_whole_score_node = Firebase.CreateNew( fb_whole_score_node_string );
        // Each snapshot refills the local lists, so later writes start from the server's copy.
        fb_whole_score_node.ValueUpdated += delegate(object sender, ChangedEventArgs e)
            { whole_score_updated(e); };

        fb_my_score_node = Firebase.CreateNew( fb_player_score_node_string ).Child(myID);
        fb_my_score_node.ValueUpdated += delegate(object sender, ChangedEventArgs e)
            { my_score_updated(e); };
    }

    void whole_score_updated(ChangedEventArgs e) {
        Debug.Log( "all_score_updated" );

        // Missing entries read as 0, so an empty node yields an all-zero list that the first write
        // fills.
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

        // Receiving this snapshot also marks the network as usable for write_score.
        isNetworkOK = true;
    }

    void my_score_updated(ChangedEventArgs e) {
        Debug.Log( "my_score_updated" );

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

        isMyScoreOK = true;
    }

    int get_score(ChangedEventArgs e, string node_name_1, string node_name_2) {
        string score_str = "";
        int value = 0;

        // Reads the path node_name_1/node_name_2, for example best/3.
        score_str = e.DataSnapshot.Child(node_name_1).Child(node_name_2).StringValue;
        // Missing or empty values give 0; a non-numeric string makes int.Parse throw.
        if( !string.IsNullOrEmpty(score_str) ) {
            value = int.Parse(score_str);
        }

        return value;
    }

    public void write_score(int score) {
        // With no overall snapshot received, nothing is written, and the personal lists wait for
        // their own snapshot, so the zero-filled local fields never replace the stored lists.
        if( isNetworkOK ) {
            if( isMyScoreOK ) {
                // The calculation must come before the write, since write_my_score sends the local
                // fields as they stand.
                calc_my_score(score);
                write_my_score();
            }

            calc_whole_score(score);
            write_whole_score();
        }
    }

    void calc_my_score(int score) {
        // Shifting from the oldest slot upward copies each value before it is overwritten.
        my_score_current_5 = my_score_current_4;
        my_score_current_4 = my_score_current_3;
        my_score_current_3 = my_score_current_2;
        my_score_current_2 = my_score_current_1;
        my_score_current_1 = score;

        // Insertion into the descending list: a score that beats a slot takes it and the displaced
        // value carries on down. Example: bests 50,40,30,20,10 with score 35 become
        // 50,40,35,30,20, dropping 10. Comparisons are strict, so a tie lands below the equal
        // score.
        int temp;
        if(score > my_score_best_1) {
            temp = my_score_best_1;
            my_score_best_1 = score;
            score = temp;
        }
        if(score > my_score_best_2) {
            temp = my_score_best_2;
            my_score_best_2 = score;
            score = temp;
        }
        if(score > my_score_best_3) {
            temp = my_score_best_3;
            my_score_best_3 = score;
            score = temp;
        }
        if(score > my_score_best_4) {
            temp = my_score_best_4;
            my_score_best_4 = score;
            score = temp;
        }
        // Whatever value is still carried after slot 5 is dropped.
        if(score > my_score_best_5) {
            my_score_best_5 = score;
        }
    }

    void write_my_score() {
        IDictionary<string, object> scoresBest_dic = new Dictionary<string, object>();
        // Values are stored as strings to match get_score, which parses StringValue.
        scoresBest_dic["1"] = ""+my_score_best_1;
        scoresBest_dic["2"] = ""+my_score_best_2;
        scoresBest_dic["3"] = ""+my_score_best_3;
        scoresBest_dic["4"] = ""+my_score_best_4;
        scoresBest_dic["5"] = ""+my_score_best_5;

        IDictionary<string, object> scoresCurrent_dic = new Dictionary<string, object>();
        scoresCurrent_dic["1"] = ""+my_score_current_1;
        scoresCurrent_dic["2"] = ""+my_score_current_2;
        scoresCurrent_dic["3"] = ""+my_score_current_3;
        scoresCurrent_dic["4"] = ""+my_score_current_4;
        scoresCurrent_dic["5"] = ""+my_score_current_5;

        IDictionary<string, object> scores_dic = new Dictionary<string, object>();
        scores_dic["best"] = scoresBest_dic;
        scores_dic["current"] = scoresCurrent_dic;

        // Replaces the whole personal node with the best and current maps, keys "1" to "5".
        fb_my_score_node.SetValue( scores_dic );
    }

    void calc_whole_score(int score) {
        // Same shift and insertion as calc_my_score, applied to the list shared by all players.
        whole_score_current_5 = whole_score_current_4;
        whole_score_current_4 = whole_score_current_3;
        whole_score_current_3 = whole_score_current_2;
        whole_score_current_2 = whole_score_current_1;
        whole_score_current_1 = score;

        int temp;
        if(score > whole_score_best_1) {
            temp = whole_score_best_1;
            whole_score_best_1 = score;
            score = temp;
        }
        if(score > whole_score_best_2) {
            temp = whole_score_best_2;
            whole_score_best_2 = score;
            score = temp;
        }
        if(score > whole_score_best_3) {
            temp = whole_score_best_3;
            whole_score_best_3 = score;
            score = temp;
        }
        if(score > whole_score_best_4) {
            temp = whole_score_best_4;
            whole_score_best_4 = score;
            score = temp;
        }
        if(score > whole_score_best_5) {
            whole_score_best_5 = score;
        }
    }

    void write_whole_score() {
        IDictionary<string, object> scoresBest_dic = new Dictionary<string, object>();
        scoresBest_dic["1"] = ""+whole_score_best_1;
        scoresBest_dic["2"] = ""+whole_score_best_2;
        scoresBest_dic["3"] = ""+whole_score_best_3;
        scoresBest_dic["4"] = ""+whole_score_best_4;
        scoresBest_dic["5"] = ""+whole_score_best_5;

        IDictionary<string, object> scoresCurrent_dic = new Dictionary<string, object>();
        scoresCurrent_dic["1"] = ""+whole_score_current_1;
        scoresCurrent_dic["2"] = ""+whole_score_current_2;
        scoresCurrent_dic["3"] = ""+whole_score_current_3;
        scoresCurrent_dic["4"] = ""+whole_score_current_4;
        scoresCurrent_dic["5"] = ""+whole_score_current_5;

        IDictionary<string, object> scores_dic = new Dictionary<string, object>();
        scores_dic["best"] = scoresBest_dic;
        scores_dic["current"] = scoresCurrent_dic;

        // Overwrites the shared node with this client's merged copy, which is only as fresh as the
        // last snapshot received.
        fb_whole_score_node.SetValue( scores_dic );
    }

}
