/*
 * Component holding a public speed value, with empty Start and Update hooks.
 */
using UnityEngine;

public class animateMotos : MonoBehaviour {
    public double speed = 1;
    void Start () {	
	}

    void Update () {
	}
}
