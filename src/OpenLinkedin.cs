using UnityEngine;

public class OpenLinkedin : MonoBehaviour
{


    public void Open_Linkedin()
    {
        Application.OpenURL("https://" + this.URL);
    }

    public string URL;
}
