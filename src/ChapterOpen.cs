/*
 * Declares an empty component with no fields or behavior.
 */
using UnityEngine;
using Soomla.Store;

public class ChapterOpen : MonoBehaviour {
}
