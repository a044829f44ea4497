// Stand-ins for the camera image effects (Camera Filter Pack) and the HUD radar (RadarSystem).
// They draw nothing; the scripts only switch their enabled flag.
using UnityEngine;

public class CameraFilterPack_Blur_Focus : MonoBehaviour { }

public class CameraFilterPack_Distortion_Dream2 : MonoBehaviour { }

public class RadarSystem : MonoBehaviour { }
