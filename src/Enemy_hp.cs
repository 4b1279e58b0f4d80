/*
 * Gives an enemy three hit points, each player missile removing one; animator flags mark 2 and 1
 * remaining, and the killing hit, only while the player lives, awards 10 points, activates item_1
 * and destroys the enemy.
 */
using UnityEngine;

public class Enemy_hp : MonoBehaviour {

    public float Hp = 3;
    public GameObject item_1;

    Animator animator;

    bool hit;

    public static float dam;
    bool Hp2;
    bool Hp1;
    bool Hp0;

    // Use this for initialization
    void Awake ( )
    {
        animator = GetComponent<Animator>();
        // item_1 stays hidden until the enemy is killed.
        item_1.gameObject.SetActive(false);
    }

    void Start ( )
    {
	   Hp2 = false;
	   Hp1 = false;
	   Hp0 = false;
    }

	// Update is called once per frame
    void Update ( )
    {

    }

    void OnCollisionEnter2D(Collision2D collision)
    {
       if(collision.gameObject.name == "Cat_Missile(Clone)")
	  {
           // dam is static and shared by every instance, so it is set just before each use.
           dam = 1;
           Damage();
      }
    }

    void Damage()
    {
      Hp = Hp - dam;
      if(Hp == 2.0f)
      {
          animator.SetBool( "Hp2", true);
          Hp2 = true;
      }
      else if(Hp == 1.0f)
      {
          animator.SetBool( "Hp1", true);
          Hp1 = true;
      }
      else if(Hp <= 0.0f && Airplane.Cat_Alive)
      {
          animator.SetBool( "Hp0", true);
          Hp0 = true;
	      GameManager.Score += 10;
          item_1.gameObject.SetActive(true);
          Destroy(gameObject);
      }
    }

}
