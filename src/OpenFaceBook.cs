using UnityEngine;

public class OpenFaceBook : MonoBehaviour
{


    public void Open_Facebook()
    {
        Application.OpenURL("https://" + this.URL);
    }

    public string URL;
}
