/*
 * Lose shows the loss effect and plays the sword clip at the origin only when the SE setting is 1;
 * Detroy removes this object.
 */
using UnityEngine;

public class LoseEffat : MonoBehaviour 
{
	public GameObject loseEffat;
	public AudioClip sword;
	
	public void Detroy()
	{
		Destroy(gameObject);
	}
	
	public void Lose()
	{
		loseEffat.SetActive(true);
		if(PlayerPrefs.GetInt("SE") == 1)
		AudioSource.PlayClipAtPoint(sword, Vector3.zero);
	}
}
