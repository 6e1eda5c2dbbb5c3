using UnityEngine;

public class InfoPanel : MonoBehaviour {

	// Use this for initialization
	public UISprite[] Ability;
	
	void Start () {
	
		// Skill icons unlock at levels 5, 25 and 50, which requires at least three entries in
		// Ability.
		if(PlayerPrefs.GetInt("Level")>=5){
			Ability[0].spriteName = "skill1_1";
		}
		if(PlayerPrefs.GetInt("Level")>=25){
			Ability[1].spriteName = "skill2_1";
		}
		if(PlayerPrefs.GetInt("Level")>=50){
			Ability[2].spriteName = "skill3_1";
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
