/*
 * Holds a 360 image path on an object that is kept across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Parameters360 : MonoBehaviour
{
    public string _360ImagePath;
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
