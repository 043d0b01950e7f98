// The host's start: sets persistentDataPath, registers the scenes, loads scene 0 and runs about 50
// frames a second until Application.Quit() or the end of standard input. Each typed line stands
// for a tap: OBJECT METHOD [ARG], TARGET found|lost (the camera), or show.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using EasyAR;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Program
{
    public static void Main(string[] args)
    {
        // The first argument, when given, names the data folder; otherwise it is "persistent"
        // beside the program. The path is made absolute before the folder is created.
        Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "persistent"));
        Directory.CreateDirectory(Application.persistentDataPath);
        Scenes.Register();
        SceneManager.LoadScene(0);
        ConcurrentQueue<string> commands = new ConcurrentQueue<string>();
        bool inputEnded = false;
        // Console input is read on its own thread so that frames keep running while no line is
        // typed; as a background thread it does not keep the process alive once the loop ends.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Enqueue(line);
            inputEnded = true;
        }) { IsBackground = true }.Start();
        // The loop stops on Application.Quit(), or once input has ended and every queued line has
        // run, so piped commands are all executed.
        while (!Runtime.QuitRequested && !(inputEnded && commands.IsEmpty))
        {
            // At most one command runs per frame, so each command's effects get a frame before the
            // next: three piped lines take at least three frames, about 60 ms.
            if (commands.TryDequeue(out string command)) Execute(command);
            Runtime.RunFrame();
            Thread.Sleep(20);
        }
    }

    public static void Execute(string line)
    {
        // At most three words are split off and the third keeps its inner spaces, so "Menu Open a
        // b" gives "Menu", "Open", "a b".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 1 && words[0] == "show")
        {
            foreach (GameObject root in Runtime.Roots) Show(root, "");
            return;
        }
        if (words.Length < 2)
        {
            if (words.Length > 0) Console.WriteLine("commands: OBJECT METHOD [ARG] | TARGET found | TARGET lost | show");
            return;
        }
        GameObject go = GameObject.Find(words[0]);
        // found and lost act only on objects that carry an image target; on any other object they
        // are sent as method names.
        ImageTargetBaseBehaviour target = go?.GetComponent<ImageTargetBaseBehaviour>();
        // A third word "true" or "false" is passed as a bool, any other as a string, and no third
        // word as null.
        if (go == null)
            Console.WriteLine("no active object " + words[0]);
        else if (target != null && words[1] == "found")
            target.Found();
        else if (target != null && words[1] == "lost")
            target.Lost();
        else
            go.SendMessage(words[1], words.Length < 3 ? null : words[2] == "true" ? true : words[2] == "false" ? false : (object)words[2]);
    }

    static void Show(GameObject go, string indent)
    {
        // An inactive object hides its whole subtree.
        if (!go.activeInHierarchy) return;
        string line = indent + go.name + " " + go.transform.position;
        // Rotation and scale are printed only when they differ from the defaults, compared by
        // their formatted text.
        if (go.transform.localEulerAngles.ToString() != "(0.0, 0.0, 0.0)") line += " rotation " + go.transform.localEulerAngles;
        if (go.transform.localScale.ToString() != "(1.0, 1.0, 1.0)") line += " scale " + go.transform.localScale;
        foreach (Component c in go.components)
        {
            if (c is Text text) line += " text \"" + text.text.Replace("\n", " / ") + "\"";
            if (c is Image image) line += " sprite " + image.sprite?.name;
            if (c is RawImage raw) line += " texture " + Describe(raw.texture);
            if (c is Renderer renderer && renderer.material != null) line += " material texture " + Describe(renderer.material.mainTexture);
            if (c is VideoPlayer player) line += " video " + player.url + " into " + Describe(player.targetTexture);
            if (c is AspectRatioFitter fitter) line += " aspect " + fitter.aspectRatio.ToString("0.###");
            if (c is Button button && !button.interactable) line += " (not interactable)";
            if (c is Animator animator) line += " animator " + string.Join(",", animator.states.Values);
        }
        Console.WriteLine(line);
        foreach (Transform child in go.transform.children.ToArray()) Show(child.gameObject, indent + "  ");
    }

    static string Describe(Texture texture)
    {
        if (texture == null) return "none";
        // Type name and instance id let the same texture be recognised across lines; a Texture2D
        // also gets its raw data size.
        string kind = texture.GetType().Name + "#" + texture.GetInstanceID();
        return texture is Texture2D image ? kind + " (" + image.GetRawTextureData().Length + " bytes)" : kind;
    }
}
