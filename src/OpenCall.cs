using UnityEngine;

public class OpenCall : MonoBehaviour
{


    public void Open_Call()
    {
        Application.OpenURL("tel://" + this.URL);
    }

    public string URL;
}
