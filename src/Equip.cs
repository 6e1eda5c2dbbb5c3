using UnityEngine;

/// <summary>
/// Loads the three equipped cards, then each frame compares their summed cost with the player's
/// cost cap.
/// </summary>
public class Equip : MonoBehaviour {
	public GameObject[] equipCard;
	public int playerCost;
	public int totalCost;
	public UILabel Info_Label;
	// Use this for initialization
	void Start () {
		// The cap grows by one per level; for example, level 7 gives 17.
		playerCost = 10 + PlayerPrefs.GetInt("Level");

		// This assumes equipCard has at least three entries; an empty saved name leaves the slot
		// with no atlas.
		for(int i=0;i<3;i++){
			if(PlayerPrefs.GetString("Card"+i)==string.Empty){ //저장된 데이터 가 비어 있을떄
				equipCard[i].GetComponent<UISprite>().atlas = null; //카드의 스프라이트 atlas 를 비우다
			}else if(PlayerPrefs.GetString("Card"+i)!=string.Empty){ //데이터에 저장된 카드 아틀라스를 가져온다.
				equipCard[i].GetComponent<UISprite>().atlas = MerList.instance.GetComponent<MerList>().cardAtlas; //카드의 아틀라스에 저장된 카드의 아틀라스를 대입다.
				equipCard[i].GetComponent<UISprite>().spriteName = PlayerPrefs.GetString("Card"+i);	//카드의 이미지명에 데이터에 저장된 이미지명을 대입.
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
		// Every slot must carry a SuppoterCard, even an empty one, or this throws each frame.
		totalCost = equipCard[0].GetComponent<SuppoterCard>().cost + equipCard[1].GetComponent<SuppoterCard>().cost + equipCard[2].GetComponent<SuppoterCard>().cost;
		if(totalCost>playerCost){//장착코스트 플레이어 코스트보다 크다면
			// The arrows are locked only when the panel sits exactly at -450, the first card page.
			if(MainUIButton.instance.springPanel.transform.localPosition.x == -450 ){//맨처음 카드보이는 자리에 있다면
				MainUIButton.instance.mainArrow_L.GetComponent<Collider2D>().enabled = false;
				MainUIButton.instance.mainArrow_L.GetComponent<TweenColor>().enabled = false;
				MainUIButton.instance.mainArrow_L.GetComponent<UISprite>().color = Color.black;
				MainUIButton.instance.mainArrow_R.GetComponent<Collider2D>().enabled = false;
				MainUIButton.instance.mainArrow_R.GetComponent<TweenColor>().enabled = false;
				MainUIButton.instance.mainArrow_R.GetComponent<UISprite>().color = Color.black;
				}//화살표 버튼 등에 대한 모든 기능 정지
			Info_Label.text = totalCost+" / "+playerCost+"\n총 코스트가 플레이어의 코스트를 "+"넘을수 없습니다.";
		}else if(MainUIButton.instance.springPanel.transform.localPosition.x <-440){
			if(MainUIButton.instance.springPanel.transform.localPosition.x >-460){
				MainUIButton.instance.mainArrow_L.GetComponent<Collider2D>().enabled = true;
				MainUIButton.instance.mainArrow_L.GetComponent<TweenColor>().enabled = true;
				MainUIButton.instance.mainArrow_R.GetComponent<Collider2D>().enabled = true;
				MainUIButton.instance.mainArrow_R.GetComponent<TweenColor>().enabled = true;
				Info_Label.text = "Cost : "+totalCost + " / " + playerCost;
			}
		}
	}
}
