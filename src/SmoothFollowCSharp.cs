using UnityEngine;

/// <summary>
/// Keeps the camera behind the target's yaw and above its position, easing both so it trails
/// instead of snapping.
/// </summary>
public class SmoothFollowCSharp : MonoBehaviour {

    // The target we are following
    public Transform target;
    // The distance in the x-z plane to the target
    public float distance = 6.0f;
    // the height we want the camera to be above the target
    public float height = 1.5f;
    /// <summary>
    /// Each frame closes damping * deltaTime of the remaining gap; 2.0 at 60 fps closes about 3% of
    /// the height gap per frame.
    /// </summary>
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    [AddComponentMenu("Camera-Control/Smooth Follow")]

    // Use this for initialization
    void Start () { 
	}
	
	// Called once per frame, after all Update calls
	void LateUpdate () {
		// Early out if we don't have a target
		if (!target)
			return;
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;

		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// The rotation holds only yaw, so the offset stays flat. With yaw 0 and distance 6, the
		// camera sits 6 units toward -z.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

		// Always look at the target
		transform.LookAt (target);
	}
}
