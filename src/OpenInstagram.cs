using UnityEngine;

public class OpenInstagram : MonoBehaviour
{


    public void Open_Instagram()
    {
        Application.OpenURL("https://" + this.URL);
    }

    public string URL;
}
