using UnityEngine;

/// <summary>
/// Moves along its local up axis at 2 units per second.
/// </summary>
public class Missile : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		////////////////////////////////////// 비행기 미사일 속도 //////////////////////////////////
		transform.Translate(Vector2.up * 2f * Time.deltaTime);
	}
}
