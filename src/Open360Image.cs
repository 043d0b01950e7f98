/*
 * Button handler that replaces the current scene with "_360"; URL is not read.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Open360Image : MonoBehaviour {
    public string URL;
    public void Open_Image360()
    {
        SceneManager.LoadScene("_360", LoadSceneMode.Single);
    }
}
