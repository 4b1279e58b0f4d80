using UnityEngine;

public class Missile_life : MonoBehaviour {

	public float Life_time = 500f;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		//////////////////////////////////////// 비행기 총알 소멸 ////////////////////////////////////
		Life_time -= Time.deltaTime * 4200;

		if(Life_time <= 0)
			Destroy(this.gameObject);
	}

	void OnCollisionEnter2D (Collision2D collision)
	{
		if(collision.gameObject.name == "Enemy_item" || collision.gameObject.name == "cat_boss")
		{
			Destroy(this.gameObject);
		}
	}
}
