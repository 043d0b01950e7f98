/*
 * Empty subclass of the EasyAR base object target, with no menu entry.
 */
using UnityEngine;

namespace EasyAR
{
    public class ObjectTargetBehaviour : ObjectTargetBaseBehaviour
    {
    }
}
