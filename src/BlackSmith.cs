/*
 * A one-time helper that on Start disables any 2D collider, sits enlarged at the origin and spawns
 * a copy of its effect there. The first Repeat call heals DestroyZone, and the third removes both
 * this object and that copy.
 */
using UnityEngine;

public class BlackSmith : MonoBehaviour {

	private int _repeat;
	
	public GameObject effect;
	
	
	// Use this for initialization
	void Start () {
		if(gameObject.GetComponent<Collider2D>())
			gameObject.GetComponent<Collider2D>().enabled = false;
		gameObject.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
		gameObject.transform.position = new Vector3(0, 0, 0);
		
		GameObject copy = Instantiate(effect) as GameObject;
		copy.transform.position = gameObject.transform.position;
		
		// effect now refers to the scene copy, so Repeat destroys the copy rather than the prefab.
		effect = copy;
	}

	public void Repeat()
	{
		_repeat++;
		Debug.Log("Repeat" + _repeat);
		if(_repeat == 1)
		{
			Heal();
		}
		else if(_repeat == 3)
		{
			Destroy(gameObject);
			Destroy(effect);
		}
	}

	void Heal ()
	{
		Debug.Log(_repeat);

		if(DestroyZone.instance.cur_defencePoint < DestroyZone.instance._defencePoint * 0.5f)
		{
			DestroyZone.instance.cur_defencePoint += DestroyZone.instance._defencePoint * 0.5f;
		}
		else 
		{
			DestroyZone.instance.cur_defencePoint = DestroyZone.instance._defencePoint;
		}
	}
}
