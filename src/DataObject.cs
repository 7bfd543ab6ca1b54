/*
 * Data-only component holding a moved flag and a destination point.
 */
using UnityEngine;

public class DataObject : MonoBehaviour {
	public bool moved;
	public Vector2 destination = Vector2.zero;
}
