// The host's part: the scenes' objects, built in code as the editor's scene files would hold them,
// with every script wired as in those files. Names are fixed, so that commands can address them.
using EasyAR;
using Sample;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Scenes
{
    /// <summary>
    /// Index 0, the loading scene, is the one Main loads first.
    /// </summary>
    public static void Register()
    {
        Runtime.RegisterScene(0, "Loading", Loading);
        Runtime.RegisterScene(1, "_360", Viewer360);
        Runtime.RegisterScene(2, "AR", AR);
    }

    /// <summary>
    /// Read at each use, so the address from CONTENT_SERVER or the default is taken when a scene is
    /// built; the content server in this document answers /files/PATH from its files folder.
    /// </summary>
    static string BundlePath { get { return ServerSetting.Address + "/files/"; } }

    /// <summary>
    /// The constructor makes the object a root; SetParent then moves it under parent, or keeps it a
    /// root when parent is null, and only after that is its active flag set.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Pages sit 1080 units apart on x: place 3 gives x = 3240.
    /// </summary>
    static Transform Page(string name, int place)
    {
        Transform page = Make(name).transform;
        page.localPosition = new Vector3(1080 * place, 0, 0);
        return page;
    }

    static void Loading()
    {
        Loading_Dependencies loader = Add<Loading_Dependencies>("Loader");
        loader.BundlePath = BundlePath;
        loader.This_Page = Page("LoadingPage", 0);
        loader.Page2 = Page("LanguagePage", 1);
        loader.Page3 = Page("IntroPage", 2);
        loader.Page4 = Page("StartPage", 3);
        loader.Begining_Of = Add<Text>("IntroText", loader.Page3);
        clicked logo = Add<clicked>("Logo");
        logo.AN = logo.gameObject.AddComponent<Animator>();
    }

    static void AR()
    {
        EasyARBehaviour easyAR = Add<EasyARBehaviour>("EasyAR");
        easyAR.Key = "";
        Make("ARCamera", easyAR.transform).AddComponent<Camera>().gameObject.AddComponent<ARCameraBehaviour>();
        Add<ImageTrackerBehaviour>("ImageTracker", easyAR.transform);

        Menu_Manager menu = Add<Menu_Manager>("Menu");
        menu.AN = menu.gameObject.AddComponent<Animator>();
        menu.P360 = Add<Parameters360>("P360");
        // The holder of the media buttons is inactive, so they stay hidden and out of
        // GameObject.Find; the buttons themselves are active, so a copy placed under an active
        // parent is active.
        Transform prefabs = Make("MediaButtons", null, false).transform;
        // Order matters: index 7 must be the video gallery button, as the line after the array
        // reads it; View3dButton carries no script.
        menu.MediaButton = new[]
        {
            Add<OpenCall>("CallButton", prefabs).gameObject, Add<OpenLocation>("LocationButton", prefabs).gameObject,
            Add<OpenInstagram>("InstagramButton", prefabs).gameObject, Add<OpenWebsite>("WebsiteButton", prefabs).gameObject,
            Add<OpenTelegram>("TelegramButton", prefabs).gameObject, Add<OpenGallery>("GalleryButton", prefabs).gameObject,
            Add<OpenFaceBook>("FacebookButton", prefabs).gameObject, Add<OpenVideoGallery>("VideoGalleryButton", prefabs).gameObject,
            Add<OpenLinkedin>("LinkedinButton", prefabs).gameObject, Add<Open360Image>("Image360Button", prefabs).gameObject,
            Make("View3dButton", prefabs)
        };
        menu.MediaButton[7].GetComponent<OpenVideoGallery>().RenderTemp = new RenderTexture(512, 512, 0);
        // Fields _1 to _11 are set by reflection, each to an inactive child of the menu; a missing
        // field makes GetField return null and the build throw.
        for (int i = 1; i <= 11; i++)
            typeof(Menu_Manager).GetField("_" + i).SetValue(menu, Make("_" + i, menu.transform, false));
        // Named so that the show command can print which sprite the menu button holds; it starts
        // with Positive.
        menu.Positive = new Sprite { name = "Positive" };
        menu.Negative = new Sprite { name = "Negative" };
        menu.Menu_Button = Add<Image>("MenuButton", menu.transform).gameObject;
        menu.Menu_Button.GetComponent<Image>().sprite = menu.Positive;

        PathChanger content = Add<PathChanger>("Content");
        content.BundlePath = BundlePath;
        content.SearchTXT = Add<Text>("SearchText");
        content.SearchTXT2 = Add<Text>("SearchText2");
        // All four targets report to the same menu.
        content.GO_3d = Target("Target3d", menu);
        content.GO_image = Target("TargetImage", menu);
        content.GO_video = Target("TargetVideo", menu);
        // Finds the Cube child that Target made.
        content.GO_video.transform.Find("Cube").gameObject.AddComponent<VideoPlayer>();
        content.GO_360Image = Target("Target360", menu);

        Transform gallery = Make("ImageGalery").transform;
        // Both galleries are placed 2000 units up.
        gallery.localPosition = new Vector3(0, 2000, 0);
        Make("GalleryContent", gallery);
        // loadIMG draws into the RawImage on its own object.
        loadIMG image = Add<loadIMG>("TempImage", gallery);
        image.gameObject.AddComponent<AspectRatioFitter>();
        image.gameObject.AddComponent<RawImage>();

        Transform videos = Make("VideoGalery").transform;
        videos.localPosition = new Vector3(0, 2000, 0);
        videos.gameObject.AddComponent<ClearVideoContent>().Content = Make("GalleryContentVideo", videos);
        // TempVideo, then Video, then VideoPlayer is the path FastDownloader walks with Find to
        // set the player's url.
        Transform video = Add<RawImage>("Video", Add<FastDownloader>("TempVideo", videos).transform).transform;
        Add<VideoPlayer>("VideoPlayer", video);

        SettingToggle setting = Add<SettingToggle>("Setting");
        setting.AN = setting.gameObject.AddComponent<Animator>();
        Show_Login login = Add<Show_Login>("Login");
        // The login fields and button start inactive.
        login.User = Make("User", login.transform, false);
        login.Pass = Make("Pass", login.transform, false);
        login.BTN = Make("LoginButton", login.transform, false);
        Add<exitButton>("Exit");

        ModifyObject modify = Add<ModifyObject>("Modify");
        modify.GO = Make("Model");
        modify.SC = Add<Button>("ScaleButton", modify.transform);
        modify.POS = Add<Button>("PositionButton", modify.transform);
        modify.ROT = Add<Button>("RotationButton", modify.transform);
        // The eight move buttons are set by reflection from their names, each a child of Modify.
        foreach (string name in new[] { "Bigger", "Smaller", "Up", "Down", "Left", "Right", "Forward", "Backward" })
            typeof(ModifyObject).GetField(name).SetValue(modify, Make(name, modify.transform));
        Add<Save_Edit>("Save");
    }

    /// <summary>
    /// Each target gets the menu and a Cube child with a MeshRenderer.
    /// </summary>
    static GameObject Target(string name, Menu_Manager menu)
    {
        SampleImageTargetBehaviour target = Add<SampleImageTargetBehaviour>(name);
        target.Menu = menu;
        Add<MeshRenderer>("Cube", target.transform);
        return target.gameObject;
    }

    static void Viewer360()
    {
        // The sphere's material is what Load360Image later gives the downloaded image to.
        Add<Load360Image>("Sphere").gameObject.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Unlit/Texture"));
    }
}
