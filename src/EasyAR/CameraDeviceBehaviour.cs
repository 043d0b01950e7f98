/*
 * Empty subclass putting the EasyAR base camera-device behaviour in the menu.
 */
using UnityEngine;

namespace EasyAR
{
    [AddComponentMenu("EasyAR/EasyAR CameraDevice")]
    public class CameraDeviceBehaviour : CameraDeviceBaseBehaviour
    {
    }
}
