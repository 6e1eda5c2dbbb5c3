/*
 * Runs a card-synthesis screen where two cards in slots 0 and 1 are combined for 3000 gold into a
 * random card shown in slot 2. Update flips this button's sprite between "4_ok1" and "4_ok2", and
 * InchantButton reads that sprite as its enabled flag. InchantButton rolls a grade into the grade
 * field, charges the gold, clears the slots and invokes ViewCard three seconds later. ViewCard
 * draws and shows the card. Inchant_Y closes the result, saves the slots and unlocks the matching
 * supporter entry.
 */
using UnityEngine;

public class Inchant_OK : MonoBehaviour {
	public GameObject[] InchantCard;
	public GameObject popCard;
	public GameObject Mer_C;
	public GameObject shopFade;
	public GameObject cardEffect;//합성 0단계
	public GameObject RanCard;	//랜덤 선택된 카드가 보여질 팝업
	public UIAtlas Card; //합성에 사용되는 카드 아틀라스
	private int state; //합성 전 어플 상태 // 0~상관없이 합성 카드가 두장 이상 들어왔을때, 1 : 합성 비용 보여주기, 2 : 합성을 호출했으나 골드 부족
	public UILabel Info;//상태 정보
	int grade; //획득가능한 카드 등급
	public AudioClip cardEffectSound;
	// Use this for initialization
	void Start () {
		// Restores slots from the InchantCard0–2 keys that Inchant_Y writes. A slot with no atlas
		// counts as empty throughout the class.
		for(int i=0;i<3;i++){
			if(PlayerPrefs.GetString("InchantCard"+i)==string.Empty){ //저장된 데이터 가 비어 있을떄
				InchantCard[i].GetComponent<UISprite>().atlas = null; //카드의 스프라이트 atlas 를 비우다
			}else if(PlayerPrefs.GetString("InchantCard"+i)!=string.Empty){ //데이터에 저장된 카드 아틀라스를 가져온다.
				InchantCard[i].GetComponent<UISprite>().atlas = MerList.instance.GetComponent<MerList>().cardAtlas; //카드의 아틀라스에 저장된 카드의 아틀라스를 대입다.
				InchantCard[i].GetComponent<UISprite>().spriteName = PlayerPrefs.GetString("InchantCard"+i);	//카드의 이미지명에 데이터에 저장된 이미지명을 대입.
			}
		}
	}
	// Update is called once per frame
	void Update () {
		
		if (InchantCard[0].GetComponent<UISprite>().atlas != null && InchantCard[1].GetComponent<UISprite>().atlas != null) { //합성예정 카드가 1,2번 카드슬롯에 존재 할 때	
			gameObject.GetComponent<UISprite>().spriteName = "4_ok2";
			// state stops the cost message from being rewritten each frame. In state 0 the message
			// is shown and state becomes 1. State 2, set after a failed purchase, re-enables the
			// arrows that InchantButton locked.
			if(state == 0)//합성 가능상태 , state 초기상태 일때 
			{
				Info.text = "합성에는 3000골드의 비용이 소비 됩니다.";
				state = 1;
			}else if (state == 2) //합성시도를 했으나 골드 부족 ㅠㅠ
			{
					MainUIButton.instance.mainArrow_R.GetComponent<Collider2D>().enabled = true;
					MainUIButton.instance.mainArrow_L.GetComponent<Collider2D>().enabled = true;
			}
			
		} else 
		{ //합성불가 state = 0
			// With either slot empty, state resets, so filling the slots again shows the cost
			// message again.
			gameObject.GetComponent<UISprite>().spriteName = "4_ok1";
			Info.text = "합성할 케릭터를 선택하세요.";
			state = 0;
		}

		

	}
	
	public void InchantButton () 
	{
		if(gameObject.GetComponent<UISprite>().spriteName=="4_ok1"){
		}else if(gameObject.GetComponent<UISprite>().spriteName=="4_ok2")
		{
			// The page arrows stay locked during synthesis until Inchant_Y or the state-2 path in
			// Update unlocks them.
			MainUIButton.instance.mainArrow_R.GetComponent<Collider2D>().enabled = false;
			MainUIButton.instance.mainArrow_L.GetComponent<Collider2D>().enabled = false;
			if (PlayerPrefs.GetInt ("CurrentGold") >= 3000)
			{
				InchantCard[2].GetComponent<UISprite>().atlas = InchantCard[0].GetComponent<UISprite>().atlas;

				if(InchantCard[0].GetComponent<UISprite>().spriteName == InchantCard[1].GetComponent<UISprite>().spriteName) 
				{
					// Range(0,100) gives 0–99, so matching cards yield grade 1 for 0–89 (90%),
					// grade 2 for 90–97 (8%) and grade 3 for 98–99 (2%).
					int RandomInchant = UnityEngine.Random.Range(0,100);
					if(RandomInchant<90)
					{
						grade = 1;
					}else if(RandomInchant<98)
					{
						grade = 2;
					}else if(RandomInchant<100)
					{
						grade = 3;
					}
					
					
					// popCard gets a placeholder sprite and restarts its scale tween while Mer_C
					// plays. grade is kept in the field until ViewCard reads it.
					popCard.GetComponent<UISprite>().spriteName = "1_Card8";					
					popCard.GetComponent<TweenScale>().tweenFactor = 0;
					Invoke("ViewCard",3);
					Debug.Log(RandomInchant);
					Mer_C.SetActive(true);


				}
				else if(InchantCard[0].GetComponent<UISprite>().spriteName != InchantCard[1].GetComponent<UISprite>().spriteName)
				{
					// Different cards shift the odds to grade 1 for 0–79 (80%), grade 2 for 80–96
					// (17%) and grade 3 for 97–99 (3%).
					int RandomInchant = UnityEngine.Random.Range(0,100);
					if(RandomInchant<80)
					{
						grade = 1;
					}else if(RandomInchant<97)
					{
						grade = 2;
					}else if(RandomInchant<100)
					{
						grade = 3;
					}
					
					
					popCard.GetComponent<UISprite>().spriteName = "1_Card8";					
					popCard.GetComponent<TweenScale>().tweenFactor = 0;
					Invoke("ViewCard",3);
					Debug.Log(RandomInchant);
					Mer_C.SetActive(true);
				}
				// The slots are emptied and the gold deducted before the reveal, so Update sees
				// empty slots and returns to state 0 during the wait.
				InchantCard[0].GetComponent<UISprite>().atlas = null;
				InchantCard[1].GetComponent<UISprite>().atlas = null;
				InchantCard[2].GetComponent<UISprite>().atlas = null;
				PlayerPrefs.SetInt("CurrentGold",PlayerPrefs.GetInt("CurrentGold")-3000); //골드 계산

			}
			else 
			{
				// The slots stay filled, and state 2 makes Update re-enable the arrows on the next
				// frame.
				state = 2;
				Info.text = "골드가 부족 합니다.";
			}
		}
	}
	
	void ViewCard()
	{
		InchantCard[2].SetActive(true);
		Mer_C.SetActive(false);
		print(grade);
		if(grade==1)
		{
			// Grade 1 picks 0–9. Picks 0–4 give Card_000–Card_004, 5 gives Card_015, 6 gives
			// Card_022, and 7–9 draw again among Card_027–Card_029, so each of those three has a
			// 10% share.
			int pick = UnityEngine.Random.Range(0,10);
			
			if(pick<5)
			{
				RanCard.GetComponent<UISprite>().spriteName = "Card_00" + pick;	
				shopFade.SetActive(true);
				RanCard.SetActive(true);
			}
			else if (pick==5)
			{
				RanCard.GetComponent<UISprite>().spriteName = "Card_015";
				shopFade.SetActive(true);
				RanCard.SetActive(true);
			}
			else if (pick==6)
			{
				RanCard.GetComponent<UISprite>().spriteName = "Card_022";
				shopFade.SetActive(true);
				RanCard.SetActive(true);
			}
			else if (pick>6)
			{
				int number =  UnityEngine.Random.Range(27,30);
				RanCard.GetComponent<UISprite>().spriteName = "Card_0" +number ;
				shopFade.SetActive(true);
				RanCard.SetActive(true);
			}
			
		}else if(grade==2) //2등급 카드 선택
		{
			// Grade 2 picks 8–16. The prefix drops one zero at two digits, so pick 8 gives
			// Card_008 and pick 11 gives Card_011.
			int pick =  UnityEngine.Random.Range(8,17);
			if(pick<10)
			{
				RanCard.GetComponent<UISprite>().spriteName = "Card_00" + pick;	
				shopFade.SetActive(true);
				RanCard.SetActive(true);
				
			}else if(pick<=12 && pick>=10)
			{
				RanCard.GetComponent<UISprite>().spriteName = "Card_0" + pick;	
				shopFade.SetActive(true);
				RanCard.SetActive(true);
				
			}else if(pick==13)
			{
				int number =  UnityEngine.Random.Range(18,20);
				RanCard.GetComponent<UISprite>().spriteName = "Card_0" +number ;
				shopFade.SetActive(true);
				RanCard.SetActive(true);
				
			}else if(pick==14)
			{
				RanCard.GetComponent<UISprite>().spriteName = "Card_021" ;
				shopFade.SetActive(true);
				RanCard.SetActive(true);
				
			}else if(pick==15)
			{
				RanCard.GetComponent<UISprite>().spriteName = "Card_031";
				shopFade.SetActive(true);
				RanCard.SetActive(true);
				
			}else if(pick==16)
			{
				// Pick 16 has a 1-in-30 chance (luck 17 out of 0–29) of Card_023–Card_025.
				// Otherwise it gives Card_031, the same card as pick 15.
				int luck = UnityEngine.Random.Range(0,30);
				if(luck==17)
				{
					int number =  UnityEngine.Random.Range(23,26);
					RanCard.GetComponent<UISprite>().spriteName = "Card_0" +number ;
					shopFade.SetActive(true);
					RanCard.SetActive(true);
					
				}else
				{
					RanCard.GetComponent<UISprite>().spriteName = "Card_031" ;
					shopFade.SetActive(true);
					RanCard.SetActive(true);
				}
			}
				
		}else if(grade==3) //3등급 카드 선택
		{
			// Grade 3 picks 0–11, each mapped to one name. Pick 3 draws again among
			// Card_023–Card_025.
			int pick =  UnityEngine.Random.Range(0,12);
			if(pick==0)
			{
				RanCard.GetComponent<UISprite>().spriteName = "Card_005";
				shopFade.SetActive(true);
				RanCard.SetActive(true);
				
			}else if(pick==1)
			{
				RanCard.GetComponent<UISprite>().spriteName = "Card_012";
				shopFade.SetActive(true);
				RanCard.SetActive(true);
			
			}else if(pick==2)
			{
				RanCard.GetComponent<UISprite>().spriteName = "Card_016";
				shopFade.SetActive(true);
				RanCard.SetActive(true);
				
			}else if(pick==3)
			{
				int number =  UnityEngine.Random.Range(23,26);
				RanCard.GetComponent<UISprite>().spriteName = "Card_0" +number ;
				shopFade.SetActive(true);
				RanCard.SetActive(true);
				
			}else if(pick==4)
			{
				RanCard.GetComponent<UISprite>().spriteName = "Card_030" ;
				shopFade.SetActive(true);
				RanCard.SetActive(true);
				
			}else if(pick==5)
			{
				RanCard.GetComponent<UISprite>().spriteName = "Card_032";
				shopFade.SetActive(true);
				RanCard.SetActive(true);
				
			}else if(pick==6)
			{
				RanCard.GetComponent<UISprite>().spriteName = "Card_00" +pick;
				shopFade.SetActive(true);
				RanCard.SetActive(true);
				
			}else if(pick==7)
			{
				RanCard.GetComponent<UISprite>().spriteName = "Card_00" +pick;
				shopFade.SetActive(true);
				RanCard.SetActive(true);
				
			}else if(pick==8)
			{
				RanCard.GetComponent<UISprite>().spriteName = "Card_014";
				shopFade.SetActive(true);
				RanCard.SetActive(true);
				
			}else if(pick==9)
			{
				RanCard.GetComponent<UISprite>().spriteName = "Card_017";

				shopFade.SetActive(true);
				RanCard.SetActive(true);
				
			}else if(pick==10)
			{
				RanCard.GetComponent<UISprite>().spriteName = "Card_020";
				shopFade.SetActive(true);
				RanCard.SetActive(true);
				
			}else if(pick==11)
			{
				RanCard.GetComponent<UISprite>().spriteName = "Card_026";
				shopFade.SetActive(true);
				RanCard.SetActive(true);
				
			}
		}
		
		// Slot 2 shows the drawn card from the Card atlas. The synthesis button is hidden and
		// loses its collider until Inchant_Y runs.
		InchantCard[2].GetComponent<UISprite>().atlas = Card;
		InchantCard[2].GetComponent<UISprite>().spriteName = RanCard.GetComponent<UISprite>().spriteName;
		
		shopFade.SetActive(true);
		RanCard.SetActive(true);			
		gameObject.GetComponent<UISprite>().enabled = false;
		gameObject.GetComponent<Collider2D>().enabled = false;
		InchantCard[2].SetActive(true);
		if(PlayerPrefs.GetInt("SE")==1)
		{
			AudioSource.PlayClipAtPoint(cardEffectSound, Vector3.zero, 1);
		}
		GameObject effect = Instantiate(cardEffect) as GameObject;
		effect.transform.position = new Vector3(0,0,-50);
		
	}
	
	public void Inchant_Y () 
	{
		MainUIButton.instance.mainArrow_R.GetComponent<Collider2D>().enabled = true;
		MainUIButton.instance.mainArrow_L.GetComponent<Collider2D>().enabled = true;
		shopFade.SetActive(false);
		RanCard.SetActive(false);
		// A filled slot 2 takes input through its own collider and keeps the button hidden. An
		// empty slot 2 restores the button.
		if(InchantCard[2].GetComponent<UISprite>().atlas == null)
		{
			InchantCard[2].GetComponent<Collider2D>().enabled = false;
			gameObject.GetComponent<UISprite>().enabled = true;
			gameObject.GetComponent<Collider2D>().enabled = true;
		}else if(InchantCard[2].GetComponent<UISprite>().atlas != null)
		{
			InchantCard[2].GetComponent<Collider2D>().enabled = true;
			gameObject.GetComponent<UISprite>().enabled = false;
			gameObject.GetComponent<Collider2D>().enabled = false;
		}
		
		// Saves the slots under the InchantCard keys that Start reads, calling Save after each
		// slot.
		for(int i=0;i<3;i++){
			if(InchantCard[i].GetComponent<UISprite>().atlas==null){ //카드 아틀라스가 없으면 스프라이트 이름을 null로 바꿈
				PlayerPrefs.SetString("InchantCard"+i, null);
				
			}else if(InchantCard[i].GetComponent<UISprite>().spriteName!=null){ //null이 아니면 스프라이트 이름을 데이터에 넣음
				PlayerPrefs.SetString("InchantCard"+i, InchantCard[i].GetComponent<UISprite>().spriteName);
			}
			PlayerPrefs.Save(); //데이터 저장
		}
		
		// Any of the 48 docSuppoter entries whose GameObject name equals the drawn sprite name is
		// deactivated and flagged as docSuppoter{i} = 1. Null entries are only logged.
		for(int i = 0;i<48; i++)
		{
			if(MerList.instance.docSuppoter[i]==null)//데이터가 비어있을경우
			{
				Debug.Log("MerList.instance.docSuppoter[i].name == null");
			}else if(RanCard.GetComponent<UISprite>().spriteName ==MerList.instance.docSuppoter[i].name) //보조해줄 용병의 이름과 획득한 용병의 이름을 비교해 같다면
			{
				MerList.instance.docSuppoter[i].SetActive(false);  // 보조해줄 용병을 비활성화 시키다.
				PlayerPrefs.SetInt("docSuppoter"+i,1);
			}
		}
	}
	
}
