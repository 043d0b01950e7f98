/*
 * Starts EasyAR once, from Awake, with the serialized Key, then passes Unity's pause, resume and
 * quit events on to Engine.
 */
using UnityEngine;

namespace EasyAR
{
    public class EasyARBehaviour : MonoBehaviour
    {
        [TextArea(1,10)]
        public string Key;
        bool initialized;

        protected virtual void Awake ()
        {
            Initialize ();
        }

        protected virtual void OnApplicationPause (bool pause)
        {
            if (pause) {
                Engine.Pause ();
            } else {
                Engine.Resume ();
            }
        }

        protected virtual void OnApplicationQuit ()
        {
            Engine.OnApplicationQuit ();
        }

        #region Methods

        public void Initialize ()
        {
            // The flag is set before building, so later calls return at once, even after a failed
            // build that only logged an error.
            if (initialized) {
                return;
            }
            initialized = true;
            ARBuilder.Instance.InitializeEasyAR (Key);
            if (!ARBuilder.Instance.EasyBuild ()) {
                Debug.LogError ("fail to build AR");
            }
        }


        #endregion
    }
}
