using UnityEngine;

/// <summary>
/// The drag cursor on the "Cursor" object, beside its UISprite. SuppoterCard keeps the card being
/// moved here: the slot it came from and that slot's atlas and sprite.
/// </summary>
public class UICursor_Main : MonoBehaviour {

	public static UICursor_Main instance;

	public UIAtlas Temp_Atlas;
	public string Temp_Sprite;
	public GameObject Cur_Sprite;

	void Awake () {
		instance = this;
	}
}
