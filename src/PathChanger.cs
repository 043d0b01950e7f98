/*
 * In Awake, fetches a record list from ServerSetting.Address and sets the two prompt labels to the
 * stored language. It then walks the records, fetches or refreshes their files under
 * persistentDataPath, and clones one of three template objects set up from each record. A 3d
 * record puts an asset-bundle model under a clone of GO_3d. An image record clones GO_image and
 * queues a texture material. A video record points a clone of GO_video at a streamed URL. Each
 * template is edited just before it is cloned and is destroyed at the end, and Start then hands
 * the queued materials to the image clones.
 */
using UnityEngine;
using EasyAR;
using System.IO;
using UnityEngine.Video;
using Sample;
using System.Net;
using UnityEngine.UI;
using System;
using System.Globalization;

public class PathChanger : MonoBehaviour {
    
	/// <summary>
	/// Templates that Awake edits and clones for each record; all four are destroyed when Awake
	/// finishes, and only their clones remain.
	/// </summary>
	public GameObject GO_3d, GO_image, GO_video, GO_360Image;
	/// <summary>
	/// BundlePath is put straight in front of listed file names to form download URLs, so it must
	/// end with its own separator. lang takes the code read from LanguageSetting.txt, or keeps its
	/// serialized value when that file is absent.
	/// </summary>
	public string BundlePath,lang;
	public UnityEngine.UI.Text SearchTXT,SearchTXT2;
	
    /// <summary>
    /// imageTargets and imageMaterials run in parallel: slot i holds an image clone and the
    /// material Start gives its Cube child. imageCount counts the filled slots, and a 151st image
    /// record throws IndexOutOfRangeException and ends Awake.
    /// </summary>
    private int imageCount=0;
    private GameObject[] imageTargets = new GameObject[150];
    private Material[] imageMaterials = new Material[150];
    
    private void Awake()
    {
      
        print(Application.persistentDataPath);
        var url = ServerSetting.Address + "/alldata.aspx";
        var downloader = new WWW(url);
        downloader.threadPriority = ThreadPriority.High;
        // The request is polled in a tight loop, so Awake does not go on until the whole list has
        // arrived.
        while (!downloader.isDone) { }
        // Any failure in reading the setting or writing the labels is swallowed by the empty
        // catch, and a code not matched below leaves both labels unchanged.
        try
        {
            if (File.Exists(Application.persistentDataPath + "/LanguageSetting.txt"))
            {
                lang = File.ReadAllText(Application.persistentDataPath + "/LanguageSetting.txt");
                Debug.Log("lang=" + lang);
                if (lang == "eng")
                {
                    SearchTXT.text = "Keep the camera on the pattern";
                    SearchTXT2.text = "Keep the camera on the pattern";
                }
                else if (lang == "per")
                {
                    // The Persian form of yeh is swapped for the Arabic form before ArabicFixer
                    // reshapes the right-to-left text for display.
                    SearchTXT.text = ArabicSupport.ArabicFixer.Fix("دوربین را روی الگو نگه دارید".Replace('ی', 'ي'), true, true);
                    SearchTXT2.text = ArabicSupport.ArabicFixer.Fix("دوربین را روی الگو نگه دارید".Replace('ی', 'ي'), true, true);
                }
                else if (lang == "tur")
                {
                    SearchTXT.text = "Kamerayı desende tut";
                    SearchTXT2.text = "Kamerayı desende tut";
                }
                else if (lang == "kur")
                {
                    SearchTXT.text = "Kamera li ser riya xwe biparêzin";
                    SearchTXT2.text = "Kamera li ser riya xwe biparêzin";
                }
                else if (lang == "ara")
                {
                    SearchTXT.text = ArabicSupport.ArabicFixer.Fix("ابقاءالكاميرا على النمط".Replace('ی', 'ي'), true, true);
                    SearchTXT2.text = ArabicSupport.ArabicFixer.Fix("ابقاءالكاميرا على النمط".Replace('ی', 'ي'), true, true);
                }
            }
        }
        catch
        {

        }
        // Records are split on {;;;} and fields within a record on {,,,}. Field 0 names the
        // tracking target file, field 1 the kind (3d, image or video), and field 2 the media file.
        // Field 3 holds the 3D transform and field 4 the media slots.
        string[] ALL = downloader.text.Split(new[] { "{;;;}" }, StringSplitOptions.None);
        for (int j = 0; j < ALL.Length; j++)
        {  
            print (ALL[j].Trim()); 
            string[] One = ALL[j].Trim().Split(new[] { "{,,,}" }, StringSplitOptions.None);
            // Records with fewer than two fields are skipped, such as the empty piece left after a
            // final separator, and so are kinds other than the three handled below.
            if (One.Length < 2) continue;

            // Field 0 splits on dashes: part 0 is the target file name and part 3 its expected
            // size in bytes, so a name must not hold a dash. When a cached copy is size-checked, a
            // missing or non-integer part 3 throws and ends Awake. Later records are then not
            // built and the templates are not destroyed.
            string[] url_bundle = One[0].Trim().Split(new[] { "-" }, StringSplitOptions.None);
            if (!IsInDataPath(url_bundle[0].Trim())) continue;
            if (One[1] == "3d")
            {
                var testingAR = GO_3d;
                // Cache rule used for every file below: download it when absent. When present,
                // compare its byte count with the listed size and fetch it again on a mismatch.
                // Example: a cached 10240-byte file listed as 10300 is deleted and downloaded
                // again. DownloadFile returns only once the file is written.
                if (!System.IO.File.Exists(Application.persistentDataPath + "/" + url_bundle[0].Trim()))
                {
                    using (var client = new WebClient())
                        {
                            client.DownloadFile(new Uri(BundlePath + url_bundle[0].Trim()), Application.persistentDataPath + "/" + url_bundle[0].Trim());
                            while (client.IsBusy) { }
                            client.Dispose();
                        }
                }
                else
                {
                    byte[] fileBytes = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + url_bundle[0].Trim());
                    if (fileBytes.Length != int.Parse(url_bundle[3]))
                    {

                        System.IO.File.Delete(Application.persistentDataPath + "/" + url_bundle[0].Trim());
                        using (var client = new WebClient())
                        {
                            client.DownloadFile(new Uri(BundlePath + url_bundle[0].Trim()), Application.persistentDataPath + "/" + url_bundle[0].Trim());
                            while (client.IsBusy) { }
                            client.Dispose();
                        }

                    }
                }
                // For 3d records the media file is an asset bundle. It is fetched under its listed
                // name but saved with .jpg removed, and part 1 holds its size. Example:
                // model.jpg-5120 is fetched as BundlePath plus model.jpg and saved as model. The
                // target file above is already saved even when this name fails the path check and
                // the record is skipped.
                string[] url_sub = One[2].Trim().Split(new[] { "-" }, StringSplitOptions.None);
                if (!IsInDataPath(url_sub[0].Trim().Replace(".jpg", string.Empty))) continue;
                if (!System.IO.File.Exists(Application.persistentDataPath + "/" + url_sub[0].Trim().Replace(".jpg", string.Empty)))
                {
                    using (var client = new WebClient())
                    {
                        client.DownloadFile(new Uri(BundlePath + url_sub[0].Trim()), Application.persistentDataPath + "/" + url_sub[0].Trim().Replace(".jpg", string.Empty));
                        while (client.IsBusy) { }
                        client.Dispose();
                    }
                }
                else
                {
                    byte[] fileBytes = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + url_sub[0].Trim().Replace(".jpg", string.Empty));
                    if (fileBytes.Length != int.Parse(url_sub[1]))
                    {
                        System.IO.File.Delete(Application.persistentDataPath + "/" + url_sub[0].Trim().Replace(".jpg", string.Empty));
                        using (var client = new WebClient())
                        {
                            client.DownloadFile(new Uri(BundlePath + url_sub[0].Trim()), Application.persistentDataPath + "/" + url_sub[0].Trim().Replace(".jpg", string.Empty));
                            while (client.IsBusy) { }
                            client.Dispose();
                        }
                    }
                }
                
                // Field 3 splits on ;,; into asset name, position, scale and rotation. Each vector
                // is written as x,y,z and parsed with the invariant culture, so a dot is the
                // decimal mark whatever the device locale.
                string[] A_3D = One[3].Trim().Split(new[] { ";,;" }, StringSplitOptions.None);
                Vector3 Pos = new Vector3(float.Parse(A_3D[1].Trim().Split(',')[0], CultureInfo.InvariantCulture), float.Parse(A_3D[1].Trim().Split(',')[1], CultureInfo.InvariantCulture), float.Parse(A_3D[1].Trim().Split(',')[2], CultureInfo.InvariantCulture));
                print(Pos);
                Vector3 Rotation = new Vector3(float.Parse(A_3D[3].Trim().Split(',')[0], CultureInfo.InvariantCulture), float.Parse(A_3D[3].Trim().Split(',')[1], CultureInfo.InvariantCulture), float.Parse(A_3D[3].Trim().Split(',')[2], CultureInfo.InvariantCulture));
                print(Rotation);
                
                // Field 4 fills 11 slots on the template's SampleImageTargetBehaviour. A value
                // other than 0 turns the slot on and stores the value, untrimmed, as its media
                // name. A 0 turns it off and clears the name. Indexes past the end of the list
                // land in the catch and are only turned off, so four values leave slots 4 to 10
                // off.
                string[] A_32 = One[4].Trim().Split(new[] { ";,;" }, StringSplitOptions.None);
                for (int a32 = 0; a32 < 11; a32++){
                    try
                    {
                        print(A_32[a32]);
                        if(A_32[a32].Trim() != "0"){
                            testingAR.transform.GetComponent<SampleImageTargetBehaviour>()._Bool[a32] = true;
                            testingAR.transform.GetComponent<SampleImageTargetBehaviour>()._MediaName[a32] = A_32[a32];
                        }else{
                            testingAR.transform.GetComponent<SampleImageTargetBehaviour>()._Bool[a32] = false;
                            testingAR.transform.GetComponent<SampleImageTargetBehaviour>()._MediaName[a32] = string.Empty;
                        }
                    }
                    catch
                    {
                        testingAR.transform.GetComponent<SampleImageTargetBehaviour>()._Bool[a32] = false;
                    }
                }
                // These settings go on the template itself, which is cloned right after. Each
                // clone therefore keeps its own record's values, and later records change only the
                // template. Name is the record index j as text, and the GameObject name is the
                // target file name.
                testingAR.transform.GetComponent<ImageTargetBehaviour>().Path = Application.persistentDataPath + "/" +url_bundle[0].Trim();
                testingAR.transform.GetComponent<ImageTargetBehaviour>().Name = j.ToString();
                testingAR.transform.GetComponent<ImageTargetBehaviour>().name =url_bundle[0].Trim();
                
                // The model is created as a child of a fresh template clone. The position given to
                // Instantiate is in world space, so localPosition is set again below. The rotation
                // is then zeroed and the Euler angles applied with Rotate. The scale is the listed
                // value divided by 10, so 5,5,5 becomes 0.5,0.5,0.5.
                var myLoadedAssetBundle = AssetBundle.LoadFromFile(Application.persistentDataPath + "/" + url_sub[0].Trim().Replace(".jpg", string.Empty));
                GameObject MyObj = Instantiate(myLoadedAssetBundle.LoadAsset(A_3D[0].Trim())
                , Pos, new Quaternion(0, 0, 0, 0), Instantiate<GameObject>(testingAR).transform) as GameObject;
                MyObj.transform.localPosition = Pos;
                MyObj.transform.localEulerAngles = new Vector3(0, 0, 0);
                MyObj.transform.Rotate(Rotation);
                MyObj.transform.localScale = new Vector3(float.Parse(A_3D[2].Trim().Split(',')[0], CultureInfo.InvariantCulture) / 10.0f, float.Parse(A_3D[2].Trim().Split(',')[1], CultureInfo.InvariantCulture) / 10.0f, float.Parse(A_3D[2].Trim().Split(',')[2], CultureInfo.InvariantCulture) / 10.0f);
                // Unload(false) releases the bundle but leaves the model already created from it
                // in place, so a later record can load the same bundle file again.
                myLoadedAssetBundle.Unload(false);
            }
            else if (One[1] == "image")
            {
                var testingAR = GO_image;
                if (!System.IO.File.Exists(Application.persistentDataPath + "/" + url_bundle[0].Trim()))
                {
                    using (var client = new WebClient())
                    {
                        client.DownloadFile(new Uri(BundlePath + url_bundle[0].Trim()), Application.persistentDataPath + "/" + url_bundle[0].Trim());
                        while (client.IsBusy) { }
                        client.Dispose();
                    }
                }
                else
                {
                    byte[] fileBytes = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + url_bundle[0].Trim());
                    print(fileBytes.Length.ToString() + " , " + int.Parse(url_bundle[3]).ToString());
                    if (fileBytes.Length != int.Parse(url_bundle[3]))
                    {

                        System.IO.File.Delete(Application.persistentDataPath + "/" + url_bundle[0].Trim());
                        using (var client = new WebClient())
                        {
                            client.DownloadFile(new Uri(BundlePath + url_bundle[0].Trim()), Application.persistentDataPath + "/" + url_bundle[0].Trim());
                            while (client.IsBusy) { }
                            client.Dispose();
                        }

                    }
                }
                // Image records keep the media file name as listed and read its size from part 3,
                // unlike 3d records, which strip .jpg and use part 1.
                string[] url_sub = One[2].Trim().Split(new[] { "-" }, StringSplitOptions.None);
                if (!IsInDataPath(url_sub[0].Trim())) continue;
                if (!System.IO.File.Exists(Application.persistentDataPath + "/" + url_sub[0].Trim()))
                {
                    using (var client = new WebClient())
                    {
                        client.DownloadFile(new Uri(BundlePath + url_sub[0].Trim()), Application.persistentDataPath + "/" + url_sub[0].Trim());
                        while (client.IsBusy) { }
                        client.Dispose();
                    }
                }
                else
                {
                    byte[] fileBytes = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + url_sub[0].Trim());
                    if (fileBytes.Length != int.Parse(url_sub[3]))
                    {
                        System.IO.File.Delete(Application.persistentDataPath + "/" + url_sub[0].Trim());
                        using (var client = new WebClient())
                        {
                            client.DownloadFile(new Uri(BundlePath + url_sub[0].Trim()), Application.persistentDataPath + "/" + url_sub[0].Trim());
                            while (client.IsBusy) { }
                            client.Dispose();
                        }
                    }
                }
                string[] A_32 = One[4].Trim().Split(new[] { ";,;" }, StringSplitOptions.None);
                for (int a32 = 0; a32 < 11; a32++)
                {
                    try
                    {
                        print(A_32[a32]);
                        if (A_32[a32].Trim() != "0")
                        {
                            testingAR.transform.GetComponent<SampleImageTargetBehaviour>()._Bool[a32] = true;
                            testingAR.transform.GetComponent<SampleImageTargetBehaviour>()._MediaName[a32] = A_32[a32];
                        }
                        else
                        {
                            testingAR.transform.GetComponent<SampleImageTargetBehaviour>()._Bool[a32] = false;
                            testingAR.transform.GetComponent<SampleImageTargetBehaviour>()._MediaName[a32] = string.Empty;
                        }
                    }
                    catch
                    {
                        testingAR.transform.GetComponent<SampleImageTargetBehaviour>()._Bool[a32] = false;
                    }
                }
                testingAR.transform.GetComponent<ImageTargetBehaviour>().Path = Application.persistentDataPath + "/" + url_bundle[0].Trim();
                testingAR.transform.GetComponent<ImageTargetBehaviour>().Name = j.ToString();
                testingAR.transform.GetComponent<ImageTargetBehaviour>().name = url_bundle[0].Trim();
                // The clone is stored before its material exists. The material built next goes
                // into the same index and reaches the clone's Cube renderer only in Start.
                imageTargets[imageCount] = Instantiate<GameObject>(testingAR);
                byte[] bytes = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + url_sub[0].Trim());
                // LoadImage resizes this 2x2 placeholder to the decoded image's own size.
                Texture2D _Texture = new Texture2D(2, 2);
                _Texture.LoadImage(bytes);
                Material curMat =
                            new Material(Shader.Find("Mobile/Diffuse"));
                curMat.mainTexture = _Texture;
                curMat.name = "ssss";
                imageMaterials[imageCount] = curMat;
                imageCount++;
            }
            else if (One[1] == "video")
            {
				// Video records cache only the target file. The media is never saved, because the
				// VideoPlayer streams it from BundlePath plus the listed name, so no path check is
				// made on that name.
				var testingAR2 = GO_video;
                if (!System.IO.File.Exists(Application.persistentDataPath + "/" + url_bundle[0].Trim()))
                {
                    using (var client = new WebClient())
                    {
                        client.DownloadFile(new Uri(BundlePath + url_bundle[0].Trim()), Application.persistentDataPath + "/" + url_bundle[0].Trim());
                        while (client.IsBusy) { }
                        client.Dispose();
                    }
                }
                else
                {
                    byte[] fileBytes = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + url_bundle[0].Trim());
                    if (fileBytes.Length != int.Parse(url_bundle[3]))
                    {
                        System.IO.File.Delete(Application.persistentDataPath + "/" + url_bundle[0].Trim());
                        using (var client = new WebClient())
                        {
                            client.DownloadFile(new Uri(BundlePath + url_bundle[0].Trim()), Application.persistentDataPath + "/" + url_bundle[0].Trim());
                            while (client.IsBusy) { }
                            client.Dispose();
                        }
                    }
                }
                string[] A_32 = One[4].Trim().Split(new[] { ";,;" }, StringSplitOptions.None);
                for (int a32 = 0; a32 < 11; a32++)
                {
                    try
                    {
                        if (A_32[a32].Trim() != "0")
                        {
                            testingAR2.transform.GetComponent<SampleImageTargetBehaviour>()._Bool[a32] = true;
                            testingAR2.transform.GetComponent<SampleImageTargetBehaviour>()._MediaName[a32] = A_32[a32];
                        }
                        else
                        {
                            testingAR2.transform.GetComponent<SampleImageTargetBehaviour>()._Bool[a32] = false;
                            testingAR2.transform.GetComponent<SampleImageTargetBehaviour>()._MediaName[a32] = string.Empty;
                        }
                    }
                    catch
                    {
                        testingAR2.transform.GetComponent<SampleImageTargetBehaviour>()._Bool[a32] = false;
                    }
                }
                string[] url_sub = One[2].Trim().Split(new[] { "-" }, StringSplitOptions.None);
                testingAR2.transform.GetComponent<ImageTargetBehaviour>().Path = Application.persistentDataPath + "/" + url_bundle[0].Trim();
                testingAR2.transform.GetComponent<ImageTargetBehaviour>().Name = j.ToString();
                testingAR2.transform.GetComponent<ImageTargetBehaviour>().name = url_bundle[0].Trim();
				// The URL is set on the template's Cube child before cloning, so each clone keeps
				// the video of its own record.
				testingAR2.transform.Find("Cube").transform.GetComponent<VideoPlayer>().url = BundlePath + url_sub[0].Trim();
				Instantiate<GameObject>(testingAR2);
                
            }
        }
             // Templates are destroyed only after every record is done, because each branch edits
             // and clones them; the clones are separate objects and stay.
             Destroy(GO_3d);
			 Destroy(GO_image);
			 Destroy(GO_video);
			 Destroy(GO_360Image);
    }

    // A listed file name must stay inside the app's data folder.
    private bool IsInDataPath(string name)
    {
        // Compares resolved full paths, so a name like ../x that climbs out of persistentDataPath
        // gives false. Ending root with exactly one separator stops a sibling folder whose name
        // only starts the same way, such as files2 beside files, from passing the ordinal prefix
        // test.
        string root = Path.GetFullPath(Application.persistentDataPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return Path.GetFullPath(Application.persistentDataPath + "/" + name).StartsWith(root, StringComparison.Ordinal);
    }
   
    void Start()
    {
        // Runs after this object's Awake has built every image clone, and gives each clone the
        // material queued at the same index.
        for(int i=0;i<imageCount;i++)
        {
            imageTargets[i].transform.Find("Cube").gameObject.GetComponent<MeshRenderer>().material = imageMaterials[i];
        }
    }

}
