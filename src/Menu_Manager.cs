/*
 * Builds a right-hand menu of up to eleven action buttons and toggles it open or closed. Slot i,
 * one of the objects _1 to _11, is driven by parallel arrays: Should_be_Shown[i] decides whether
 * it is filled, MediaType[i] picks the template from MediaButton, and Media[i] is written into
 * that template. On opening, POS_NEG_Toggle has GET_GO configure each flagged slot's template and
 * instantiates a copy under the slot. On closing, it removes each slot's button, hides all eleven
 * slots and plays the closing animation.
 */
using UnityEngine;
using UnityEngine.UI;
public class Menu_Manager : MonoBehaviour
{

    /// <summary>
    /// Indexed by slot: 0 for _1 through 10 for _11.
    /// </summary>
    public bool[] Should_be_Shown = new bool[11];
    /// <summary>
    /// Indexed by media type 0 to 10, not by slot, so several slots of the same type share one
    /// template.
    /// </summary>
    public GameObject[] MediaButton = new GameObject[11];
    public int[] MediaType = new int[11];
    /// <summary>
    /// Per-slot payload: a URL or handle for most types, "lat,long" for type 1, and an image path
    /// for type 9.
    /// </summary>
    public string[] Media = new string[11];
    public Parameters360 P360;
    /// <summary>
    /// True while the menu is open; the next toggle call then closes it.
    /// </summary>
    public bool Is_Opened;
    /// <summary>
    /// Negative is shown on the menu button while the menu is open, Positive while it is closed.
    /// </summary>
    public Sprite Negative;
    public Sprite Positive;
    public GameObject Menu_Button;
    public GameObject _1;
    public GameObject _2;
    public GameObject _3;
    public GameObject _4;
    public GameObject _5;
    public GameObject _6;
    public GameObject _7;
    public GameObject _8;
    public GameObject _9;
    public GameObject _10;
    public GameObject _11;
    public Animator AN;
    public void POS_NEG_Toggle()
    {

        // Closing: each slot's first child is destroyed inside its own try, because GetChild(0)
        // throws on a slot that holds no button; the slot is deactivated afterwards.
        if (Is_Opened.Equals(true))
        {

            Is_Opened = false;
            Menu_Button.GetComponent<Image>().sprite = Positive;
            try
            {
                Destroy(_1.transform.GetChild(0).gameObject);
            }
            catch { }
            _1.SetActive(false);
            try
            {
                Destroy(_2.transform.GetChild(0).gameObject);
            }
            catch { }
            _2.SetActive(false);
            try
            {
                Destroy(_3.transform.GetChild(0).gameObject);
            }
            catch { }
            _3.SetActive(false);
            try
            {
                Destroy(_4.transform.GetChild(0).gameObject);
            }
            catch { }
            _4.SetActive(false);
            try
            {
                Destroy(_5.transform.GetChild(0).gameObject);
            }
            catch { }
            _5.SetActive(false);
            try
            {
                Destroy(_6.transform.GetChild(0).gameObject);
            }
            catch { }
            _6.SetActive(false);
            try
            {
                Destroy(_7.transform.GetChild(0).gameObject);
            }
            catch { }
            _7.SetActive(false);
            try
            {
                Destroy(_8.transform.GetChild(0).gameObject);
            }
            catch { }
            _8.SetActive(false);
            try
            {
                Destroy(_9.transform.GetChild(0).gameObject);
            }
            catch { }
            _9.SetActive(false);
            try
            {
                Destroy(_10.transform.GetChild(0).gameObject);
            }
            catch { }
            _10.SetActive(false);
            try
            {
                Destroy(_11.transform.GetChild(0).gameObject);
            }
            catch { }
            _11.SetActive(false);
            AN.Play("CloseRightButtons");
        }
        else
        {


            Is_Opened = true;
            Menu_Button.GetComponent<Image>().sprite = Negative;

            // Opening rebuilds only the flagged slots; unflagged slots are not touched here.
            if (Should_be_Shown[0])
            {
                // Destroy is deferred to the end of the frame, so the old button and the new copy
                // coexist briefly. After that frame the slot holds only the new one.
                try
                {
                    Destroy(_1.transform.GetChild(0).gameObject);
                }
                catch { }
                // Instantiate clones the template with the values GET_GO has just written. A later
                // rewrite of the shared template for another slot does not change this copy.
                Instantiate(GET_GO(MediaType[0], Media[0]), _1.transform, false);
                _1.SetActive(true);
            }
            if (Should_be_Shown[1])
            {
                try
                {
                    Destroy(_2.transform.GetChild(0).gameObject);
                }
                catch { }
                Instantiate(GET_GO(MediaType[1], Media[1]), _2.transform, false);
                _2.SetActive(true);
            }
            if (Should_be_Shown[2])
            {
                try
                {
                    Destroy(_3.transform.GetChild(0).gameObject);
                }
                catch { }
                Instantiate(GET_GO(MediaType[2], Media[2]), _3.transform, false);
                _3.SetActive(true);
            }
            if (Should_be_Shown[3])
            {
                try
                {
                    Destroy(_4.transform.GetChild(0).gameObject);
                }
                catch { }
                Instantiate(GET_GO(MediaType[3], Media[3]), _4.transform, false);
                _4.SetActive(true);
            }
            if (Should_be_Shown[4])
            {
                try
                {
                    Destroy(_5.transform.GetChild(0).gameObject);
                }
                catch { }
                Instantiate(GET_GO(MediaType[4], Media[4]), _5.transform, false);
                _5.SetActive(true);
            }
            if (Should_be_Shown[5])
            {
                try
                {
                    Destroy(_6.transform.GetChild(0).gameObject);
                }
                catch { }
                Instantiate(GET_GO(MediaType[5], Media[5]), _6.transform, false);
                _6.SetActive(true);
            }
            if (Should_be_Shown[6])
            {
                try
                {
                    Destroy(_7.transform.GetChild(0).gameObject);
                }
                catch { }
                Instantiate(GET_GO(MediaType[6], Media[6]), _7.transform, false);
                _7.SetActive(true);
            }
            if (Should_be_Shown[7])
            {
                try
                {
                    Destroy(_8.transform.GetChild(0).gameObject);
                }
                catch { }
                Instantiate(GET_GO(MediaType[7], Media[7]), _8.transform, false);
                _8.SetActive(true);
            }
            if (Should_be_Shown[8])
            {
                try
                {
                    Destroy(_9.transform.GetChild(0).gameObject);
                }
                catch { }
                Instantiate(GET_GO(MediaType[8], Media[8]), _9.transform, false);
                _9.SetActive(true);
            }
            if (Should_be_Shown[9])
            {
                try
                {
                    Destroy(_10.transform.GetChild(0).gameObject);
                }
                catch { }
                Instantiate(GET_GO(MediaType[9], Media[9]), _10.transform, false);
                _10.SetActive(true);
            }
            if (Should_be_Shown[10])
            {
                try
                {
                    Destroy(_11.transform.GetChild(0).gameObject);
                }
                catch { }
                Instantiate(GET_GO(MediaType[10], Media[10]), _11.transform, false);
                _11.SetActive(true);
            }



            AN.Play("OpenRightButtons");
        }
    }

    /// <summary>
    /// Writes the payload into the matching component of the shared template and returns the
    /// template itself; the caller makes the copy. Types 9 and 10 leave the template unchanged.
    /// </summary>
    private GameObject GET_GO(int mediatype, string media)
    {
        GameObject GO = MediaButton[mediatype];
        if (mediatype == 0) //calling
        {
            GO.GetComponent<OpenCall>().URL = media;
        }
        else if (mediatype == 1) //location
        {
            // Example: "35.7,51.4" gives Lat "35.7" and Long "51.4". A payload without a comma
            // makes index 1 throw IndexOutOfRangeException.
            GO.GetComponent<OpenLocation>().Lat = media.Split(',')[0];
            GO.GetComponent<OpenLocation>().Long = media.Split(',')[1];

        }
        else if (mediatype == 2) //insta
        {
            GO.GetComponent<OpenInstagram>().URL = media;
        }
        else if (mediatype == 3) //website
        {
            GO.GetComponent<OpenWebsite>().URL = media;
        }
        else if (mediatype == 4) //telegram
        {
            GO.GetComponent<OpenTelegram>().URL = media;
        }
        else if (mediatype == 5) //gallery
        {
            GO.GetComponent<OpenGallery>().URL = media;
        }
        else if (mediatype == 6) //facebook
        {
            GO.GetComponent<OpenFaceBook>().URL = media;
        }
        else if (mediatype == 7) //video gallery
        {
            GO.GetComponent<OpenVideoGallery>().URL = media;
        }
        else if (mediatype == 8) //linkedin
        {
            GO.GetComponent<OpenLinkedin>().URL = media;
        }
        else if (mediatype == 9) //360 image
        {
            // Sets the shared Parameters360 instead of the button. Slots are processed in order,
            // so with several 360 slots the last flagged one wins.
            P360._360ImagePath = media;
        }
        else if (mediatype == 10) //3d view
        {
            //No Need to config
        }

        return GO;

    }

}
