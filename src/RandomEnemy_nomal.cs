/*
 * Spawns up to _maxCount enemies, one at a time, at random x positions across the width of this
 * object's 2D box collider, then may spawn one reward enemy. Start caches the collider's centre x
 * and width. Update first counts StartDeilay down to zero, then adds frame time to _Time and makes
 * a spawn attempt whenever _Time reaches _SpawnTime and the count is still below _maxCount. Each
 * attempt tries to keep the new x at least 0.3 units away from the previous one.
 */
using UnityEngine;

public class RandomEnemy_nomal : MonoBehaviour {

	public GameObject normalEnemy;
	public GameObject EnemyEnd;
	public int _maxCount;
		
	float _Time = 0.0f;
	int _normalCount = 0;
	
	float _randomTemp = 0f;
	float _normalY = 5f;
	
	public float _SpawnTime;
	public float StartDeilay;
	
	float _boxX;
	float _sizeX;
	
	int _randomBoxNum;
	public bool CheckEnd;
	
	
	
	// Use this for initialization
	void Start () 
	{
		_sizeX = gameObject.GetComponent<BoxCollider2D>().size.x;
		_boxX = gameObject.transform.position.x;
		
		                       
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if(StartDeilay <= 0) 
		{
			_Time += 1 * Time.deltaTime;

			// _normalCount grows on every attempt, even when none of the branches below
			// instantiates anything, so _maxCount limits attempts rather than enemies; _Time
			// resets only on an actual spawn, so an attempt that spawns nothing is retried on the
			// next frame.
			if(_Time >= _SpawnTime && _normalCount < _maxCount) 
			{
				_normalCount++;
				
				// The range spans the collider's width around its centre; for example, a centre of
				// 0 and a width of 6 give x in [-3, 3].
				float _randomX = Random.Range(_boxX - _sizeX/2 , _boxX + _sizeX/2);
				
				if(_randomTemp != _randomX) 
				{
					if(_randomX > _randomTemp + 0.3||_randomX < _randomTemp - 0.3)
					{
						Instantiate(normalEnemy, new Vector3(_randomX ,_normalY,0), Quaternion.identity);					
						_Time = 0;		
						_randomTemp = _randomX;
					}
					else if(_randomX < 0)
					{
						// A draw within 0.3 of the last x is nudged 0.3 toward zero: last -1.0 and
						// new -1.1 spawn at -0.8. _randomTemp keeps the unshifted draw, and an
						// exact draw of 0 spawns nothing.
						Instantiate(normalEnemy, new Vector3(_randomX + 0.3f , _normalY, 0), Quaternion.identity);					
						_Time = 0;		
						_randomTemp = _randomX;	
					}	
					else if(_randomX > 0) 
					{
						Instantiate(normalEnemy , new Vector3(_randomX - 0.3f, _normalY, 0), Quaternion.identity);					
						_Time = 0 ;	
						_randomTemp = _randomX;
					}
				}
			}
			// Pushing the count past _maxCount right after reaching it makes this block run only
			// once, so EnemyEnd spawns at most once.
			if(_normalCount == _maxCount) 
			{
				_normalCount = _normalCount + 1;
				// 보상 나오는 몬스터
				if(CheckEnd)
				{
					Instantiate(EnemyEnd, new Vector3(0,7.0f,0), Quaternion.identity);
				}
			}	
		}
		else
		{
			StartDeilay -= Time.deltaTime;
		}	
	}
}
