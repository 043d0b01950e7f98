using UnityEngine;

public class OpenTelegram : MonoBehaviour
{


    public void Open_Telegram()
    {
        Application.OpenURL("https://" + this.URL);
    }

    public string URL;
}
