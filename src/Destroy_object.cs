/*
 * Destroys any object whose collider enters this object's trigger.
 */
using UnityEngine;

public class Destroy_object : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other)
	{
		Destroy(other.gameObject);
	}

	        
}
