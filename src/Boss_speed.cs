using UnityEngine;

public class Boss_speed : MonoBehaviour {
	public static float Move_speed = 0.15f;
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update ( )
	{
	   // Uses its own static Move_speed, 0.15 units per second, which stage_up does not change.
	   transform.Translate (Vector2.down * Move_speed * Time.deltaTime);
	}
}
