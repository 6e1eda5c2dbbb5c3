/*
 * Once ten seconds have passed, each frame rolls a slot from 1 to 5. If that SuppoterDB slot is
 * empty, it spawns Copy there on a row at y -3.5, marks the slot taken, resets the timer and
 * lowers suppoterHP on the MissileProcess of Card_014(Clone). A taken slot leaves the timer as it
 * is, so the roll repeats next frame until a free slot comes up.
 */
using UnityEngine;

public class Card_014 : MonoBehaviour {
	public GameObject Copy;

	private float _stayTime;

	private SuppoterDB _suppoterDB;
	private MissileProcess _HP;


	// Use this for initialization
	void Start () {
		_suppoterDB = GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>();
		_HP = GameObject.Find("Card_014(Clone)").GetComponent<MissileProcess>();
	}
	
	// Update is called once per frame
	void Update () {
		_stayTime += Time.deltaTime;
		
		if(_stayTime >= 10f)
		{
			// Integer Random.Range excludes the upper bound, so the values 1 to 5 match the five
			// slots, whose x runs from -2 to 2 in steps of 1.
			int _rndNum = Random.Range(1, 6);
			if(_rndNum == 1 && _suppoterDB.Pos1 == false)
			{
				GameObject copy = Instantiate(Copy) as GameObject;
				_suppoterDB.mer_Pos1 = copy;
				_suppoterDB.mer_Pos1.transform.position = new Vector3(-2, -3.5f, 0);
				_suppoterDB.Pos1 = true;
				_stayTime = 0;
				_HP.suppoterHP -= 1;
				
				
			}
			else if(_rndNum == 2 && _suppoterDB.Pos2 == false)
			{
				GameObject copy = Instantiate(Copy) as GameObject;
				_suppoterDB.mer_Pos2 = copy;
				_suppoterDB.mer_Pos2.transform.position = new Vector3(-1, -3.5f, 0);
				_suppoterDB.Pos2 = true;
				_stayTime = 0;
				_HP.suppoterHP -= 1;
				
			}
			
			else if(_rndNum == 3 && _suppoterDB.Pos3 == false)
			{
				GameObject copy = Instantiate(Copy) as GameObject;
				_suppoterDB.mer_Pos3 = copy;
				_suppoterDB.mer_Pos3.transform.position = new Vector3(0, -3.5f, 0);
				_suppoterDB.Pos3 = true;
				_stayTime = 0;
				_HP.suppoterHP -= 1;
				
				
			}
			
			
			else if(_rndNum == 4 && _suppoterDB.Pos4 == false)
			{
				GameObject copy = Instantiate(Copy) as GameObject;
				_suppoterDB.mer_Pos4 = copy;
				_suppoterDB.mer_Pos4.transform.position = new Vector3(1, -3.5f, 0);
				_suppoterDB.Pos4 = true;
				_stayTime = 0;
				_HP.suppoterHP -= 1;
				
				
			}
			
			
			else if(_rndNum == 5 && _suppoterDB.Pos5 == false)
			{
				GameObject copy = Instantiate(Copy) as GameObject;
				_suppoterDB.mer_Pos5 = copy;
				_suppoterDB.mer_Pos5.transform.position = new Vector3(2, -3.5f, 0);
				_suppoterDB.Pos5 = true;
				_stayTime = 0;
				_HP.suppoterHP -= 1;
				
				
			}
			
		}
	}
}
