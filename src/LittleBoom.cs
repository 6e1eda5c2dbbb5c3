/*
 * A bomb that, on touching a Monster-layer object, switches on boomZone and shakes the main camera
 * for half a second around (0,0,-10). It then spawns its death effect and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class LittleBoom : MonoBehaviour {

	public GameObject boomZone;
	public GameObject SuppoterDeathEffect;
	
	void OnTriggerEnter2D(Collider2D other)
	{
		int layer = other.gameObject.layer;

		// Objects named BoomZone ignore every contact and never start an explosion.
		if(gameObject.name == "BoomZone")
		{
			return;
		}
		if(layer == LayerMask.NameToLayer("Monster"))
		{

			 StartCoroutine(BoomProcess(0.5f, 0.5f));
		}
	}

	private IEnumerator BoomProcess(float shakeTime, float shakeSense)
	{
		float deltaTime = 0f;
		
		boomZone.SetActive(true);
		
		while(deltaTime < shakeTime)
		{
			deltaTime += Time.deltaTime;
			// The camera is reset to (0,0,-10) before and after each random offset, so the offsets
			// never add up.
			Camera.main.transform.position = new Vector3(0,0,-10);
			Vector3 pos = Vector3.zero;
			pos.x = Random.Range(-shakeSense, shakeSense);
			pos.y = Random.Range(-shakeSense, shakeSense);
			Camera.main.transform.position += pos;
			yield return new WaitForEndOfFrame();
			Camera.main.transform.position = new Vector3(0,0,-10);
		}
		GameObject copy = Instantiate(SuppoterDeathEffect) as GameObject;
		copy.transform.position = gameObject.transform.position;
		Destroy(gameObject);
	}
}
