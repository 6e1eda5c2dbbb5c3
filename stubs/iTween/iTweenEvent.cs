// iTween stand-in: the path tween component, enabled and disabled by the enemies; its path is
// inspector data, so it does nothing here.
using UnityEngine;

public class iTweenEvent : MonoBehaviour { }
