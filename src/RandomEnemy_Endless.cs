/*
 * Runs endless-mode waves. Each wave uses one of four monster prefab sets loaded in Start and,
 * after a start delay, spawns a growing number of them at random x positions across this object's
 * BoxCollider2D. Update calls WaveSet whenever NextWave is set and calls Spawn every frame. Once
 * the spawn quota is used up, a 3-second timer starts Boss_Spawn. The next wave begins only when
 * BossClear, which this class never changes after its initial -1, equals WaveCount.
 */
using UnityEngine;
using System.Collections;

public class RandomEnemy_Endless : MonoBehaviour {

	GameObject[] spawnObject;
	public GameObject[] BossObject;

	float SpawnTime = 1.0f;
	float StartDeilay;

	int MaxCount = 150;
	public int WaveCount;
	public bool NextWave = true;

	float _normalY = 5f;
	int _normalCount;
	float _randomTemp;

	float _boxX;
	float _sizeX;

	int _randomBoxNum;

	public GameObject bossWarning;
	public int BossClear = -1;

	private System.Collections.Generic.List<GameObject[]> waveObject = new System.Collections.Generic.List<GameObject[]>();

	void Start () {
		_sizeX = gameObject.GetComponent<BoxCollider2D> ().size.x;
		_boxX = gameObject.transform.position.x;

		bossTime._Time = 0;
		bossTime._SpawnTime = 3.0f;
		StartDeilay = 3.0f;

		waveObject.Add (Resources.LoadAll<GameObject>("Prefabs/Monsters/Slime/"));
		waveObject.Add (Resources.LoadAll<GameObject>("Prefabs/Monsters/Hood/"));
		waveObject.Add (Resources.LoadAll<GameObject>("Prefabs/Monsters/Bug/"));
		waveObject.Add (Resources.LoadAll<GameObject>("Prefabs/Monsters/Swamp/"));
	}

	private struct EnemyNum
	{
		public int rand;
		public int set;
	}

	EnemyNum enemyNum;

	void WaveSet()
	{
		// WaveCount % 4 cycles through Slime, Hood, Bug and Swamp. Wave 5 gives a 0.8 s interval
		// and a MaxCount of 100. From wave 25 on, the interval is 0 or less, so a spawn is
		// attempted every frame.
		spawnObject = waveObject[WaveCount % 4];
		SpawnTime = 1.0f - WaveCount * 0.04f;
		StartDeilay = 5f;

		_Time = 0.0f;
		MaxCount = 50 + WaveCount * 10;
		_normalCount = 0;
		NextWave = false;

		enemyNum.set = spawnObject.Length;
		Debug.Log ("WaveCount : " + WaveCount + " SpwanTime : " + SpawnTime);
	}
	
	bool BossTrigger = false;

	private struct BossTime
	{
		public float _Time;
		public float _SpawnTime;
	}

	BossTime bossTime;

	float _Time;

	void Spawn()
	{
		// Nothing spawns until StartDeilay has counted down below zero.
		if (StartDeilay < 0) {
			_Time += 1 * Time.deltaTime;

	        if( _Time >= SpawnTime && _normalCount < MaxCount)
			{
				_normalCount++;
				enemyNum.rand = Random.Range (0, enemyNum.set);
				float _random = Random.Range (_boxX - _sizeX / 2f, _boxX + _sizeX / 2f);

				// A new x that differs from the previous one by more than 0.3 is used as is. A
				// closer pick is shifted 0.3 toward x 0; for example, previous 1.0 and new 1.2
				// spawns at 0.9. An exact repeat spawns nothing but still counts toward MaxCount,
				// and because _Time is kept, another attempt follows next frame.
				if (_randomTemp != _random) {
					if (_random > _randomTemp + 0.3 || _random < _randomTemp - 0.3) {
						Debug.Log (spawnObject [enemyNum.rand]);
						Instantiate (spawnObject [enemyNum.rand], new Vector3 (_random, _normalY, 0f), Quaternion.identity);
						_Time = 0.0f;
						_randomTemp = _random;
					} else if (_random < 0) {
						Debug.Log (spawnObject [enemyNum.rand]);
						Instantiate (spawnObject [enemyNum.rand], new Vector3 (_random + 0.3f, _normalY, 0f), Quaternion.identity);
						_Time = 0.0f;
						_randomTemp = _random;
					} else if (_random >= 0) {
						Debug.Log (spawnObject [enemyNum.rand]);
						Instantiate (spawnObject [enemyNum.rand], new Vector3 (_random - 0.3f, _normalY, 0f), Quaternion.identity);
						_Time = 0.0f;
						_randomTemp = _random;
					}
					Debug.Log (_normalCount);
				}
			} else if(_normalCount >= MaxCount)
			{
				BossTrigger = true;
			}
		} else {
			StartDeilay -= 1 * Time.deltaTime;
		}
	}



	void Update () {
		if (NextWave == true) {
			WaveSet();
		}

		Spawn ();

		if (BossTrigger == true) {
			// _checkOne stops Boss_Spawn from starting twice. The boss timer must reach 3 s after
			// the quota fills, and the coroutine then waits another 4.5 s before the boss appears.
			if(_checkOne == false && bossTime._Time >= bossTime._SpawnTime)
			{
				StartCoroutine( Boss_Spawn() );
				_checkOne = true;
			}

			else {
				bossTime._Time += 1 * Time.deltaTime;
			}

			// Clearing both flags and the boss timer, and setting NextWave, makes the next Update
			// call WaveSet for WaveCount + 1.
			if( BossClear == WaveCount && _checkOne == true )
			{
				BossObject[WaveCount % 4].SetActive(false);
				BossTrigger = false;
				_checkOne = false;
				bossTime._Time = 0;
				WaveCount++;
				NextWave = true;
			}
		}
	}
	
	bool _checkOne;

	GameObject Boss;

	IEnumerator Boss_Spawn()
	{
		bossWarning.SetActive(true);
		yield return new WaitForSeconds( 4.0f );
		bossWarning.SetActive(false);

		yield return new WaitForSeconds( 0.5f );
		// The boss comes from the same WaveCount % 4 slot as the monster set and appears at (0, 3,
		// 0).
		Boss = Instantiate( BossObject[WaveCount % 4], new Vector3( 0f, 3f, 0f), Quaternion.identity ) as GameObject;
		Boss.SetActive(true);
	}
}
