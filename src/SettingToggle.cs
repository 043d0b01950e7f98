/*
 * Toggles a settings panel: each call plays the open or close animation chosen by IS_Open, then
 * flips the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingToggle : MonoBehaviour
{
    public bool IS_Open = false;
    public Animator AN;

    public void TareApart()
    {
        if (IS_Open == false)
        {
            AN.Play("Open_Setting");
            IS_Open = true;
        }
        else
        {
            AN.Play("Close_Setting");
            IS_Open = false;
        }
    }
}
