using UnityEngine;

/// <summary>
/// The rune lives for 1 second, then removes itself.
/// </summary>
public class SuperStar_MR : MonoBehaviour {

	private float _stayTime;

	public GameObject[] enemy;
	public int enemyCount = -1;
	
	// Update is called once per frame
	void Update () {
		_stayTime+=Time.deltaTime;
		if(_stayTime>=1f){
			Destroy(gameObject);}
	}
}
