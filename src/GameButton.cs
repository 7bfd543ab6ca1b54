using UnityEngine;

/// <summary>
/// An answer that looks pressed (scaled down) while a finger holds it.
/// </summary>
public class GameButton : MonoBehaviour
{
    public string value;
    private Vector3 scale;

    public void MouseDown()
    {
        scale = transform.localScale;
        transform.localScale = scale * 0.9f;
    }

    public void MouseUp()
    {
        transform.localScale = scale;
    }
}
