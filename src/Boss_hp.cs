/*
 * Gives a boss hit points that each player missile lowers by one while the player lives, adding 5
 * points per hit, setting animator flags at 20 and 10 remaining and, at zero, awarding 200 and
 * destroying the boss.
 */
using UnityEngine;

public class Boss_hp : MonoBehaviour {

    public float Hp = 40;

    Animator animator;

    bool Boss_hit;

    public static float dam;
    bool Hp30;
    bool Hp10;

    // Use this for initialization
    void Awake ( )
    {
        animator = GetComponent<Animator>();
    }

    void Start ( )
    {
	   Hp30 = false;
	   Hp10 = false;
    }

	// Update is called once per frame
    void Update ( )
    {

    }

    void OnCollisionEnter2D(Collision2D collision)
    {
       if(collision.gameObject.name=="Cat_Missile(Clone)" && Airplane.Cat_Alive)
	  {
           dam = 1;
           Boss_Damage();
	   GameManager.Score += 5;
      }
    }

    void Boss_Damage()
    {
      Hp = Hp - dam;
      // Exact float comparison holds because Hp starts whole and loses 1 per hit; with the default
      // 40, a kill pays 40 × 5 + 200 = 400 in all.
      if(Hp == 20.0f)
      {
          animator.SetBool( "Hp30", true);
          Hp30 = true;
      }
      else if(Hp == 10.0f)
      {
          animator.SetBool( "Hp10", true);
          Hp10 = true;
      }
      if(Hp <= 0.0f && Airplane.Cat_Alive)
      {
          GameManager.Score +=200;
	  Destroy(gameObject);
      }

    }


}
