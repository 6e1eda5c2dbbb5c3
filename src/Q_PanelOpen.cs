/*
 * Builds one tooltip button for each bookshelf card and routes mouse clicks to those buttons.
 * Start clones mer_Button over each object named Card_000 through Card_032, gives it a number, and
 * sets its popup image. Update raycasts each left click and forwards hits on ToolTip-tagged
 * colliders. On every frame it also hides the supporter covers and enables the tooltip colliders
 * for slots that PlayerPrefs flags as unlocked.
 */
using UnityEngine;

public class Q_PanelOpen : MonoBehaviour {

	public GameObject mer_Button;
	public GameObject popUp;
	public GameObject[] tooltips = new GameObject[33];
	public Camera rayCamera;
	string[] toolTip = new string[33]
	{
		"doc_000","doc_001","doc_002","doc_003","doc_004","doc_005","doc_006","doc_007","doc_008","doc_009"
		,"doc_010","doc_011","doc_012","doc_013","doc_014","doc_015","doc_016","doc_017","doc_018","doc_019"
		,"doc_020","doc_021","doc_022","doc_023","doc_024","doc_025","doc_026","doc_027","doc_028","doc_029"
		,"doc_030","doc_031","doc_032"
	};
	// Use this for initialization
	void Start () {

		for(int i = 0; i < 33; i++)
		{
			// ToolTip.ToString("D3") pads to three digits, so index 7 looks up "Card_007"; an
			// object with that name must be in the scene.
			GameObject go = GameObject.Find("Card_" + i.ToString("D3"));
			Transform temp = go.transform; 

			GameObject newObject = Instantiate(mer_Button) as GameObject;

			newObject.name = "ToolTip" + i.ToString("D3");
			// Using the card's parent and copying its local position places the button exactly
			// over the card.
			newObject.transform.parent = temp.parent;
			newObject.transform.localPosition = temp.localPosition;
			newObject.transform.localScale = Vector3.one;
			tooltips[i] = newObject;			
			ToolTip newTooltip = newObject.GetComponent<ToolTip>();
			// CardNO is set before FindCard because FindCard reads the docSuppoter key for that
			// number.
			newTooltip.CardNO = i;

			newTooltip.FindCard();
			newTooltip.popupImg.atlas.name = "ToolTip";
			newTooltip.popupImg.spriteName = toolTip[i];
		}	
	}
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;						
			Ray ray = rayCamera.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray, out hit)){
				// Only hits tagged "ToolTip" are forwarded, and Click then toggles that button's
				// popup.
				if(hit.collider.tag == "ToolTip"){
					hit.collider.GetComponent<ToolTip>().Click();
				}
			}
		}
		
		for(int i = 0; i < 48; i++){
			// The loop stops at the first empty supporter entry, so later slots are not checked on
			// that frame.
			if(MerList.instance.docSuppoter[i] == null){
				return;
			}
			// A stored 1 marks the slot as unlocked: its cover hides and its tooltip collider is
			// re-enabled, undoing the disable that FindCard applied to locked cards.
			if(PlayerPrefs.GetInt ("docSuppoter" + i) == 1){
				MerList.instance.docSuppoter[i].SetActive(false);
				tooltips[i].GetComponent<Collider>().enabled = true;
			}
		}
	}
}
