/*
 * Every two seconds spawns a boom copy at a random point, with x from -2 to 2 and y from 0 to 4.
 * OnTriggerEnter lowers its single hp, and at zero the object is destroyed.
 */
using UnityEngine;

public class Ninja : MonoBehaviour {

	private float _time;
	private float _delayTime;
	
	public GameObject boom;

	private int hp = 1;

	// Use this for initialization
	void Start () {
		_time = 0f;
		_delayTime = 2f;
	}
	
	// Update is called once per frame
	void Update () {
		
		_time += Time.deltaTime;
		
		if(_time >= _delayTime)
		{
			float xp = Random.Range(-2f, 2f);
			float yp = Random.Range(0f, 4f);
			
			GameObject copy = Instantiate(boom) as GameObject;
			copy.transform.position =  new Vector2(xp, yp);
			
			_time = 0f;
		}
		if(hp <= 0)
		{
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter()
	{
		hp--;
	}
}
