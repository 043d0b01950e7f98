/*
 * Destroys every child of Content, from last to first, after first destroying the texture shown by
 * each child's Video RawImage.
 */
using EasyAR;
using UnityEngine;

public class ClearVideoContent : MonoBehaviour
{
    public GameObject Content;

    public void Delete_All_Component()
    {
        int k = Content.transform.childCount;
        for (int j = k - 1; j >= 0; j--)
        {
            Destroy(Content.transform.GetChild(j).Find("Video").GetComponent<UnityEngine.UI.RawImage>().texture);
            Destroy(Content.transform.GetChild(j).gameObject);
        }

    }
}
