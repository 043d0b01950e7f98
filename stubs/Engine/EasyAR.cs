// Stand-in for the EasyAR SDK: the base classes that src/EasyAR/*.cs derive from, Engine and
// ARBuilder. The licence key stays in force: no key is made, and every key is refused. The camera
// is the tester: the host tells an image target that it is found or lost.
using System;
using UnityEngine;

namespace EasyAR
{
    public class ARCameraBaseBehaviour : MonoBehaviour { }
    public class ARSceneBaseBehaviour : MonoBehaviour { }
    public class ARSceneTrackerBaseBehaviour : MonoBehaviour { }
    public class CameraDeviceBaseBehaviour : MonoBehaviour { }
    public class CloudRecognizerBaseBehaviour : MonoBehaviour { }
    public class ImageTrackerBaseBehaviour : MonoBehaviour { }
    public class ObjectTargetBaseBehaviour : MonoBehaviour { }
    public class ObjectTrackerBaseBehaviour : MonoBehaviour { }
    public class QRCodeScannerBaseBehaviour : MonoBehaviour { }
    public class RealityPlaneBaseBehaviour : MonoBehaviour { }
    public class RecorderBaseBehaviour : MonoBehaviour { }
    public class RenderCameraBaseBehaviour : MonoBehaviour { }
    public class VideoPlayerBaseBehaviour : MonoBehaviour { }

    public class ImageTargetBaseBehaviour : MonoBehaviour
    {
        public string Path;
        public string Name;

        public event Action<ImageTargetBaseBehaviour> TargetFound;
        public event Action<ImageTargetBaseBehaviour> TargetLost;

        // The camera sees the target now.
        public void Found()
        {
            Debug.Log("target found: " + name);
            TargetFound?.Invoke(this);
        }

        // The camera no longer sees the target.
        public void Lost()
        {
            Debug.Log("target lost: " + name);
            TargetLost?.Invoke(this);
        }
    }

    public static class Engine
    {
        public static void Pause() { }

        public static void Resume() { }

        public static void OnApplicationQuit() { }
    }

    public class ARBuilder
    {
        public static readonly ARBuilder Instance = new ARBuilder();

        // No licence server can be asked here: every key is refused.
        public void InitializeEasyAR(string key)
        {
            Debug.LogError("EasyAR: the licence key is not valid");
        }

        public bool EasyBuild() { return false; }
    }
}
