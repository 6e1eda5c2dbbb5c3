/*
 * Three purchase buttons each open the Cash_Yes_no confirmation popup and refresh the shared squid
 * label from the Soomla balance of the first store currency. Each then sets the popup text by
 * whether that balance covers the price, and ends by hiding its own object. None of these methods
 * spends squid or grants gold.
 */
using UnityEngine;
using System.Security.Cryptography;

public class CashButton : MonoBehaviour {

	public GameObject Cash_Yes_no;
	public UILabel cashText;

	public void Cash_10 () {
		Cash_Yes_no.SetActive (true);
		// Currencies[0] is used as the squid currency. Its balance is read fresh for the label and
		// again for each comparison.
		string itemId = Soomla.Store.StoreInfo.Currencies[0].ItemId;
		
		MainUIButton.instance.currentSquid.text = "" + Soomla.Store.StoreInventory.GetItemBalance(itemId);
		// At exactly 10 squid the offer is shown (10 squid for 10,000 gold). Below 10 the popup
		// asks the player to buy squid first.
		if (Soomla.Store.StoreInventory.GetItemBalance(itemId) >= 10) {
			cashText.text = "오징어 10개를 소비해 10,000골드를 구입합니다.";		
		}
		else if (Soomla.Store.StoreInventory.GetItemBalance(itemId) < 10){
			cashText.text = "오징어를 구입후에 다시오세요.";
		}
		gameObject.SetActive (false);
	}
	public void Cash_50 () {
		Cash_Yes_no.SetActive (true);
		string itemId = Soomla.Store.StoreInfo.Currencies[0].ItemId;
		
		MainUIButton.instance.currentSquid.text = "" + Soomla.Store.StoreInventory.GetItemBalance(itemId);
		
		if (Soomla.Store.StoreInventory.GetItemBalance (itemId) >= 50) {
			cashText.text = "오징어 50개를 소비해 55,000골드를 구입합니다.";		
		}
		else if (Soomla.Store.StoreInventory.GetItemBalance(itemId) < 50){
			cashText.text = "오징어를 구입후에 다시오세요.";
		}
		gameObject.SetActive (false);
	}
	public void Cash_100 () {
		Cash_Yes_no.SetActive (true);
		string itemId = Soomla.Store.StoreInfo.Currencies[0].ItemId;
		
		MainUIButton.instance.currentSquid.text = "" + Soomla.Store.StoreInventory.GetItemBalance(itemId);
		if (Soomla.Store.StoreInventory.GetItemBalance (itemId) >= 100) {
			cashText.text = "오징어 100개를 소비해 115,000골드를 구입합니다.";		
		}
		else if (Soomla.Store.StoreInventory.GetItemBalance(itemId) < 100){
			cashText.text = "오징어를 구입후에 다시오세요.";
		}
		gameObject.SetActive (false);
	}
}
