using UnityEngine;
using UnityEngine.UI;

public class OpenWebsite : MonoBehaviour
{
    public string URL;
    public void Open_Website()
    {
        // The scheme is always prefixed, so URL must hold only host and path.
        Application.OpenURL("http://" + URL);
    }
}
