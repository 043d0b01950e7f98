/*
 * One public method that quits the running application.
 */
using UnityEngine;

public class exitButton : MonoBehaviour
{
    public void EXIT()
    {
        Application.Quit();
    }
}
