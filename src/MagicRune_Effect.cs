using UnityEngine;

/// <summary>
/// The rune waits _maxStayTime seconds, then leaves an effect where it spawned and removes itself.
/// </summary>
public class MagicRune_Effect : MonoBehaviour {
	public GameObject effect;

	private float _stayTime;
	private Vector3 _position;

	public float _maxStayTime = 1.0f;

	// Use this for initialization
	void Start () {
		// The position is cached at Start, so the effect appears at the spawn point even if the
		// rune moved.
		_position = gameObject.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		_stayTime += Time.deltaTime;
		if(_stayTime >= _maxStayTime)
		{
			GameObject copy = Instantiate(effect) as GameObject;
			copy.transform.position = _position;
			Destroy(gameObject);


		}
	}
}
