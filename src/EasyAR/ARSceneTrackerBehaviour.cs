/*
 * Empty serializable subclass of the EasyAR base scene tracker behaviour.
 */
using System;

namespace EasyAR
{
    [Serializable]
    public class ARSceneTrackerBehaviour : ARSceneTrackerBaseBehaviour
    {
    }
}
