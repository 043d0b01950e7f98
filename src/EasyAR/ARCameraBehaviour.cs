/*
 * Empty subclass adding the EasyAR base AR camera to a Camera.
 */
using UnityEngine;

namespace EasyAR
{
    [AddComponentMenu ("EasyAR/EasyAR ARCamera")]
    [RequireComponent (typeof (Camera))]
    [DisallowMultipleComponent]
    public class ARCameraBehaviour : ARCameraBaseBehaviour
    {
    }
}
