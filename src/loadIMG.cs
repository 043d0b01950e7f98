/*
 * Shows one gallery image: once Is_Started is set, the next Update downloads BundlePath + IMG_Name
 * into persistentDataPath/Image_SubFolder unless the file exists, decodes it and puts it on the
 * RawImage of the same object.
 */
using System.IO;
using System.Net;
using UnityEngine;
using UnityEngine.UI;

public class loadIMG : MonoBehaviour
{
    public string BundlePath;
    public string IMG_Name;
    public string Image_SubFolder;
    public bool Is_Started;

    // Once started, the image is downloaded into its gallery folder (unless there) and shown.
    void Update()
    {
        if (!Is_Started)
            return;
        // Cleared first, so each start runs once, even when the download throws.
        Is_Started = false;
        string FilePath = Application.persistentDataPath + "/" + Image_SubFolder + "/" + IMG_Name;
        // A name whose resolved path leaves persistentDataPath, such as "../../x.png", is ignored.
        if (!Path.GetFullPath(FilePath).StartsWith(Path.GetFullPath(Application.persistentDataPath + "/"), System.StringComparison.Ordinal))
            return;
        if (!File.Exists(FilePath))
        {
            using (var client = new WebClient())
            {
                client.DownloadFile(new System.Uri(BundlePath + IMG_Name), FilePath);
            }
        }
        Texture2D _Texture = new Texture2D(2, 2);
        _Texture.LoadImage(File.ReadAllBytes(FilePath));
        GetComponent<RawImage>().texture = _Texture;
    }
}
