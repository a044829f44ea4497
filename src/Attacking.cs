/*
 * Holds a Deer transform reference; Start and Update do nothing.
 */
using UnityEngine;

public class Attacking : MonoBehaviour {

    public Transform Deer;
	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
    }
}
