/*
 * Restarts the world map's scale and position tweens from their beginning by enabling both and
 * setting each tween factor to zero.
 */
using UnityEngine;

public class MapBox : MonoBehaviour {
	public GameObject worldMap;

	public void MainMap_Open()
	{
		worldMap.GetComponent<TweenScale>().enabled = true;
		worldMap.GetComponent<TweenScale>().tweenFactor = 0.0f;		
		worldMap.GetComponent<TweenPosition>().enabled = true;
		worldMap.GetComponent<TweenPosition>().tweenFactor = 0.0f;
	}
}
