using UnityEngine;

/// <summary>
/// The timer runs but nothing acts on it when the delay passes.
/// </summary>
public class Pixie : MonoBehaviour {

	private float _time;
	private float _delayTime;
	
	// Use this for initialization
	void Start () {
		_time = 0f;
		_delayTime = 1f;
	}
	
	// Update is called once per frame
	void Update () {
		
		_time += Time.deltaTime;
		
		if(_time >= _delayTime)
		{
		}
	}
}
