/*
 * Toggles a positioned popup for one bookshelf card. Q_PanelOpen sets CardNO and then calls
 * FindCard, which enables the event trigger for unlocked cards and disables the collider for
 * locked ones. Click shows or hides popUp. When showing, it closes any other open popup, chooses a
 * frame sprite from the button's horizontal position, and offsets the popup from the button.
 * _isTrue records whether this popup is open.
 */
using UnityEngine;

public class ToolTip : MonoBehaviour {
	public GameObject popUp;
	public UISprite popupImg;
	public int CardNO;
	public bool _isTrue;

	public void FindCard()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a card never flagged takes the second
		// branch and cannot be hit by the raycast; values other than 0 or 1 change neither
		// component.
		if (PlayerPrefs.GetInt("docSuppoter"+CardNO) == 1){
			gameObject.GetComponent<UIEventTrigger>().enabled = true;	
		}else if (PlayerPrefs.GetInt("docSuppoter"+CardNO) == 0){
			gameObject.GetComponent<Collider>().enabled = false;
		}
	}

	public void Click(){
		Vector3 _pupPos = gameObject.transform.localPosition;
		
		// The first three buttons, named by Q_PanelOpen, use frames 4 to 6 and open the popup
		// below the button at y -150. All other buttons use frames 1 to 3 and open it above at y
		// +150.
		if(gameObject.name == "ToolTip000" || gameObject.name == "ToolTip001" || gameObject.name == "ToolTip002"){
			// A second click on an open popup closes only that popup and leaves the others alone.
			if(_isTrue == true){
				_isTrue = false;
				popUp.SetActive(false);
			}else{
				popUp.SetActive(true);
			
				// Three bands of local x pick the frame: -130 or less is left, -15 to 10 is
				// centre, and 100 or more is right. A position outside all three opens the popup
				// with its previous sprite and position and closes no others.
				if(_pupPos.x <= -130){
					// The button finds the panel by the object name "Bookshelf" and closes every
					// open tooltip first, so only this popup stays visible.
					foreach(GameObject tempPop in GameObject.Find("Bookshelf").GetComponent<Q_PanelOpen>().tooltips)
					{
						if(tempPop.GetComponent<ToolTip>()._isTrue ==true)
						{
							tempPop.GetComponent<ToolTip>()._isTrue = false;
							tempPop.GetComponent<ToolTip>().popUp.SetActive(false);
						}
					}
					
					popUp.GetComponent<UISprite>().spriteName = "4_popup";
					
					// For example, a button at x -150 puts the popup at x 75, to the right of a
					// left-column card.
					popUp.transform.localPosition = _pupPos + new Vector3(225,-150,0);
					// Only the lower-opening frames move the inner image down 30 within the popup.
					popupImg.transform.localPosition = new Vector3(0,-30,0);
					
				}else if(_pupPos.x <= 10 && _pupPos.x >= -15){
					foreach(GameObject tempPop in GameObject.Find("Bookshelf").GetComponent<Q_PanelOpen>().tooltips)
					{
						if(tempPop.GetComponent<ToolTip>()._isTrue ==true)
						{
							tempPop.GetComponent<ToolTip>()._isTrue = false;
							tempPop.GetComponent<ToolTip>().popUp.SetActive(false);
						}
					}
					popUp.GetComponent<UISprite>().spriteName = "5_popup";
					popUp.transform.localPosition = _pupPos + new Vector3(17,-150,0);
					popupImg.transform.localPosition = new Vector3(0,-30,0);
					
				}else if(_pupPos.x >= 100){
					foreach(GameObject tempPop in GameObject.Find("Bookshelf").GetComponent<Q_PanelOpen>().tooltips)
					{
						if(tempPop.GetComponent<ToolTip>()._isTrue ==true)
						{
							tempPop.GetComponent<ToolTip>()._isTrue = false;
							tempPop.GetComponent<ToolTip>().popUp.SetActive(false);
						}
					}
					
					popUp.GetComponent<UISprite>().spriteName = "6_popup";
					
					// For example, a button at x 120 puts the popup at x -70, pulling it back
					// toward the centre.
					popUp.transform.localPosition = _pupPos + new Vector3(-190,-150,0);
					popupImg.transform.localPosition = new Vector3(0,-30,0);
					
				}
				// The popup is marked open only after the sweep, so the sweep never closes the
				// popup it is opening.
				_isTrue = true;
			}	
		}else if(_isTrue == true){
			_isTrue = false;
			popUp.SetActive(false);
		}else{
			popUp.SetActive(true);
			
			if(_pupPos.x <= -130){
				foreach(GameObject tempPop in GameObject.Find("Bookshelf").GetComponent<Q_PanelOpen>().tooltips)
				{
					if(tempPop.GetComponent<ToolTip>()._isTrue ==true)
					{
						tempPop.GetComponent<ToolTip>()._isTrue = false;
						tempPop.GetComponent<ToolTip>().popUp.SetActive(false);
					}
				}
				
				popUp.GetComponent<UISprite>().spriteName = "1_popup";
				
				// The upper frames use the same x offsets as the lower ones but raise the popup by
				// 150, so a button at y 0 puts the popup at y 150.
				popUp.transform.localPosition = _pupPos + new Vector3(225,150,0);
				
			}else if(_pupPos.x <= 10 && _pupPos.x >= -15){
				foreach(GameObject tempPop in GameObject.Find("Bookshelf").GetComponent<Q_PanelOpen>().tooltips)
				{
					if(tempPop.GetComponent<ToolTip>()._isTrue ==true)
					{
						tempPop.GetComponent<ToolTip>()._isTrue = false;
						tempPop.GetComponent<ToolTip>().popUp.SetActive(false);
					}
				}
				popUp.GetComponent<UISprite>().spriteName = "2_popup";
				popUp.transform.localPosition = _pupPos + new Vector3(17,150,0);
				
			}else if(_pupPos.x >= 100){
				foreach(GameObject tempPop in GameObject.Find("Bookshelf").GetComponent<Q_PanelOpen>().tooltips)
				{
					if(tempPop.GetComponent<ToolTip>()._isTrue ==true)
					{
						tempPop.GetComponent<ToolTip>()._isTrue = false;
						tempPop.GetComponent<ToolTip>().popUp.SetActive(false);
					}
				}
				
				popUp.GetComponent<UISprite>().spriteName = "3_popup";
				
				popUp.transform.localPosition = _pupPos + new Vector3(-190,150,0);
			}
			_isTrue = true;
		}
	}
}
