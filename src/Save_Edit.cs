using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Save_Edit : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Save()
    {
        // Loads by build index 2, so reordering the scenes in the build settings changes the
        // target.
        SceneManager.LoadScene(2);
    }
}
