using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using EasyAR;
using Sample;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the player's scenes against the content server stand-in on a free loopback port,
// serving this test's own data, with persistentDataPath in a temporary folder.
public class AppTests : IDisposable
{
    readonly string root = Directory.CreateTempSubdirectory("ar-app-test").FullName;
    readonly string data;
    readonly HttpListener server;
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    public AppTests()
    {
        Write("files/t3d.jpg", "3d-target");
        Write("files/model.jpg", "bundle");
        Write("files/timg.jpg", "image-target");
        Write("files/pic.jpg", "picture");
        Write("files/tvid.jpg", "video-target");
        Write("files/p360.jpg", "panorama");
        Write("files/evil.jpg", "evil");
        Write("files/IMG7/a.jpg", "a");
        Write("files/IMG7/b.jpg", "b");
        Write("files/VID7/v.mp4", "video");
        Write("files/VID7/w.mp4", "other");
        Write("img/7.txt", "a.jpg-2-1{;;;}b.jpg-1-2{;;;}");
        Write("vid/7.txt", "v.mp4-x-5{;;;}sub/x.mp4-x-5{;;;}w.mp4-x-5");
        Write("alldata.txt", "../files/evil.jpg-1-1-4{,,,}360{;;;}"
            + "t3d.jpg-1-1-9{,,,}3d{,,,}model.jpg-6{,,,}Chair;,;1,2.5,3;,;5,10,20;,;0,90,0{,,,}"
            + "0912;,;35.7,51.4;,;insta;,;site;,;tg;,;IMG7;,;fb;,;VID7;,;li;,;p360.jpg;,;1{;;;}"
            + "timg.jpg-1-1-12{,,,}image{,,,}pic.jpg-1-1-7{,,,}0{,,,}0;,;0;,;0;,;shop;,;0;,;0;,;0;,;0;,;0;,;0;,;0{;;;}"
            + "tvid.jpg-1-1-12{,,,}video{,,,}clip.mp4{,,,}0{,,,}0;,;0;,;0;,;0;,;tg;,;0;,;0;,;0;,;0;,;0;,;0{;;;}"
            + "p360.jpg-1-1-8{,,,}360{;;;}");
        data = Directory.CreateDirectory(Path.Combine(root, "data")).FullName;
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = ContentServer.Start(Path.Combine(root, "content"), port);
        ServerSetting.Address = "http://127.0.0.1:" + port;
        Application.persistentDataPath = data;
        Runtime.Reset();
        Scenes.Register();
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        server.Stop();
        try { Directory.Delete(root, true); } catch (IOException) { }
    }

    void Write(string path, string text)
    {
        string full = Path.Combine(root, "content", path);
        Directory.CreateDirectory(Path.GetDirectoryName(full));
        File.WriteAllText(full, text);
    }

    static void Until(Func<bool> done)
    {
        for (int i = 0; i < 500; i++)
        {
            Runtime.RunFrame();
            if (done()) return;
            Thread.Sleep(10);
        }
        Assert.Fail("the frames ran out");
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Runtime.RunFrame();
    }

    static GameObject Find(string name) { return GameObject.Find(name); }

    static void Tap(string command) { Program.Execute(command); }

    static Vector3 Position(string name) { return Find(name).transform.localPosition; }

    string Saved(string path) { return File.ReadAllText(Path.Combine(data, path)); }

    void StartAR(string target)
    {
        File.WriteAllText(Path.Combine(data, "LanguageSetting.txt"), "eng");
        SceneManager.LoadScene(0);
        Until(() => Find("Content") != null);
        Tap(target + "(Clone) found");
        Tap("Menu POS_NEG_Toggle");
    }

    [Fact]
    public void Loading_downloads_the_list_refuses_names_outside_and_asks_for_the_language()
    {
        File.WriteAllText(Path.Combine(data, "t3d.jpg"), "stale");
        Directory.CreateDirectory(Path.Combine(root, "files"));
        SceneManager.LoadScene(0);
        Until(() => Position("LanguagePage").x == 0);
        Assert.Equal("3d-target", Saved("t3d.jpg"));
        Assert.Equal("bundle", Saved("model"));
        Assert.Equal("picture", Saved("pic.jpg"));
        Assert.Equal("panorama", Saved("p360.jpg"));
        Assert.False(File.Exists(Path.Combine(root, "files", "evil.jpg")));
        Assert.Equal(1080, Position("LoadingPage").x);
    }

    [Fact]
    public void Loading_with_a_saved_language_goes_on_to_the_AR_scene()
    {
        File.WriteAllText(Path.Combine(data, "LanguageSetting.txt"), "tur");
        SceneManager.LoadScene(0);
        Until(() => Find("Content") != null);
        Assert.Equal("Kamerayı desende tut", Find("SearchText").GetComponent<Text>().text);
    }

    [Fact]
    public void Language_choice_sets_the_intro_text_saves_it_and_starts_the_AR_scene()
    {
        SceneManager.LoadScene(0);
        Until(() => Position("LanguagePage").x == 0);
        Tap("Loader SelectLanguage eng");
        Text intro = Find("IntroText").GetComponent<Text>();
        Assert.StartsWith("english\nThe ", intro.text);
        Assert.Equal(0, Position("IntroPage").x);
        Tap("Loader SelectLanguage per");
        string[] lines = intro.text.Split('\n');
        Assert.Contains("\uFEFB", lines[0]);
        Assert.Matches(" [A-Z][a-z]+ ", lines[0]);
        Assert.EndsWith("\uFB58\uFE8D", lines[0]);
        Assert.Equal("per", Saved("LanguageSetting.txt"));
        Tap("Loader StartBlinks");
        Until(() => Find("Content") != null);
    }

    [Fact]
    public void AR_scene_places_each_target_with_its_content_and_media()
    {
        File.WriteAllText(Path.Combine(data, "LanguageSetting.txt"), "eng");
        CultureInfo.CurrentCulture = new CultureInfo("tr-TR");
        SceneManager.LoadScene(2);
        Frames(2);
        Assert.Equal("Keep the camera on the pattern", Find("SearchText2").GetComponent<Text>().text);
        Transform model = Find("t3d.jpg(Clone)").transform.Find("Chair(Clone)");
        Assert.Equal("(1.0, 2.5, 3.0)", model.localPosition.ToString());
        Assert.Equal("(0.0, 90.0, 0.0)", model.localEulerAngles.ToString());
        Assert.Equal("(0.5, 1.0, 2.0)", model.localScale.ToString());
        Texture2D picture = (Texture2D)Find("timg.jpg(Clone)").transform.Find("Cube").GetComponent<Renderer>().material.mainTexture;
        Assert.Equal("picture", System.Text.Encoding.UTF8.GetString(picture.GetRawTextureData()));
        Assert.Equal(ServerSetting.Address + "/files/clip.mp4", Find("tvid.jpg(Clone)").transform.Find("Cube").GetComponent<VideoPlayer>().url);
        Assert.Equal("0912", Find("t3d.jpg(Clone)").GetComponent<SampleImageTargetBehaviour>()._MediaName[0]);
        SampleImageTargetBehaviour image = Find("timg.jpg(Clone)").GetComponent<SampleImageTargetBehaviour>();
        Assert.Equal(new[] { false, false, false, true, false, false, false, false, false, false, false }, image._Bool);
        Assert.Equal(string.Empty, image._MediaName[0]);
        Assert.Null(Find("Target3d"));
        Assert.Null(Find("Target360"));
    }

    [Fact]
    public void Menu_with_fewer_than_eleven_media_opens_and_shuts_again_and_again()
    {
        StartAR("timg.jpg");
        for (int round = 0; round < 2; round++)
        {
            Assert.Equal("WebsiteButton(Clone)", Find("_1").transform.GetChild(0).name);
            Assert.Null(Find("_2"));
            Assert.Equal("Negative", Find("MenuButton").GetComponent<Image>().sprite.name);
            Tap("Menu POS_NEG_Toggle");
            Assert.Null(Find("_1"));
            Assert.Equal("Positive", Find("MenuButton").GetComponent<Image>().sprite.name);
            Assert.Contains("CloseRightButtons", Find("Menu").GetComponent<Animator>().states.Values);
            Tap("Menu POS_NEG_Toggle");
        }
        Assert.Equal(1, Find("_1").transform.childCount);
    }

    [Fact]
    public void Link_buttons_open_their_addresses()
    {
        StartAR("t3d.jpg");
        foreach (string button in new[] { "Call", "Location", "Instagram", "Website", "Telegram", "Facebook", "Linkedin" })
            Tap(button + "Button(Clone) Open_" + button);
        string output = log.ToString();
        foreach (string url in new[] { "tel://0912", "geo:35.7,51.4?q=35.7,51.4(folan)", "https://insta", "http://site", "https://tg", "https://fb", "https://li" })
            Assert.Contains("OpenURL " + url + "\n", output);
    }

    [Fact]
    public void Image_gallery_downloads_and_shows_each_image_with_its_aspect_ratio()
    {
        StartAR("t3d.jpg");
        Tap("GalleryButton(Clone) Open_Gallery");
        Transform items = Find("GalleryContent").transform;
        Until(() => items.GetChild(1).GetComponent<RawImage>().texture != null);
        Assert.Equal(2, items.childCount);
        Assert.Equal(2, items.GetChild(0).GetComponent<AspectRatioFitter>().aspectRatio);
        Assert.Equal(0.5f, items.GetChild(1).GetComponent<AspectRatioFitter>().aspectRatio);
        Assert.Equal("b", Saved("IMG7/b.jpg"));
        Assert.Equal(new byte[] { (byte)'b' }, ((Texture2D)items.GetChild(1).GetComponent<RawImage>().texture).GetRawTextureData());
    }

    [Fact]
    public void Video_gallery_gives_each_plain_mp4_its_own_player_and_clears()
    {
        StartAR("t3d.jpg");
        Tap("VideoGalleryButton(Clone) Open_Gallery");
        Transform items = Find("GalleryContentVideo").transform;
        Assert.Equal(2, items.childCount);
        Frames(1);
        VideoPlayer first = items.GetChild(0).Find("Video").Find("VideoPlayer").GetComponent<VideoPlayer>();
        VideoPlayer second = items.GetChild(1).Find("Video").Find("VideoPlayer").GetComponent<VideoPlayer>();
        Assert.Equal(Path.Combine(data, "VID7") + "/w.mp4", second.url);
        Assert.Equal("video", Saved("VID7/v.mp4"));
        Assert.NotSame(first.targetTexture, second.targetTexture);
        Assert.Same(second.targetTexture, items.GetChild(1).Find("Video").GetComponent<RawImage>().texture);
        Tap("VideoGalery Delete_All_Component");
        Assert.Equal(0, items.childCount);
    }

    [Fact]
    public void Image_360_opens_its_scene_with_the_kept_image()
    {
        StartAR("t3d.jpg");
        Tap("Image360Button(Clone) Open_Image360");
        Until(() => Find("Sphere") != null);
        Texture2D image = (Texture2D)Find("Sphere").GetComponent<Renderer>().material.mainTexture;
        Assert.Equal("panorama", System.Text.Encoding.UTF8.GetString(image.GetRawTextureData()));
    }

    [Fact]
    public void Edit_modes_and_held_buttons_change_the_model_and_save_reloads_the_scene()
    {
        SceneManager.LoadScene(2);
        Frames(2);
        GameObject model = Find("Model");
        Tap("Modify Position_Clicked");
        Assert.Null(Find("Bigger"));
        Assert.False(Find("PositionButton").GetComponent<Button>().interactable);
        Tap("Modify Position_UP true");
        Frames(3);
        Tap("Modify Position_UP false");
        Frames(1);
        Assert.Equal("(0.0, 0.3, 0.0)", model.transform.position.ToString());
        Tap("Modify Rotation_Clicked");
        Tap("Modify Position_Left true");
        Frames(2);
        Assert.Equal("(0.0, 358.0, 0.0)", model.transform.localEulerAngles.ToString());
        Tap("Modify Position_Left false");
        Tap("Modify Scale_Clicked");
        Tap("Modify Scale_Down true");
        Frames(1);
        Assert.Equal(0.99f, model.transform.localScale.x, 3);
        Tap("Save Save");
        Frames(1);
        Assert.NotSame(model, Find("Model"));
    }

    [Fact]
    public void Settings_login_logo_and_exit_respond()
    {
        File.WriteAllText(Path.Combine(data, "LanguageSetting.txt"), "eng");
        SceneManager.LoadScene(0);
        Frames(1);
        Animator logo = Find("Logo").GetComponent<Animator>();
        Assert.Equal("stp_Together,stp_Rotate", string.Join(",", logo.states.Values));
        Tap("Logo TareApart");
        Frames(1);
        Assert.Equal("stp_TareApart", logo.states[0]);
        Until(() => Find("Content") != null);
        Tap("Setting TareApart");
        Assert.Equal("Open_Setting", Find("Setting").GetComponent<Animator>().states[0]);
        Tap("Login Toggle_Login");
        Assert.NotNull(Find("User"));
        Tap("Login Toggle_Login");
        Assert.Null(Find("Pass"));
        Tap("Exit EXIT");
        Assert.True(Runtime.QuitRequested);
    }

    [Fact]
    public void AR_engine_refuses_the_licence_key_and_the_scene_runs_on()
    {
        SceneManager.LoadScene(2);
        Frames(2);
        Assert.Contains("Error: fail to build AR", log.ToString());
        Assert.False(ARBuilder.Instance.EasyBuild());
        Assert.NotNull(Find("timg.jpg(Clone)").transform.Find("Cube").GetComponent<Renderer>().material);
    }
}
