using UnityEngine;

public class enemy_item : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnTriggerEnter2D (Collider2D coll)
	{
		// Adds 20 points, but only while Airplane.Cat_Alive is true.
		if (coll.gameObject.name == "Player" && Airplane.Cat_Alive == true)
		{
			GameManager.Score += 20;
			Destroy (gameObject);
		}
	}
}
