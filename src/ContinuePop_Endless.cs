/*
 * Continue popup for endless mode: it saves the defence point value at start, and either button
 * closes it, resumes time and flags the game to continue; with a SQUID item, Y also spends one to
 * restore that value and unpause the player.
 */
using UnityEngine;

public class ContinuePop_Endless : MonoBehaviour {

    public float _defencePoint;

	// Use this for initialization
	void Start () {

        _defencePoint = DestroyZone_Endless.instance._defencePoint;
    }
    public void Y_button()
    {
        /**************** 젬으로 이어받기 하면!!! *****************/
        if (Soomla.Store.StoreInventory.GetItemBalance("currency_SQUID") >= 1)
        {
            DestroyZone_Endless.instance.cur_defencePoint = _defencePoint;
            GameObject.Find("Player_BS").GetComponent<PlayerMove>().playerPause = false;
            Soomla.Store.StoreInventory.TakeItem("currency_SQUID", 1);
            DestroyZone_Endless.instance.continueGame = true;
            gameObject.SetActive(false);
            Time.timeScale = 1;
        }
        else
        {
            DestroyZone_Endless.instance.continueGame = true;
            gameObject.SetActive(false);
            Time.timeScale = 1;
        }
    }

    public void N_button()
    {
        DestroyZone_Endless.instance.continueGame = true;
        gameObject.SetActive(false);
        Time.timeScale = 1;
    }
}
