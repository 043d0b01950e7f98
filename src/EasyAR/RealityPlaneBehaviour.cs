/*
 * Empty subclass putting the EasyAR base reality plane in the menu.
 */
using UnityEngine;
using EasyAR;

namespace EasyAR
{
    [AddComponentMenu("EasyAR/EasyAR RealityPlane")]
    public class RealityPlaneBehaviour : RealityPlaneBaseBehaviour
    {

    }
}
