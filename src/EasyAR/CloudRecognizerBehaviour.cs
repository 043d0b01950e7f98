/*
 * Empty subclass putting the EasyAR base cloud recognizer in the menu.
 */
using UnityEngine;


namespace EasyAR
{
    [AddComponentMenu ("EasyAR/EasyAR CloudRecognizer")]
    public class CloudRecognizerBehaviour : CloudRecognizerBaseBehaviour
    {
    }
}
