/*
 * Empty subclass putting the EasyAR base video player in the menu.
 */
using EasyAR;
using UnityEngine;

namespace EasyAR
{
    [AddComponentMenu ("EasyAR/EasyAR Video Player")]
    public class VideoPlayerBehaviour : VideoPlayerBaseBehaviour
    {
    }
}
