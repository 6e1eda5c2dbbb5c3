/*
 * Runs one card slot in a drag-and-drop card inventory, where a card is an atlas and sprite name
 * on a UISprite and UICursor_Main carries the card being dragged. A press lifts this slot's card
 * onto an empty cursor. Hovering records the slot under the pointer as the drop target, and
 * leaving it clears the target. On release the carried card is swapped with the target's card,
 * moved into an empty target, or put back in the source slot. Each release then saves the merCard,
 * equip and enchant slot names to PlayerPrefs and toggles the Inchant_OK controls. Update derives
 * cost from the sprite name every frame.
 */
using UnityEngine;

public class SuppoterCard : MonoBehaviour {
	/// <summary>
	/// Scratch copy of the cursor's card, used while the swap in OnRelease overwrites the cursor's
	/// target slot.
	/// </summary>
	public UIAtlas Cur_Atlas;
	public string Cur_Sprite;

	public int cost;
	public string cardName;

	public AudioClip click;


	void Update () {
		// Cost is recomputed every frame from the sprite name, so it follows the card after any
		// move; a name missing from these lists keeps whatever cost was set before.
		cardName = gameObject.GetComponent<UISprite>().spriteName;

		if(cardName == "Card_000" || cardName == "Card_001" || cardName == "Card_002" || cardName == "Card_003" || cardName == "Card_027")
		{
			cost = 5;
		}
		else if(cardName == "Card_004" || cardName == "Card_015" || cardName == "Card_022" || cardName == "Card_028" || cardName == "Card_029")
		{
			cost = 7;
		}
		else if(cardName == "Card_008" || cardName == "Card_009" || cardName == "Card_010" || cardName == "Card_011" || cardName == "Card_013" 
		        || cardName == "Card_018" || cardName == "Card_019" || cardName == "Card_021" || cardName == "Card_031")
		{
			cost = 9;
		}
		else if(cardName == "Card_005" || cardName == "Card_012" || cardName == "Card_016" || cardName == "Card_023" || cardName == "Card_024" 
		        || cardName == "Card_025" || cardName == "Card_030" || cardName == "Card_032")
		{
			cost = 11;
		}
		else if(cardName == "Card_006" || cardName == "Card_007" || cardName == "Card_014" || cardName == "Card_017" || cardName == "Card_020"
		        || cardName == "Card_026")
		{
			cost = 15;
		}
		
		// An emptied slot has a null atlas, which forces cost to 0 whatever sprite name remains.
		if(gameObject.GetComponent<UISprite>().atlas == null) 
		{
			cost = 0;
		}

	}

	public void MouseDown()
	{
		 
		// The click sound plays only when the SE preference is 1.
		if (PlayerPrefs.GetInt ("SE") == 1) {
			AudioSource.PlayClipAtPoint (click, Vector3.zero);
		}
		// When the cursor is empty and this slot's sprite name is null, the method returns before
		// the info label refresh.
		if(UICursor_Main.instance.GetComponent<UISprite>().atlas == null && gameObject.GetComponent<UISprite>().spriteName  == null) 
		{ return; }
		else 
		{
			// Lifting works only while the cursor is empty: the card moves to the cursor, this
			// slot is blanked, and the pending target is cleared so no earlier target carries into
			// the new drag.
			if(UICursor_Main.instance.GetComponent<UISprite>().atlas == null && gameObject.GetComponent<UISprite>().spriteName  != null ) 
			{
				UICursor_Main.instance.GetComponent<UISprite>().atlas = gameObject.GetComponent<UISprite>().atlas;
				UICursor_Main.instance.GetComponent<UISprite>().spriteName = gameObject.GetComponent<UISprite>().spriteName;
				gameObject.GetComponent<UISprite>().atlas = null;
				gameObject.GetComponent<UISprite>().spriteName = null;
				
				UICursor_Main.instance.Temp_Atlas = null;
				UICursor_Main.instance.Temp_Sprite = null;
			}
			
		}
		
		// The label refreshes after every press except the early return above.
		GameObject.Find("Info_Label").GetComponent<Info_Label>().Change_Text();
		

	}



	public void OnDragOver()
	{
		// Both branches store the same values, so the hovered slot becomes the drop target
		// whenever the cursor holds a card. For a slot blanked by MouseDown, Temp_Sprite comes out
		// null, which sends OnRelease into its third branch.
		if(UICursor_Main.instance.GetComponent<UISprite>().atlas != null && gameObject.GetComponent<UISprite>().atlas != null ) 
		{
			UICursor_Main.instance.Temp_Atlas = gameObject.GetComponent<UISprite>().atlas;
			UICursor_Main.instance.Temp_Sprite = gameObject.GetComponent<UISprite>().spriteName;	
			UICursor_Main.instance.Cur_Sprite = gameObject;
		}
		
		else if(UICursor_Main.instance.GetComponent<UISprite>().atlas != null && gameObject.GetComponent<UISprite>().atlas == null ) 
		{
			UICursor_Main.instance.Temp_Atlas = gameObject.GetComponent<UISprite>().atlas;
			UICursor_Main.instance.Temp_Sprite = gameObject.GetComponent<UISprite>().spriteName;	
			UICursor_Main.instance.Cur_Sprite = gameObject;
		}

		GameObject.Find("Info_Label").GetComponent<Info_Label>().Change_Text();
	}


	/// <summary>
	/// Leaving a slot clears the target, so a release elsewhere falls into the second branch of
	/// OnRelease and the card goes back.
	/// </summary>
	public void OnDragOut1()
	{
		UICursor_Main.instance.Temp_Atlas = null;
		UICursor_Main.instance.Temp_Sprite = null;
		UICursor_Main.instance.Cur_Sprite = null;
	}

	public void OnRelease() 
	{		
		if (PlayerPrefs.GetInt ("SE") == 1) {
			AudioSource.PlayClipAtPoint (click, Vector3.zero);
		}
		
		//drag
		if (UICursor_Main.instance.GetComponent<UISprite> ().atlas != null && UICursor_Main.instance.Temp_Sprite != null) {
			// Swap when the target holds a card: the carried card, kept in Cur_Atlas and
			// Cur_Sprite, goes into the target slot, and the target's old card, from Temp_Atlas
			// and Temp_Sprite, comes into this slot.
			Cur_Atlas = UICursor_Main.instance.GetComponent<UISprite> ().atlas;
			Cur_Sprite = UICursor_Main.instance.GetComponent<UISprite> ().spriteName;

			gameObject.GetComponent<UISprite> ().atlas = UICursor_Main.instance.Temp_Atlas;
			gameObject.GetComponent<UISprite> ().spriteName = UICursor_Main.instance.Temp_Sprite;
			UICursor_Main.instance.Cur_Sprite.GetComponent<UISprite> ().atlas = Cur_Atlas;
			UICursor_Main.instance.Cur_Sprite.GetComponent<UISprite> ().spriteName = Cur_Sprite;

			// A null cursor atlas is what marks the cursor as empty; its sprite name is not
			// cleared.
			UICursor_Main.instance.GetComponent<UISprite> ().atlas = null;
			UICursor_Main.instance.Temp_Atlas = null;
			UICursor_Main.instance.Temp_Sprite = null;
			UICursor_Main.instance.Cur_Sprite = null;

		} else if (UICursor_Main.instance.GetComponent<UISprite> ().atlas != null && UICursor_Main.instance.Temp_Sprite == null && UICursor_Main.instance.Cur_Sprite == null) {

			// There is no target, so the carried card goes back into this slot.
			gameObject.GetComponent<UISprite> ().atlas = UICursor_Main.instance.GetComponent<UISprite> ().atlas;
			gameObject.GetComponent<UISprite> ().spriteName = UICursor_Main.instance.GetComponent<UISprite> ().spriteName;

			UICursor_Main.instance.GetComponent<UISprite> ().atlas = null;
			UICursor_Main.instance.Temp_Atlas = null;
			UICursor_Main.instance.Temp_Sprite = null;
			UICursor_Main.instance.Cur_Sprite = null;


		} else if (UICursor_Main.instance.GetComponent<UISprite> ().atlas != null && UICursor_Main.instance.Cur_Sprite != null) {

			// This slot is emptied first, so a drop back onto it keeps the card.
			gameObject.GetComponent<UISprite> ().atlas = null;
			gameObject.GetComponent<UISprite> ().spriteName = null;
			// The target is set but empty (Temp_Sprite is null, or the first branch would have
			// run), so the carried card moves there.
			UICursor_Main.instance.Cur_Sprite.GetComponent<UISprite> ().atlas = UICursor_Main.instance.GetComponent<UISprite> ().atlas;
			UICursor_Main.instance.Cur_Sprite.GetComponent<UISprite> ().spriteName = UICursor_Main.instance.GetComponent<UISprite> ().spriteName;

			UICursor_Main.instance.GetComponent<UISprite> ().atlas = null;
			UICursor_Main.instance.Temp_Atlas = null;
			UICursor_Main.instance.Temp_Sprite = null;
			UICursor_Main.instance.Cur_Sprite = null;
		}
		
		
		// 슬롯 한칸을 움직여도 이펙트가 전부 사라지기 때문에 반복문으로 슬롯 사이즈 48만큼 설정 및 장착 가능슬롯 인챈트

		// merList 카드
		for(int i = 0; i < 48; i++) 
		{
			// Each merCard slot is saved under "merCard" plus its index, with null for a slot that
			// has no atlas; a slot with an atlas but a null sprite name leaves its saved value
			// unchanged.
			if(MerList.instance.merCard[i].GetComponent<UISprite>().atlas == null)
			{
				PlayerPrefs.SetString("merCard"+i, null);
			}
			
			else if(MerList.instance.merCard[i].GetComponent<UISprite>().spriteName != null)
			{
				PlayerPrefs.SetString("merCard"+i, MerList.instance.merCard[i].GetComponent<UISprite>().spriteName);
			}
			
			PlayerPrefs.Save();
		}
		
		// 서포터 장착

		if(GameObject.Find("EquipBox"))
		{
			// Equip slots are saved only while an EquipBox object exists; keys Card0 to Card2 are
			// the ones SuppoterManager.Start reads back.
			for(int i = 0; i < 3; i++) 
			{
				if(GameObject.Find("EquipBox").GetComponent<Equip>().equipCard[i].GetComponent<UISprite>().atlas == null)
				{
					PlayerPrefs.SetString("Card"+i, null);
				}
				
				else if(GameObject.Find("EquipBox").GetComponent<Equip>().equipCard[i].GetComponent<UISprite>().spriteName != null)
				{
					PlayerPrefs.SetString("Card"+i, GameObject.Find("EquipBox").GetComponent<Equip>().equipCard[i].GetComponent<UISprite>().spriteName);
				}
				
				PlayerPrefs.Save();
			}
		}

		if(GameObject.Find("Inchant_OK"))
		{
			// 드래그
			if(GameObject.Find("Inchant_OK").GetComponent<Inchant_OK>().InchantCard[2].GetComponent<UISprite>().atlas == null)
			{
				// When the third enchant slot is empty, its collider is turned off and the
				// Inchant_OK sprite and collider are turned on; when it holds a card, all three
				// switch the other way.
				GameObject.Find("Inchant_OK").GetComponent<Inchant_OK>().InchantCard[2].GetComponent<Collider2D>().enabled = false;
				GameObject.Find("Inchant_OK").GetComponent<UISprite>().enabled = true;
				
				GameObject.Find("Inchant_OK").GetComponent<Collider2D>().enabled = true;
			}
			
			else 
			{
				GameObject.Find("Inchant_OK").GetComponent<Inchant_OK>().InchantCard[2].GetComponent<Collider2D>().enabled = true;
				GameObject.Find("Inchant_OK").GetComponent<UISprite>().enabled = false;
				
				GameObject.Find("Inchant_OK").GetComponent<Collider2D>().enabled = false;
				
			}
			
			// 서포터 인챈트 카드
			for(int i = 0; i < 3; i++) 
			{
				// Enchant slots 0 to 2 are saved under "InchantCard" plus their index, by the same
				// rule as the merCard slots.
				if(GameObject.Find("Inchant_OK").GetComponent<Inchant_OK>().InchantCard[i].GetComponent<UISprite>().atlas == null)
				{
					PlayerPrefs.SetString("InchantCard"+i, null);
				}
				
				else if(GameObject.Find("Inchant_OK").GetComponent<Inchant_OK>().InchantCard[i].GetComponent<UISprite>().spriteName != null)
				{
					PlayerPrefs.SetString("InchantCard"+i, GameObject.Find("Inchant_OK").GetComponent<Inchant_OK>().InchantCard[i].GetComponent<UISprite>().spriteName);
				}
				
				PlayerPrefs.Save();
			}
			
		}
	

	}

}
