/*
 * Handles a two-button continue prompt. Either button sets continueGame, hides the prompt and
 * resumes time. Y also restores full defence, unpauses the player and spends one currency_SQUID,
 * but only when the balance is at least one.
 */
using UnityEngine;

public class ContinuePop : MonoBehaviour {

	public float _defencePoint;

	// Use this for initialization
	void Start () {
		// Captured once at Start, so Y restores this starting value rather than whatever the
		// maximum is later.
		_defencePoint = DestroyZone.instance._defencePoint;
	}
	public void Y_button()
	{
		if(Soomla.Store.StoreInventory.GetItemBalance("currency_SQUID") >= 1){
			DestroyZone.instance.cur_defencePoint = _defencePoint;
			GameObject.Find("Player_BS").GetComponent<PlayerMove>().playerPause = false;
			Soomla.Store.StoreInventory.TakeItem("currency_SQUID",1);
		    DestroyZone.instance.continueGame = true;
		    gameObject.SetActive (false);
		    Time.timeScale = 1;	
				}
				
		else {
			DestroyZone.instance.continueGame = true;
			gameObject.SetActive (false);
			Time.timeScale = 1;	
		}
				
	}
	
	public void N_button()
	{
		DestroyZone.instance.continueGame = true;
		gameObject.SetActive (false);
		Time.timeScale = 1;	
	}
}
