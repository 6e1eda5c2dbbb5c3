/*
 * Shows a description for the card on the cursor. The text is read from PlayerPrefs under the
 * card's sprite name and Base64-decoded as UTF-8.
 */
using UnityEngine;
using System;
using System.Text;

public class Info_Label : MonoBehaviour {
	public string cardName = string.Empty;
	// Use this for initialization
	void Start () {
		if (cardName != null) {
			cardName = string.Empty;
		}
	}
	
	public void Change_Text () {	
		// With no atlas on the Cursor sprite, only cardName is cleared and the label keeps its old
		// text.
		if(GameObject.Find("Cursor").GetComponent<UISprite>().atlas==null){
			cardName = string.Empty;
		}else if(GameObject.Find("Cursor").GetComponent<UISprite>().atlas!=null){
			cardName = UICursor_Main.instance.GetComponent<UISprite>().spriteName;
			string temp = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(PlayerPrefs.GetString(cardName)));
			GetComponent<UILabel>().text = temp;
		}
}
}
