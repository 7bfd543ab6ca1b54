/*
 * Plays the Resources clip at the given path, at the world origin.
 */
using UnityEngine;

public class SoundsController : MonoBehaviour
{
    public static void PlaySound(string name)
    {
        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>(name), Vector3.zero);
    }
}
