/*
 * Empty subclass adding the EasyAR base render camera to a Camera.
 */
using UnityEngine;

namespace EasyAR
{
    [AddComponentMenu ("EasyAR/EasyAR RenderCamera")]
    [RequireComponent (typeof (Camera))]
    [DisallowMultipleComponent]
    public class RenderCameraBehaviour : RenderCameraBaseBehaviour
    {
    }
}
