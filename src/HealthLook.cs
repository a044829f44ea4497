/*
 * Each frame, turns a health display toward the camera named Main Camera, scales it with camera
 * distance and holds its height at yOffset above the root's first child.
 */
using UnityEngine;

public class HealthLook : MonoBehaviour 
{
    Camera mainCamera;
    float camX;
    public float yOffset;
    public float sizeOffset;
    void Start () 
    {
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        camX = mainCamera.transform.localEulerAngles.y;
    }

    void Update()
    {
        transform.LookAt(mainCamera.transform);


		var dist = (Camera.main.transform.position - transform.position).magnitude;
		// Scale grows linearly with distance: 20 units away with sizeOffset 10 gives a scale of 2,
		// so sizeOffset must not be 0.
		transform.localScale = new Vector3(dist/sizeOffset, dist/sizeOffset, dist/sizeOffset);

        float heightPlus = transform.root.GetChild(0).localPosition.y + yOffset;
        transform.localPosition = new Vector3(transform.localPosition.x, heightPlus , transform.localPosition.z);
    }
}
