/*
 * Opens and closes an event-code popup. When the entered text matches a fixed code, it grants 10
 * squid through Soomla once per device.
 */
using UnityEngine;

public class EventCord : MonoBehaviour {
	
	public GameObject cordPop;
	public UILabel infoText;
	public UILabel input;
	public string cord;

	public void Change ()
	{
		if(input.text!=null) 
		{
			cord = input.text;
		}

	}
	
	public void Cord_button () {		
		cordPop.SetActive(true);
		infoText.text = "이벤트 코드를 입력하세요.";
	}
	
	public void Exit_CordPop () {		
		cordPop.SetActive(false);
	}
	
	public void Entering () {	
		Debug.Log(cord);
		// The CordUse flag in PlayerPrefs blocks a second grant even for a correct code. The check
		// below reads input.text, while cord is only logged.
		if(PlayerPrefs.GetInt("CordUse")!=1)
		{
			Debug.Log(input.text);
			if(input.text ==  "RIGLDA2558")
			{
				Soomla.Store.StoreInventory.GiveItem ("currency_SQUID", 10);
				infoText.text = "오징어 10마리가 지급 되었습니다.";
				PlayerPrefs.SetInt("CordUse",1);
			} 
			else 
			{
				infoText.text = "올바른 코드를 입력해 주세요.";
			}
		}
		else
		{
			infoText.text = "이미 사용된 코드 입니다";
		}
	}
}
