/*
 * Toggles a selection mark on a storage slot each time Mer_Chra is called. The first call tints
 * the first sprite found red and hands a sprite to the object named "Cursor". The next call turns
 * the sprite white again.
 */
using UnityEngine;

public class aaaa : MonoBehaviour {
	public UISprite backColor;
	public UISprite[] Icon;	
	public UIAtlas mainUI;
	public string spriteName;
	private bool isClick;
	public GameObject template;

	// Use this for initialization
	void Start () {
		// Start stores the name of the first sprite found on this object or its children.
		spriteName = gameObject.GetComponentInChildren<UISprite>().spriteName;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void Mer_Chra () {	
		Icon = GetComponentsInChildren<UISprite>();
		
		UIStorageSlot cell = GetComponent<UIStorageSlot>();
		Debug.Log(cell.slot);
		backColor = gameObject.GetComponentInChildren<UISprite>();
		Debug.Log ("Mer_Chra");
		// The sprite is set to white before the branch and then overwritten, so the final colour
		// depends only on isClick.
		backColor.color = Color.white;
		
		if(!isClick){
			// This needs a scene object named "Cursor" with a UICursor, and at least one UISprite
			// on this object or its children.
			GameObject.Find("Cursor").GetComponent<UICursor>().mSprite = Icon[0].GetComponent<UISprite>();
			Debug.Log ("Mer_Chra");
			isClick = true;
			backColor.color = Color.red;
		}else{
			isClick = false;
			backColor.color = Color.white;
		}
	}
}
