/*
 * Reads the saved string keyed by "Card_" plus the sprite name from its third character on.
 */
using UnityEngine;

public class Mer_111 : MonoBehaviour {
	public void toolTip(UISprite sprite){
		PlayerPrefs.GetString("Card_" + sprite.spriteName.Substring(2));
	}
}
