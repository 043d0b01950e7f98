/*
 * Empty subclass putting the EasyAR base image target in the menu.
 */
using UnityEngine;

namespace EasyAR
{
    [AddComponentMenu ("EasyAR/EasyAR ImageTarget")]
    public class ImageTargetBehaviour : ImageTargetBaseBehaviour
    {
    }
}
