using EasyAR;
using UnityEngine;

namespace Sample
{
    public class SampleImageTargetBehaviour : ImageTargetBehaviour
    {
        public bool[] _Bool = new bool[11];
        public string[] _MediaName = new string[11];
        public Menu_Manager Menu;

        void Awake()
        {
            TargetFound += OnTargetFound;
        }

        // The media of this target go to the menu, shown ones packed into the slots from the first.
        void OnTargetFound(ImageTargetBaseBehaviour target)
        {
            int k = 0;
            for (int i = 0; i < 11; i++)
            {
                Menu.Should_be_Shown[i] = false;
            }
            for (int i = 0; i < 11; i++)
            {
                if (_Bool[i])
                {
                    Menu.Should_be_Shown[k] = true;
                    Menu.MediaType[k] = i;
                    Menu.Media[k] = _MediaName[i];
                    k++;
                }
            }
        }
    }
}
