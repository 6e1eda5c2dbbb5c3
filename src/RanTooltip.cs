using UnityEngine;

public class RanTooltip : MonoBehaviour {

	public UIAtlas _atlas;
	public UISprite spName;

	// Use this for initialization
	void Start () {
	
		gameObject.GetComponent<UISprite>().atlas = _atlas;
		// Keeps the text after the first underscore, so Card_012 gives doc_012. A name without an
		// underscore throws.
		string[] _sp = spName.spriteName.Split('_');
		gameObject.GetComponent<UISprite>().spriteName = "doc_" + _sp[1];
		Debug.Log(_sp[1]);
	}
	
	// Update is called once per frame
	void Update () {
		
		// Repeated every frame so this sprite follows spName when it changes.
		string[] _sp = spName.spriteName.Split('_');
		gameObject.GetComponent<UISprite>().spriteName = "doc_" + _sp[1];
	}
}
