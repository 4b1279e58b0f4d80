/*
 * Fires boss missiles in volleys: Update starts one whenever none is running, and each volley
 * spawns six missiles one second apart, so a new volley begins about six seconds after the last.
 */
using UnityEngine;
using System.Collections;

public class Enenmy_boss : MonoBehaviour {

    public Transform Enemy_MissilePosition;
    public GameObject temp_missile;

    bool shoot;
	// Use this for initialization
	void Start ()
	{

   }

    void Update ( )
    {
        if(!shoot)
	{
          shoot = true;
          Boss_missile();
        }

    }

    IEnumerator Enemy_shoot ( )
    {
         for (int i = 0; i <= 5; i++)
         {
            Instantiate (temp_missile, Enemy_MissilePosition.position, Enemy_MissilePosition.rotation);
            yield return new WaitForSeconds (1.0f);
         }
        shoot = false;
    }

    void Boss_missile()
    {
        StartCoroutine(Enemy_shoot());
    }
}
