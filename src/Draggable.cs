/*
 * Per-object drag state: press offset, start position, moved flag and a tag string.
 */
using UnityEngine;

public class Draggable : MonoBehaviour
{
    public string ColliderObjectTag = string.Empty;
    public Vector2 InitialPosition;
    public Vector2 DiffPos;
    public bool moved;
}
