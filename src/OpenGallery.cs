/*
 * Fills an on-screen image gallery from a server list. Open_Gallery finds the container, the
 * content parent and the template by name, then clears old entries. It fetches the list, waiting
 * until it arrives, and adds one template copy per entry. Each copy's loadIMG component is then
 * given what it needs to load its image.
 */
using UnityEngine;

public class OpenGallery : MonoBehaviour 
{


    public string URL;
    public GameObject GO; // The Container
    public GameObject Content;
    public GameObject Perfab;
    public void Open_Gallery()
    {
        GO = GameObject.Find("ImageGalery");
        Content = GameObject.Find("GalleryContent");
        Perfab = GameObject.Find("TempImage");
        GO.transform.localPosition = new Vector3(0, 0, 0);
        Delete_All_Component();


        {
            // Example: URL "IMG12" requests "?img=12". The local folder and the "/files/" path
            // below still use the full "IMG12".
            string AssetDownloadURL = ServerSetting.Address + "/alldata.aspx?img=" + URL.Replace("IMG", string.Empty).Trim();
            WWW www = new WWW(AssetDownloadURL);
            www.threadPriority = ThreadPriority.High;
            while (!www.isDone)
            { }
            string[] pics = www.text.Split(new string[] { "{;;;}" }, System.StringSplitOptions.None);
            if (pics.Length > 0)
            {
                if (!System.IO.Directory.Exists(Application.persistentDataPath + "/" + URL.Trim() + "/"))
                {
                    System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/" + URL.Trim() + "/");

                }

            }
            for (int i = 0; i < pics.Length; i++)
            {

                string[] Inner = pics[i].Split(new string[] { "-" }, System.StringSplitOptions.None);
                // Each entry needs at least name-width-height; shorter pieces, such as an empty
                // one, are skipped.
                if (Inner.Length < 3) continue;
                GameObject IMG = Instantiate(Perfab.gameObject);
                IMG.transform.SetParent(Content.transform, false);
                IMG.transform.position = new Vector3(IMG.transform.position.x, IMG.transform.position.y, 0);
                IMG.transform.GetComponent<loadIMG>().BundlePath = ServerSetting.Address + "/files/" + URL + "/";
                IMG.transform.GetComponent<loadIMG>().IMG_Name = Inner[0];
                IMG.transform.GetComponent<loadIMG>().Image_SubFolder = URL.Trim();
                // Example: "p.jpg-800-600" gives an aspect ratio of 800/600, about 1.33.
                // float.Parse uses the current culture's number format.
                IMG.transform.GetComponent<UnityEngine.UI.AspectRatioFitter>().aspectRatio = float.Parse(Inner[1]) / float.Parse(Inner[2]);
                IMG.transform.GetComponent<loadIMG>().Is_Started = true;
            }
        }



    }
    /// <summary>
    /// Destroys every child of Content, walking from the last index down. The removal takes effect
    /// at the end of the frame.
    /// </summary>
    public void Delete_All_Component()
    {
        int n = Content.transform.childCount;
        for (int i = n - 1; i >= 0; i--)
        {
            Destroy(Content.transform.GetChild(i).gameObject);
        }
    }
}
