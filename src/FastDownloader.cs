/*
 * Downloads one video into persistentDataPath/Video_SubFolder and points the VideoPlayer under the
 * Video child at the local copy. It runs once, in Start: an empty newFileName does nothing, and a
 * file already there is fetched again only when its byte length differs from FileSize, so 1048576
 * bytes against a FileSize of 1048576 keeps the file.
 */
using System.IO;
using System.Net;
using UnityEngine;
using UnityEngine.Video;

public class FastDownloader : MonoBehaviour
{
    public string downloadUrl;
    public string newFileName;
    public string Video_SubFolder;
    public float FileSize;

    // The video is downloaded into its gallery folder (again when the size differs), then played
    // from there.
    void Start()
    {
        if (string.IsNullOrEmpty(newFileName))
            return;
        string Folder = Application.persistentDataPath + "/" + Video_SubFolder + "/";
        Directory.CreateDirectory(Folder);
        if (!File.Exists(Folder + newFileName) || new FileInfo(Folder + newFileName).Length != FileSize)
        {
            using (var client = new WebClient())
            {
                client.DownloadFile(new System.Uri(downloadUrl + newFileName), Folder + newFileName);
            }
        }
        transform.Find("Video").Find("VideoPlayer").GetComponent<VideoPlayer>().url = Folder + newFileName;
    }
}
