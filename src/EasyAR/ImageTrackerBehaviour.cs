/*
 * Empty subclass putting the EasyAR base image tracker in the menu.
 */
using UnityEngine;

namespace EasyAR
{
    [AddComponentMenu ("EasyAR/EasyAR ImageTracker")]
    public class ImageTrackerBehaviour : ImageTrackerBaseBehaviour
    {
    }
}
