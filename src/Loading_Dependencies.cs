/*
 * Keeps a server-listed set of content files in the app's persistent data folder at startup, then
 * drives a paged intro UI. Start fetches the list and hands it to Initalize on a background
 * thread. Initalize downloads each missing file, or fetches a file again when its stored length
 * differs from the listed size. When the loop ends it raises GotoNextPage, which Update polls on
 * the main thread. Update then moves to the language page or, once a language file exists, to the
 * next scene. SelectLanguage and StartBlinks are UI callbacks that advance the pages by swapping
 * their local positions.
 */
using UnityEngine;
using System.Threading;
using System.Net;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Loading_Dependencies : MonoBehaviour
{

    /// <summary>
    /// Base URL prefix for every download. The file name is appended directly with no separator
    /// added, so this string must end with whatever separator the server path needs.
    /// </summary>
    public string BundlePath;
    WWW www;
    /// <summary>
    /// Raw entries of the server list, split on "{;;;}". Each entry holds a main file spec, a type
    /// tag and, for some types, a second file spec, separated by "{,,,}".
    /// </summary>
    string[] Targets;
    /// <summary>
    /// Filled on the main thread in Start, because Initalize reads it from a background thread,
    /// where Unity's Application API is not meant to be called.
    /// </summary>
    string APP_Path;
    /// <summary>
    /// Handoff flag raised by the download thread or StartBlinks and consumed by Update. Update
    /// clears it when acting, so each raise causes one page change.
    /// </summary>
    bool GotoNextPage;
    /// <summary>
    /// Text element that receives the introduction in the chosen language.
    /// </summary>
    public Text Begining_Of;

    /// <summary>
    /// Pages are switched by swapping the localPosition of two of these transforms, so the page
    /// moved into another page's former position takes its place.
    /// </summary>
    public Transform This_Page;
    public Transform Page2;
    public Transform Page3;
    public Transform Page4;
    // Use this for initialization
    void Start()
    {
        try
        {

            APP_Path = Application.persistentDataPath;
            string AssetDownloadURL = ServerSetting.Address + "/alldata.aspx";
            www = new WWW(AssetDownloadURL);
            www.threadPriority = UnityEngine.ThreadPriority.High;
            // Start does not return until the request is done, so Targets is filled before the
            // thread below starts reading it.
            while (!www.isDone)
            { }
            print(www.text);
            // Example: "a{;;;}b" gives two entries. An empty piece, such as one after a trailing
            // separator, fails its index lookups in Initalize and is dropped by that loop's catch.
            Targets = www.text.Split(new string[] { "{;;;}" }, System.StringSplitOptions.None);
        }
        catch { }

        // The downloads run off the main thread; the only result Update sees is GotoNextPage.
        Thread T = new Thread(Initalize);
        T.Start();
    }
    /// <summary>
    /// Processes entries in list order, each inside its own try. A malformed entry, a rejected name
    /// or a failed download skips only the rest of that entry, and the loop moves on to the next.
    /// </summary>
    void Initalize()
    {
        for (int i = 0; i < Targets.Length; i++)
        {
            try
            {
                print(Targets[i].Trim());

                // One[0] is the main file spec and One[1] the type tag. One[2], the secondary
                // spec, is read only by the "3d" and "image" branches.
                string[] One = Targets[i].Trim().Split(new string[] { "{,,,}" }, System.StringSplitOptions.None);
                // In this dash-separated spec, field 0 is the file name and field 3 the expected
                // size in bytes; fields 1 and 2 are not read here. Example: "m.bundle-x-y-5120"
                // names m.bundle with a listed size of 5120 bytes.
                string[] url_bundle = One[0].Trim().Split(new string[] { "-" }, System.StringSplitOptions.None);
                // Throws for a name that resolves outside APP_Path. The per-entry catch then skips
                // the entry before any download starts.
                CheckFileName(url_bundle[0].Trim());

                // Each of the four handled types treats the main file the same way: download it if
                // absent, otherwise compare lengths and replace it only on a mismatch. Any other
                // tag causes no download.
                if (One[1] == "3d")
                {
                    if (!System.IO.File.Exists(APP_Path + "/" + url_bundle[0].Trim()))
                    {
                        WebClient client2 = new WebClient();
                        client2.DownloadFile(new System.Uri(BundlePath + url_bundle[0].Trim()), APP_Path + "/" + url_bundle[0].Trim());


                        while (client2.IsBusy)
                        {
                            //DO nothing
                        }
                        client2.Dispose();
                    }
                    else
                    {
                        byte[] Data = System.IO.File.ReadAllBytes(APP_Path + "/" + url_bundle[0].Trim());
                        // Example: a 5000-byte local copy listed as 5120 is deleted and fetched
                        // again, while an equal length leaves the copy untouched. A non-numeric
                        // size field makes int.Parse throw, which skips the rest of this entry.
                        if (Data.Length != int.Parse(url_bundle[3])) //at that case we have to re download the file
                        {
                            System.IO.File.Delete(APP_Path + "/" + url_bundle[0].Trim());

                        WebClient client2 = new WebClient();
                        client2.DownloadFile(new System.Uri(BundlePath + url_bundle[0].Trim()), APP_Path + "/" + url_bundle[0].Trim());


                        while (client2.IsBusy)
                        {
                            //DO nothing
                        }
                        client2.Dispose();
                        }
                    }

                    //Files 
                    string[] url_sub = One[2].Trim().Split(new string[] { "-" }, System.StringSplitOptions.None);
                    // The ".jpg" text is removed only from the local name; the download URL keeps
                    // it. So "t.jpg" is fetched from BundlePath + "t.jpg" but saved as APP_Path/t.
                    CheckFileName(url_sub[0].Trim().Replace(".jpg", string.Empty));


                    if (!System.IO.File.Exists(APP_Path + "/" + url_sub[0].Trim().Replace(".jpg", string.Empty)))
                    {
                        WebClient client3 = new WebClient();
                        client3.DownloadFile(new System.Uri(BundlePath + url_sub[0].Trim()),
                            APP_Path + "/" + url_sub[0].Trim().Replace(".jpg", string.Empty));


                        while (client3.IsBusy)
                        {
                            //DO nothing
                        }
                        client3.Dispose();
                    }
                    else
                    {
                        byte[] Data = System.IO.File.ReadAllBytes(APP_Path + "/" + url_sub[0].Trim().Replace(".jpg", string.Empty));
                        // The size here comes from field 1, not from field 3 as it does for main
                        // files.
                        if (Data.Length != int.Parse(url_sub[1])) //at that case we have to re download the file
                        {
                            System.IO.File.Delete(APP_Path + "/" + url_sub[0].Trim().Replace(".jpg", string.Empty));

                        WebClient client3 = new WebClient();
                        client3.DownloadFile(new System.Uri(BundlePath + url_sub[0].Trim()),
                            APP_Path + "/" + url_sub[0].Trim().Replace(".jpg", string.Empty));


                        while (client3.IsBusy)
                        {
                            //DO nothing
                        }
                        client3.Dispose();
                        }
                    }
                }
                else if (One[1] == "image")
                {
                    if (!System.IO.File.Exists(APP_Path + "/" + url_bundle[0].Trim()))
                    {
                        WebClient client2 = new WebClient();
                        client2.DownloadFile(new System.Uri(BundlePath + url_bundle[0].Trim()), APP_Path + "/" + url_bundle[0].Trim());


                        while (client2.IsBusy)
                        {
                            //DO nothing
                        }
                        client2.Dispose();
                    }
                    else
                    {
                        byte[] Data = System.IO.File.ReadAllBytes(APP_Path + "/" + url_bundle[0].Trim());
                        if (Data.Length != int.Parse(url_bundle[3])) //at that case we have to re download the file
                        {
                            System.IO.File.Delete(APP_Path + "/" + url_bundle[0].Trim());

                        WebClient client2 = new WebClient();
                        client2.DownloadFile(new System.Uri(BundlePath + url_bundle[0].Trim()), APP_Path + "/" + url_bundle[0].Trim());


                        while (client2.IsBusy)
                        {
                            //DO nothing
                        }
                        client2.Dispose();
                        }
                    }
                    // For "image" the secondary file keeps its listed name locally, and its size
                    // is read from field 3, the same field as the main file.
                    string[] url_sub = One[2].Trim().Split(new string[] { "-" }, System.StringSplitOptions.None);
                    CheckFileName(url_sub[0].Trim());
                    if (!System.IO.File.Exists(APP_Path + "/" + url_sub[0].Trim()))
                    {
                        WebClient client2 = new WebClient();
                        client2.DownloadFile(new System.Uri(BundlePath + url_sub[0].Trim()),
                            APP_Path + "/" + url_sub[0].Trim());

                        while (client2.IsBusy)
                        {
                            //DO nothing
                        }
                        client2.Dispose();
                    }
                    else
                    {
                        byte[] Data = System.IO.File.ReadAllBytes(APP_Path + "/" + url_sub[0].Trim());
                        if (Data.Length != int.Parse(url_sub[3])) //at that case we have to re download the file
                        {
                            System.IO.File.Delete(APP_Path + "/" + url_sub[0].Trim());
                            WebClient client2 = new WebClient();
                            client2.DownloadFile(new System.Uri(BundlePath + url_sub[0].Trim()),
                                APP_Path + "/" + url_sub[0].Trim());

                            while (client2.IsBusy)
                            {
                                //DO nothing
                            }
                            client2.Dispose();
                        }
                    }
                }
                else if (One[1] == "video")
                {
                    // Video entries sync only the main file; One[2] is not read for them.
                    if (!System.IO.File.Exists(APP_Path + "/" + url_bundle[0].Trim()))
                    {
                        //At that point we have to download the file from website
                        WebClient client2 = new WebClient();
                        client2.DownloadFile(new System.Uri(BundlePath + url_bundle[0].Trim()), APP_Path + "/" + url_bundle[0].Trim());


                        while (client2.IsBusy)
                        {
                            //DO nothing
                        }
                        client2.Dispose();
                    }
                    else
                    {
                        byte[] Data = System.IO.File.ReadAllBytes(APP_Path + "/" + url_bundle[0].Trim());
                        if (Data.Length != int.Parse(url_bundle[3])) //at that case we have to re download the file
                        {
                            System.IO.File.Delete(APP_Path + "/" + url_bundle[0].Trim());

                            //At that point we have to download the file from website
                            WebClient client2 = new WebClient();
                            client2.DownloadFile(new System.Uri(BundlePath + url_bundle[0].Trim()), APP_Path + "/" + url_bundle[0].Trim());


                            while (client2.IsBusy)
                            {
                                //DO nothing
                            }
                            client2.Dispose();
                        }

                    }
                }
                else if (One[1] == "360")
                {
                    //Bundle 
                    if (!System.IO.File.Exists(APP_Path + "/" + url_bundle[0].Trim()))
                    {
                        // 360 entries likewise sync only the main file.
                        WebClient client2 = new WebClient();
                        client2.DownloadFile(new System.Uri(BundlePath + url_bundle[0].Trim()), APP_Path + "/" + url_bundle[0].Trim());


                        while (client2.IsBusy)
                        {
                            //DO nothing
                        }
                        client2.Dispose();
                    }
                    else
                    {
                        byte[] Data = System.IO.File.ReadAllBytes(APP_Path + "/" + url_bundle[0].Trim());
                        if (Data.Length != int.Parse(url_bundle[3])) //at that case we have to re download the file
                        {
                            System.IO.File.Delete(APP_Path + "/" + url_bundle[0].Trim());

                            //At that point we have to download the file from website
                            WebClient client2 = new WebClient();
                            client2.DownloadFile(new System.Uri(BundlePath + url_bundle[0].Trim()), APP_Path + "/" + url_bundle[0].Trim());


                            while (client2.IsBusy)
                            {
                                //DO nothing
                            }
                            client2.Dispose();
                        }

                    }
                }
            }
            catch { }
        }

        // Reached even when entries failed, because every failure inside the loop is caught there,
        // so the UI still advances.
        GotoNextPage = true;

    }

    /// <summary>
    /// Resolves the name against APP_Path and throws IOException unless the result lies under that
    /// folder, comparing ordinally so case counts. The root gets a trailing separator first, so
    /// "/data2/x" does not pass as a prefix match for "/data". Example: APP_Path "/data" with name
    /// "../etc/a" resolves to "/etc/a" and is rejected.
    /// </summary>
    private void CheckFileName(string name)
    {
        string root = System.IO.Path.GetFullPath(APP_Path);
        if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            root += System.IO.Path.DirectorySeparatorChar;
        string full = System.IO.Path.GetFullPath(APP_Path + "/" + name);
        if (!full.StartsWith(root, System.StringComparison.Ordinal))
            throw new System.IO.IOException("Invalid file name: " + name);
    }

    /// <summary>
    /// Polls the flag every frame on the main thread, where transforms may be moved and scenes
    /// loaded. Without a saved language, This_Page swaps with Page2. With one, This_Page swaps with
    /// Page4 and build index 2 starts loading asynchronously.
    /// </summary>
    private void Update()
    {
        if (GotoNextPage.Equals(true) && !System.IO.File.Exists(Application.persistentDataPath + "/LanguageSetting.txt"))
        {
            // Cleared before the swap, so the swap runs once per raise rather than every frame.
            GotoNextPage = false;
            Vector3 T_P = This_Page.transform.localPosition;
            This_Page.transform.localPosition = Page2.transform.localPosition;
            Page2.transform.localPosition = T_P;
        }
        else if (GotoNextPage.Equals(true) && System.IO.File.Exists(Application.persistentDataPath + "/LanguageSetting.txt"))
        {
            if (GotoNextPage)
            {
                GotoNextPage = false;
                Vector3 T_P = This_Page.transform.localPosition;
                This_Page.transform.localPosition = Page4.transform.localPosition;
                Page4.transform.localPosition = T_P;
                SceneManager.LoadSceneAsync(2);
            }
        }



    }
    /// <summary>
    /// UI callback taking a short code. "eng", "kur" and "tur" set the text with line spacing 1.
    /// "per" and "ara" pass the text through ArabicFixer.Fix and use spacing -1. An unknown code
    /// leaves the text unchanged but is still saved and still advances the pages.
    /// </summary>
    public void SelectLanguage(string Lang)
    {
        switch (Lang)
        {
            case "eng":
                Begining_Of.text = @"english
The Blinks app gives you the ability to present your products or services to different audiences with the help of one of the most up-to-date methods in the world (Augmented Reality Technology).
Blinks aims to create a new bridge between consumers and business owners.
This app processes targets using mobile camera and delivers custom content to viewer.
";
                Begining_Of.lineSpacing = 1;
                break;
            case "per":
                Begining_Of.text = ArabicSupport.ArabicFixer.Fix(@"اپلیکیشن Blinks به کمک یکی ازجدیدترین متدهای روز دنیا (فناوری واقعیت افزوده) به شما این قابلیت را می دهد تا محصولات یا خدمات خود را در بخش های مختلف به مخاطبین خود نمایش دهید.
Blinks قصددارد پل ارتباطی نوینی بین مصرف کنندگان وصاحبین مشاغل باشد.
این اپلیکیشن با استفاده از دوربین موبایل الگوها را پردازش کرده و محتوی دلخواه را به بیننده ارائه میکند.
", true, true);
                Begining_Of.lineSpacing = -1;
                break;
            case "kur":
                Begining_Of.text = @"Serlêdana Blinks bi alîkariya yek ji awayên herî nûjen ên li cîhanê (Teknolojiya rastîner a Pêşkeftî), ji we re dibe ku hûn hilber û karûbarên xwe pêşkêşî guhdarên cihêreng bikin.
Blinks armanc dike ku bibe pirek nû di navbera xerîdar û xwedan karsaziyê de.
Vê sepanê bi karanîna kamera mobîl armanc dike û naveroka xwerû ji bo temaşevanan radest dike.
";
                Begining_Of.lineSpacing = 1;
                break;
            case "tur":
                Begining_Of.text = @"Blinks uygulaması, dünyadaki en güncel yöntemlerden birinin (Artırılmış Gerçeklik Teknolojisi) yardımıyla, ürünlerinizi veya hizmetlerinizi farklı izleyicilere sunma imkanı sunar.
Blinks, tüketiciler ve işletme sahipleri arasında yeni bir köprü oluşturmayı amaçlamaktadır.
Bu uygulama mobil kamerayı kullanarak hedefleri işler ve izleyiciye özel içerik sunar.
";
                Begining_Of.lineSpacing = 1;
                break;
            case "ara":
                Begining_Of.text = ArabicSupport.ArabicFixer.Fix(@"يمنحك تطبيق Blinks القدرة على تقديم منتجاتك أو خدماتك إلى جماهير مختلفة بمساعدة واحدة من أحدث الطرق في العالم (تقنية الواقع المعزز).
تهدف Blinks إلى إنشاء جسر جديد بين المستهلكين وأصحاب الأعمال.
يعالج هذا التطبيق الأهداف باستخدام الكاميرا المحمولة ويقدم محتوى مخصصًا للمشاهد.
", true, true);
                Begining_Of.lineSpacing = -1;
                break;
            default:
                break;
        }

        // Once this file exists, every later raise of GotoNextPage, including the one on a later
        // launch, takes Update's second branch and loads the next scene.
        System.IO.File.WriteAllText(Application.persistentDataPath + "/LanguageSetting.txt", Lang);
        // Page3 moves into Page2's position and Page2 into Page3's.
        Vector3 T_P = Page2.transform.localPosition;
        Page2.transform.localPosition = Page3.transform.localPosition;
        Page3.transform.localPosition = T_P;


    }

    /// <summary>
    /// Swaps Page4 with Page3 and raises the flag. When the language file exists, as it does after
    /// SelectLanguage, the next Update swaps This_Page with Page4 and loads scene 2.
    /// </summary>
    public void StartBlinks()
    {
        Vector3 T_P = Page4.transform.localPosition;
        Page4.transform.localPosition = Page3.transform.localPosition;
        Page3.transform.localPosition = T_P;
        GotoNextPage = true;
    }
}
