using UnityEngine;

public class Enemy_missile : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
   void Update ( )
    {
      // Read every frame, so stage speed increases apply to missiles already in flight.
      float bms = GameManager.bullet_moving_speed;
      transform.Translate (Vector2.down * bms * Time.deltaTime);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
       // Removed on reaching the bottom wall or hitting the object named "Player".
       if(collision.gameObject.name == "Under_wall" || collision.gameObject.name == "Player")
	  {
           Destroy(gameObject);
      }
    }
}
