/*
 * Once StartDeilay has counted down below zero, tries to spawn normalEnemy once per _SpawnTime
 * seconds, up to _maxCount tries. Each enemy appears at y 5 and a random x across the
 * BoxCollider2D width centred on this object's x, both read in Start.
 */
using UnityEngine;

public class RandomEnemy_Dash : MonoBehaviour {

	public GameObject normalEnemy;
	public int _maxCount = 0;
	public float _SpawnTime = 0;
	public float StartDeilay = 0;

	private float _Time = 0;
	private int _normalCount = 0;
	private float _randomTemp = 0;

	private float _boxX = 0;

	private float _sizeX = 0;
	private int _randomBoxNum = 0;

	private float _normalY = 5;
	
	// Use this for initialization
	void Start () {

		_sizeX = gameObject.GetComponent<BoxCollider2D>().size.x;
		_boxX = gameObject.transform.position.x;

	}
	
	// Update is called once per frame
	
	void Update () {
		if (StartDeilay < 0) {
			_Time += 1 * Time.deltaTime;
			// The count rises on every try, even when nothing spawns because x equals the last
			// value or is exactly 0, so fewer than _maxCount enemies may appear.
			if (_Time >= _SpawnTime && _normalCount < _maxCount) {
				_normalCount++;

				float randomValue = Random.Range(_boxX - (_sizeX/2), _boxX + (_sizeX/2));
				
				if(_randomTemp != randomValue){

					// 충분히 가깝지 않으면
					if(randomValue > _randomTemp + 0.3 || randomValue < _randomTemp - 0.3){
						
						Instantiate (normalEnemy, new Vector3 (randomValue, _normalY, 0), Quaternion.identity);
						
						_Time = 0;
						_randomTemp = randomValue;
						
					} else if(randomValue < 0){
						Instantiate (normalEnemy, new Vector3 (randomValue + 0.3f, _normalY, 0), Quaternion.identity);
						_Time = 0;
						_randomTemp = randomValue;
					} else if(randomValue > 0){
						Instantiate (normalEnemy, new Vector3 (randomValue - 0.3f, _normalY, 0), Quaternion.identity);
						_Time = 0;
						_randomTemp = randomValue;
					}
				}
			}
		} else {
			StartDeilay -= 1 * Time.deltaTime;
		}
	}
}
