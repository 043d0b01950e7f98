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
            string AssetDownloadURL = ServerSetting.Address + "/alldata.aspx?img=" + URL.Replace("IMG", string.Empty).Trim();
            WWW www = new WWW(AssetDownloadURL);
            www.threadPriority = ThreadPriority.High;
            while (!www.isDone)
            { }
            string[] pics = new string[100];
            pics = www.text.Split(new string[] { "{;;;}" }, System.StringSplitOptions.None);
            if (pics.Length > 0)
            {
                if (!System.IO.Directory.Exists(Application.persistentDataPath + "/" + URL.Trim() + "/"))
                {
                    System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/" + URL.Trim() + "/");

                }

            }
            for (int i = 0; i < pics.Length; i++)
            {

                string[] TMP = new string[10];
                TMP = pics[i].Split(new string[] { "-" }, System.StringSplitOptions.None);
                if (TMP.Length < 3) continue;
                GameObject TMPOS = Instantiate(Perfab.gameObject);
                TMPOS.transform.SetParent(Content.transform, false);
                TMPOS.transform.position = new Vector3(TMPOS.transform.position.x, TMPOS.transform.position.y, 0);
                TMPOS.transform.GetComponent<loadIMG>().BundlePath = ServerSetting.Address + "/files/" + URL + "/";
                TMPOS.transform.GetComponent<loadIMG>().IMG_Name = TMP[0];
                TMPOS.transform.GetComponent<loadIMG>().Image_SubFolder = URL.Trim();
                TMPOS.transform.GetComponent<UnityEngine.UI.AspectRatioFitter>().aspectRatio = float.Parse(TMP[1]) / float.Parse(TMP[2]);
                TMPOS.transform.GetComponent<loadIMG>().Is_Started = true;
            }
        }



    }
    public void Delete_All_Component()
    {
        int UnKnownNumber = Content.transform.childCount;
        for (int i = UnKnownNumber - 1; i >= 0; i--)
        {
            Destroy(Content.transform.GetChild(i).gameObject);
        }
    }
}
