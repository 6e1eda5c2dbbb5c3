/*
 * Once StartDeilay reaches zero and a further _SpawnTime seconds pass, spawns EnemyEnd a single
 * time; _checkOne stops it from happening again.
 */
using UnityEngine;

public class RandomEnemy_EnemyEnd : MonoBehaviour {

	public GameObject EnemyEnd;

	public float _SpawnTime = 0;
	public float StartDeilay = 0;

	private float _Time = 0;

	private float _boxX = 0;

	private float _sizeX = 0;

	private bool _checkOne = false;

	private float _normalY = 5;
	
	// Use this for initialization
	void Start () {

		_sizeX = gameObject.GetComponent<BoxCollider2D>().size.x;
		_boxX = gameObject.transform.position.x;

	}
	
	// Update is called once per frame
	
	void Update () {
		if (StartDeilay <= 0) {
		
			_Time += 1 * Time.deltaTime;
			
			if (_Time >= _SpawnTime && _checkOne == false) {
				
				float randomValue = Random.Range(_boxX - (_sizeX/2), _boxX + (_sizeX/2));
				
					// The spawn point is always (0, 7), whatever the collider bounds read in
					// Start.
					Instantiate (EnemyEnd, new Vector3 (0, 7, 0), Quaternion.identity);
						
					_checkOne = true;
				
			}
		} else {
			StartDeilay -= Time.deltaTime;
		}
		
	}
}
