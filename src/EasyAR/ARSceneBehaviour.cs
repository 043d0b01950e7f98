/*
 * Empty subclass putting the EasyAR base scene behaviour in the menu.
 */
using UnityEngine;

namespace EasyAR
{
    [AddComponentMenu ("EasyAR/EasyAR ARScene")]
    public class ARSceneBehaviour : ARSceneBaseBehaviour
    {
    }
}
