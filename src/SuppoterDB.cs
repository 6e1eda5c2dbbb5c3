/*
 * Places supporter prefabs at five fixed positions along y = -3.5, choosing the position by which
 * fifth of the screen width the mouse is in. Each Suppoter_Set call works on card index i in
 * SuppoterManager's cur_Suppoter. If that entry is set, the call instantiates it at the chosen
 * position's x, blanks that card's atlas and clears the entry. Update resets a position's flag
 * once its placed object is destroyed, so the position can be used again.
 */
using UnityEngine;

public class SuppoterDB : MonoBehaviour {
	/// <summary>
	/// Index of the next supporter card to handle; once it passes 2, Suppoter_Set does nothing.
	/// </summary>
	public int i;
	
	public bool Pos1;
	public bool Pos2;
	public bool Pos3;
	public bool Pos4;
	public bool Pos5;
	
	public GameObject mer_Pos1;
	public GameObject mer_Pos2;
	public GameObject mer_Pos3;
	public GameObject mer_Pos4;
	public GameObject mer_Pos5;
	
	void Update() 
	{
		if(mer_Pos1 == null) 
		{
			Pos1 = false;

		}
		if(mer_Pos2 == null) 
		{
			Pos2 = false;
			
		}
		if(mer_Pos3 == null) 
		{
			Pos3 = false;
			
		}
		if(mer_Pos4 == null) 
		{
			Pos4 = false;
			
		}
		if(mer_Pos5 == null) 
		{
			Pos5 = false;
			
		}


	}
	
	public void Suppoter_Set () {
		Debug.Log("MousePosition.x :" + Input.mousePosition.x);
		// i only ever grows, so each card index is handled at most once.
		if(i > 2) { return; }
		
		// An empty entry only advances i, so that call places nothing.
		if(SuppoterManager.instance.cur_Suppoter[i] == null) { i++; }
		
		else if(SuppoterManager.instance.cur_Suppoter[i] != null) 
		{ 
			
			// The screen splits into five equal bands; on a 1000-pixel-wide screen, a mouse x of
			// 250 falls in [200, 400) and uses position 2 at x = -1.
			if(Input.mousePosition.x < Screen.width * 0.2f) 
			{
				
				// An occupied position leaves i unchanged, so the same card is tried again on the
				// next call.
				if(!Pos1) {
					
					GameObject cur_S = Instantiate(SuppoterManager.instance.cur_Suppoter[i])as GameObject;
					
					mer_Pos1 = cur_S;
					
					mer_Pos1.transform.position = new Vector3(-2f, -3.5f, 0);
					SuppoterManager.instance.SuppoterCards[i].GetComponent<UISprite>().atlas = null;
					
					// Clearing the entry and blanking the card's atlas mark this card as used.
					SuppoterManager.instance.cur_Suppoter[i] = null;
					
					Pos1 = true;
					i++;
				}}
			
			else if(Input.mousePosition.x >= Screen.width * 0.2f && Input.mousePosition.x < Screen.width * 0.2f * 2f) 
			{
				if(!Pos2) {
					GameObject cur_S = Instantiate(SuppoterManager.instance.cur_Suppoter[i])as GameObject;
					cur_S.transform.position = new Vector3(-1f, -3.5f, 0);
					
					// 현재 장착되있는 서포터 
					
					mer_Pos2 = cur_S;
					SuppoterManager.instance.SuppoterCards[i].GetComponent<UISprite>().atlas = null;
					
					SuppoterManager.instance.cur_Suppoter[i] = null;
					
					Pos2 = true;
					i++;
				}}
			
			else if(Input.mousePosition.x >= Screen.width * 0.2f * 2f && Input.mousePosition.x < Screen.width * 0.2f * 3f) 
			{
				
				if(!Pos3) {
					GameObject cur_S = Instantiate(SuppoterManager.instance.cur_Suppoter[i])as GameObject;
					cur_S.transform.position = new Vector3(0, -3.5f, 0);
					
					// 현재 장착되있는 서포터 
					
					mer_Pos3 = cur_S;
					SuppoterManager.instance.SuppoterCards[i].GetComponent<UISprite>().atlas = null;
					
					SuppoterManager.instance.cur_Suppoter[i] = null;
					
					Pos3 = true;
					i++;
				}}
			
			else if(Input.mousePosition.x >= Screen.width * 0.2f * 3f && Input.mousePosition.x < Screen.width * 0.2f * 4f) 
			{
				
				if(!Pos4) {
					GameObject cur_S = Instantiate(SuppoterManager.instance.cur_Suppoter[i])as GameObject;
					cur_S.transform.position = new Vector3(1f, -3.5f, 0);
					
					// 현재 장착되있는 서포터 
					
					mer_Pos4 = cur_S;
					SuppoterManager.instance.SuppoterCards[i].GetComponent<UISprite>().atlas = null;
					
					SuppoterManager.instance.cur_Suppoter[i] = null;
					
					Pos4 = true;
					i++;
				}}
			
			else if(Input.mousePosition.x >= Screen.width * 0.2f * 4f) 
			{
				if(!Pos5) {
					GameObject cur_S = Instantiate(SuppoterManager.instance.cur_Suppoter[i])as GameObject;
					cur_S.transform.position = new Vector3(2f, -3.5f, 0);
					
					// 현재 장착되있는 서포터 
					
					mer_Pos5 = cur_S;
					SuppoterManager.instance.SuppoterCards[i].GetComponent<UISprite>().atlas = null;
					
					SuppoterManager.instance.cur_Suppoter[i] = null;
					
					Pos5 = true;
					i++;	
				}}
			
		}		
		
		
	}
}
