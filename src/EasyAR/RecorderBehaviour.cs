/*
 * Empty subclass putting the EasyAR base recorder in the menu.
 */
using UnityEngine;

namespace EasyAR
{
    [AddComponentMenu ("EasyAR/EasyAR Recorder")]
    public class RecorderBehaviour : RecorderBaseBehaviour
    {
    }
}
