/*
 * Fills a video gallery panel: Open_Gallery finds the panel, the content holder and the template
 * by scene name, clears the old entries, fetches a list from the server, and clones the template
 * for each .mp4 name it finds.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
public class OpenVideoGallery : MonoBehaviour
{
	public string URL;
	public GameObject GO;
	public GameObject Content;
	public GameObject Perfab;
	public RenderTexture RenderTemp;
	public void Open_Gallery()
	{
		GO = GameObject.Find("VideoGalery");

		Content = GameObject.Find("GalleryContentVideo");

		Perfab = GameObject.Find("TempVideo");

		GO.transform.localPosition = new Vector3(0, 0, 0);

		Delete_All_Component();
		// The query drops every "VID" from URL, so "VID42" sends vid=42, while the file paths
		// below use URL unchanged.
		String AssetDownloadURL = ServerSetting.Address + "/alldata.aspx?vid=" + URL.Replace("VID", string.Empty).Trim();
		WWW www = new WWW(AssetDownloadURL);
		www.threadPriority = ThreadPriority.High;
		while (!www.isDone)
		{
		}
		// Records are split on "{;;;}" and fields on "-": field 0 is the file name and field 2 the
		// size, so "a.mp4-x-3.5" gives a size of 3.5.
		String[] Values = www.text.Split(new[] { "{;;;}" }, StringSplitOptions.None);
		for (var i = 0; i < Values.Length; i++)
		{
			String[] Inner = Values[i].Split(new[] { "-" }, StringSplitOptions.None);
			{
				if (Inner[0].Trim().ToUpper().Contains(".MP4") && IsPlainFileName(Inner[0].Trim()))
				{
					GameObject VID = Instantiate(Perfab.gameObject);
					VID.transform.SetParent(Content.transform, false);

					// Each entry gets its own copy of the texture, which Delete_All_Component
					// destroys along with the entry.
					RenderTexture PLAYER_TEMP = new RenderTexture(RenderTemp);

					VID.transform.position = new Vector3(VID.transform.position.x, VID.transform.position.y, 0);
					VID.transform.GetComponent<FastDownloader>().downloadUrl = ServerSetting.Address + "/files/" + URL + "/";
					VID.transform.GetComponent<FastDownloader>().newFileName = Inner[0].Trim();
					VID.transform.GetComponent<FastDownloader>().Video_SubFolder = URL.Trim();
					VID.transform.GetComponent<FastDownloader>().FileSize = float.Parse(Inner[2]);
					VID.transform.Find("Video").GetComponent<RawImage>().texture = PLAYER_TEMP;
					VID.transform.Find("Video").transform.Find("VideoPlayer").GetComponent<VideoPlayer>().targetTexture = PLAYER_TEMP;
				}

			}
		}
	}
	/// <summary>
	/// Accepts only a bare, non-empty name, not "." or "..", with no separator or invalid
	/// character.
	/// </summary>
	private static bool IsPlainFileName(string name)
	{
		return name.Length > 0
			&& name != "." && name != ".."
			&& name.IndexOfAny(new[] { '/', '\\' }) < 0
			&& name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
	}
	public void Delete_All_Component()
	{
		int n = Content.transform.childCount;
		for (int i = n - 1; i >= 0; i--)
		{
			Destroy(Content.transform.GetChild(i).Find("Video").GetComponent<RawImage>().texture);
			Destroy(Content.transform.GetChild(i).gameObject);
		}
	}
}
