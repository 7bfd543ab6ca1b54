/*
 * Unity component with an Awake hook and a public AD method, both empty.
 */
using UnityEngine;
using UnityEngine.UI;


public class AD_NEW : MonoBehaviour
{
    private void Awake()
    {
    }
    public void AD()
    {
    }
}
