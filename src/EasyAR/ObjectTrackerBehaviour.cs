/*
 * Empty subclass putting the EasyAR base object tracker in the menu.
 */
using UnityEngine;

namespace EasyAR
{
    [AddComponentMenu ("EasyAR/EasyAR ObjectTracker")]
    public class ObjectTrackerBehaviour : ObjectTrackerBaseBehaviour
    {

    }
}
