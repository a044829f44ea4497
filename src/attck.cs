/*
 * Shows the attack button on start and hides it when a collider whose root object is tagged Horse
 * enters this trigger.
 */
using UnityEngine;

public class attck : MonoBehaviour {
    public GameObject attackbutton;
	void Start () {
        attackbutton.SetActive(true);
	}
    void OnTriggerEnter(Collider col)
    {
        if (col.transform.root.tag == "Horse")
        {
            attackbutton.SetActive(false);
        }
    }
    void Update () {
	
	}
}
