/*
 * Exposes Stop, which destroys the game object this component is on.
 */
using UnityEngine;

public class Player_BS_SA2 : MonoBehaviour {


	public void Stop(){
		Destroy(gameObject);
	}

}
