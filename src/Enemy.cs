using UnityEngine;

public class Enemy : MonoBehaviour {

	// Use this for initialization
	void Start ( )
	{

	}
	// Update is called once per frame

   void Update ( )
   {
       // Read every frame, so speed increases from stage_up also apply to enemies already on
       // screen.
       float bms = GameManager.bubble_moving_speed;
       Debug.Log(bms);
       transform.Translate (Vector2.down * bms * Time.deltaTime);
   }
}
