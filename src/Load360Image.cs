using UnityEngine;

public class Load360Image : MonoBehaviour
{
    // The image that the kept Parameters360 names, downloaded by the loading scene, goes onto the
    // viewer's material.
    void Start()
    {
        Parameters360 P360 = GameObject.Find("P360").GetComponent<Parameters360>();
        Texture2D _Texture = new Texture2D(2, 2);
        _Texture.LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + P360._360ImagePath.Trim()));
        GetComponent<Renderer>().material.mainTexture = _Texture;
    }
}
