/*
 * Swaps the first child's material texture on wake-up by StaticVariables.TigerID, loading one
 * resource for 1 and another for 2, leaving other values untouched.
 */
using UnityEngine;

public class TigerTexture : MonoBehaviour {

    private void Awake() {
        GameObject tigerBody = transform.GetChild(0).gameObject;
        if (StaticVariables.TigerID == 1)	tigerBody.transform.GetComponent<Renderer>().material.mainTexture = Resources.Load("bengal_tiger", typeof(Texture)) as Texture;
        if (StaticVariables.TigerID == 2)  tigerBody.transform.GetComponent<Renderer>().material.mainTexture = Resources.Load("bengal_tiger white", typeof(Texture)) as Texture;
    }

}
