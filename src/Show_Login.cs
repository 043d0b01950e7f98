/*
 * Shows or hides the user field, the password field and the button together. If BTN is active in
 * the hierarchy, all three are hidden; otherwise all three are shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Show_Login : MonoBehaviour
{
    public GameObject User;
    public GameObject Pass;
    public GameObject BTN;
    public void Toggle_Login()
    {
        if(BTN.activeInHierarchy==true)
        {
            User.gameObject.SetActive(false);
            Pass.gameObject.SetActive(false);
            BTN.gameObject.SetActive(false);
        }
        else
        {
            User.gameObject.SetActive(true);
            Pass.gameObject.SetActive(true);
            BTN.gameObject.SetActive(true);
        }
    }
}
