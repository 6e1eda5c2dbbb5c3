/*
 * Shows the saved card sprites in a 48-slot grid. For each index it reads the PlayerPrefs string
 * "merCard" plus the index. A non-empty value gives that slot's sprite the card atlas and that
 * sprite name; an empty value clears the atlas so the slot shows nothing. Start does this once,
 * and GetInfo repeats it so callers can refresh the grid after saves change.
 */
using UnityEngine;

public class MerList : MonoBehaviour {
	public UIScrollView springPanel;
	public GameObject[] merCard;
	public GameObject[] docSuppoter;
	public UIAtlas cardAtlas;

	static MerList _instance = null;
	public static MerList instance{get{return _instance;}}	

	// Use this for initialization
	private void Awake() 
	{
		// Awake runs before any Start, so Q_PanelOpen.Update can reach docSuppoter through this
		// static; if several copies wake, the last one assigned is kept.
		_instance = this;
	}
	void Start () {
		for(int i = 0; i < 48; i++)
		{	
			// PlayerPrefs.GetString returns an empty string for a missing key, so a slot that was
			// never saved takes this branch; merCard needs at least 48 entries.
			if(PlayerPrefs.GetString("merCard" + i) == string.Empty)
			{
				merCard[i].GetComponent<UISprite>().atlas = null;
			}
			else if(PlayerPrefs.GetString("merCard" +i) != string.Empty)
			{
				merCard[i].GetComponent<UISprite>().atlas = cardAtlas;
				merCard[i].GetComponent<UISprite>().spriteName = PlayerPrefs.GetString("merCard" + i);
			}
		}
	}
	
	public void GetInfo(){
		for(int i = 0; i < 48; i++)
		{	
			if(PlayerPrefs.GetString("merCard" + i) == string.Empty)
			{
				merCard[i].GetComponent<UISprite>().atlas = null;
			}
			else if(PlayerPrefs.GetString("merCard" +i) != string.Empty)
			{
				merCard[i].GetComponent<UISprite>().atlas = cardAtlas;
				merCard[i].GetComponent<UISprite>().spriteName = PlayerPrefs.GetString("merCard" + i);				
			}
		}	
	}
}
