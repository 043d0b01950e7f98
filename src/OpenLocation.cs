/*
 * Opens a geo: URI at Lat,Long, repeating the point as the query with a fixed label; any exception
 * is ignored.
 */
using UnityEngine;

public class OpenLocation : MonoBehaviour
{


    public void Open_Location()
    {
        try
        {
            Application.OpenURL("geo:" + this.Lat + "," + this.Long + "?q=" + this.Lat + "," + this.Long + "(folan)");
        }
        catch
        {
        }
    }

    public string Lat;

    public string Long;
}
