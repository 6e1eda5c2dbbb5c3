/*
 * Loads the three equipped card sprite names saved as Card0 to Card2, blanking the atlas of any
 * slot with no saved name. It then compares each name with the names of the first 33 prefabs in
 * Suppoter and fills cur_Suppoter with the matches, which SuppoterDB spawns from. The static
 * instance, set in Awake, gives other scripts access.
 */
using UnityEngine;

public class SuppoterManager : MonoBehaviour {
	public GameObject[] SuppoterCards;
	
	public GameObject[] Suppoter;
	public GameObject[] cur_Suppoter;
	public int ix;
	
	// 전역 변수로 선언
	private static SuppoterManager _instance = null;   
	public static SuppoterManager instance
	{                                 
		get { return _instance; }
	}
	
	void Awake()
	{
		_instance = this;
	}


	// Use this for initialization
	void Start () 
	{

		for(int i = 0; i < 3; i++) 
		{
			if(PlayerPrefs.GetString("Card"+i) != string.Empty) 
			{
				SuppoterCards[i].GetComponent<UISprite>().spriteName = PlayerPrefs.GetString("Card"+i);
			}
			
			else 
			{
				SuppoterCards[i].GetComponent<UISprite>().atlas = null;
			}
			
		}

		SuppoterSet(); 
	}

	void SuppoterSet()
	{	
		for(int i = 0; i < 33; i++) 
		{
			if(Suppoter[i].name == SuppoterCards[0].GetComponent<UISprite>().spriteName)
			{cur_Suppoter[0] = Suppoter[i];}
			
			if(Suppoter[i].name == SuppoterCards[1].GetComponent<UISprite>().spriteName)
			{cur_Suppoter[1] = Suppoter[i];}
			
			if(Suppoter[i].name == SuppoterCards[2].GetComponent<UISprite>().spriteName)
			{cur_Suppoter[2] = Suppoter[i];}
		}

	}
}
