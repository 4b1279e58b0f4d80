/*
 * Runs a round: it resets the static Score and stage, raises the stage every 15 seconds, and lets
 * three spawn coroutines create bubbles, bullets and bosses only in stages that allow them. From
 * stage 6 on, each stage raises the static speeds that enemy scripts read every frame. A banner ad
 * is shown, and on every fifth counted round an interstitial is loaded that Escape shows before
 * returning to the Main scene.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
    public GameObject Enemy_Boss;
    public GameObject Enemy_Bullet;
    public GameObject Enemy_Bubble_Item;

    public UILabel Bar_score;
    public UIButton Main_Button;
    public static int Score;
    public static int stage;
    private float time_transition;

    public static float bubble_moving_speed;
    public static float bullet_moving_speed;
    public static float boss_moving_speed;

    // 각각의 아이템 생성 주기
    float time_normal_bubble_min = 0.5f;
    float time_normal_bubble_max = 1.3f;

    float time_normal_bullet_min = 1.0f;
    float time_normal_bullet_max = 3.0f;

    float time_normal_boss_min = 15.0f;
    float time_normal_boss_max = 16.0f;

    // admob 설정
    int cntAdMax = 5;
    float time_stage_up_in_second = 15.0f;


    private GoogleMobileAds.Api.BannerView bannerView;
    private GoogleMobileAds.Api.InterstitialAd interstitial;
    private bool interstitialAdNow;

    private string banner_id = "YOUR_BANNER_AD_UNIT_ID";
    private string interstitial_id = "YOUR_INTERSTITIAL_AD_UNIT_ID";


    // Use this for initialization
    void Start ( )
    {
        show_admob_banner();
        prepare_admob_interstitial();

        StartCoroutine(CreateEnemy_Boss());
        StartCoroutine(CreateEnemy_Bullet());
        StartCoroutine(CreateEnemy_Bubble_Item());

        // The coroutines wait before their first stage check, so these resets land before any
        // spawn; Score is static and would otherwise carry over from the last round.
        stage = 0;
        Score = 0;


        bubble_moving_speed = 0.5f;
        bullet_moving_speed = 0.8f;
        boss_moving_speed = 0.3f;
    }

    void FixedUpdate ( )
    {
      float time_play = Time.time; // 시작부터 플레이한 시간
      float time_diff;

      time_diff = time_play - time_transition;
      // Stage 0 forces a step to stage 1 on the first physics tick, and after that the stage rises
      // every 15 s: stage 2 at 15 s, stage 3 at 30 s.
      if(stage == 0 || time_diff > time_stage_up_in_second) {
        time_transition = time_play;
        stage_up(time_play);
      }

        updateScore ();

            
  }

  void Update ( )
  {
      // Read here, once a rendered frame: FixedUpdate may miss a key-down or see it twice.
      // finish this scene if meeting current conditioin
      if(Input.GetKeyDown(KeyCode.Escape)) finish_scene();
  }

  void finish_scene() {
      bannerView.Destroy();
      // A shown interstitial reaches go_to_main only through HandleOnAdClosed; otherwise the scene
      // changes at once.
      if(interstitialAdNow && interstitial.IsLoaded()) {
        Debug.Log(interstitialAdNow);
        show_admob_interstitial();
      }
      else {
        go_to_main();
      }
  }

  void go_to_main() {
      interstitial.Destroy();
      Application.LoadLevel("Main");
  }

/* admob related functions */
  void show_admob_banner () {
        string adUnitId = banner_id;

        // Create a 320x50 banner at the top of the screen.
        bannerView = new GoogleMobileAds.Api.BannerView(adUnitId, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Top);
        // Create an empty ad request.
        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);
  }

  void prepare_admob_interstitial() {
        interstitialAdNow = check_interstital_ad();

        string adUnitId = interstitial_id;
        // Initialize an InterstitialAd.
        interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);

        if(interstitialAdNow) {
          // Create an empty ad request.
          GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
          // Load the interstitial with the request.
          interstitial.LoadAd(request);

          // Called when the ad is closed.
          interstitial.OnAdClosed += HandleOnAdClosed;
        }
  }

  bool check_interstital_ad() {
    int cntAd = PlayerPrefs.GetInt("cntAd", 0);
    // Counts every round start across sessions; with cntAdMax 5, the fifth start loads an ad, and
    // the count keeps growing until an ad is closed.
    cntAd++;
    PlayerPrefs.SetInt("cntAd", cntAd);
    if(cntAd >= cntAdMax) return true;

    return false;
  }

  public void HandleOnAdClosed(object sender, System.EventArgs args)
  {
        reset_interstitial_cnt();
        go_to_main();
  }  

  void show_admob_interstitial() {
        interstitial.Show();
  }

  void reset_interstitial_cnt() {
    PlayerPrefs.SetInt("cntAd", 0);
  }

  IEnumerator CreateEnemy_Boss ( )
  {
      while (true)
      {
        yield return new WaitForSeconds (Random.Range(time_normal_boss_min, time_normal_boss_max));
        // Bosses appear in stages 3, 5, 8 and from 10 on, at a fixed point, one check every 15 to
        // 16 s.
        if(stage == 3 || stage == 5 || stage == 8 || stage >= 10) {
          GameObject Enemy_boss = (GameObject)Instantiate(Enemy_Boss, new Vector2(Random.Range (-0.7f, -0.7f), Random.Range (1f, 1f)), Quaternion.identity);
          Enemy_boss.name = "Enemy_Boss";
        }
      }
  }

  IEnumerator CreateEnemy_Bubble_Item ( )
  {
      while (true)
      {
        yield return new WaitForSeconds (Random.Range(time_normal_bubble_min, time_normal_bubble_max));
        // Bubbles spawn in stage 1 and from stage 4 on, at a random x between -0.5 and 0.5.
        if(stage == 1 || stage == 4 || stage >= 4) {
          GameObject Enemy_item_bubble = (GameObject)Instantiate(Enemy_Bubble_Item, new Vector2(Random.Range (-0.5f, 0.5f), Random.Range (3f, 3f)), Quaternion.identity);
          Enemy_item_bubble.name = "Enemy_Bubble_Item";
        }
      }
  }

  IEnumerator CreateEnemy_Bullet ( )
  {
      while (true)
      {
        yield return new WaitForSeconds (Random.Range(time_normal_bullet_min, time_normal_bullet_max));
        // Bullets spawn in stage 2 and from stage 4 on.
        if(stage == 2 || stage >= 4) {
          GameObject Enemy_bullet = (GameObject)Instantiate(Enemy_Bullet, new Vector2(Random.Range (-0.5f, 0.5f), Random.Range (3f, 3f)), Quaternion.identity);
          // This name is what Airplane's collision check compares against.
          Enemy_bullet.name = "Enemy_Bullet";
        }
      }
  }

  void stage_up(float time_play) {
    stage++;
    // The raises compound each stage: bubble speed 0.5 becomes 0.6 at stage 6 and 0.72 at stage 7.
    if(stage >= 6) {
      bubble_moving_speed *= 1.2f ;
      Debug.Log(bubble_moving_speed);
      bullet_moving_speed *= 1.2f ;
      boss_moving_speed *= 1.1f ;
    }

  }

  void updateScore ()
  {
      Bar_score.text = "" +Score;
  }
}
