/*
 * Lets on-screen buttons move, rotate or scale the GameObject GO while they are held. The three
 * mode callbacks record Mode, disable the active mode's button and show only the buttons that mode
 * uses. The press and release callbacks each set one boolean, and Update applies at most one of
 * them per frame, in a fixed priority order.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModifyObject : MonoBehaviour {
    public GameObject GO;
    /// <summary>
    /// Update tests only for "Rotation"; any other value makes the direction flags translate.
    /// </summary>
    public string Mode = "Scale"; //[Scale/Position/Rotation]
    public Button SC;
    public Button POS;
    public Button ROT;
    public GameObject Bigger;
    public GameObject Smaller;
    public GameObject Up;
    public GameObject Down;
    public GameObject Left;
    public GameObject Right;
    public GameObject Forward;
    public GameObject Backward;
    /// <summary>
    /// Each flag stays set until its callback is called again with false, so every button must
    /// report both its press and its release.
    /// </summary>
    bool Pos_Up;
    bool Pos_Down;
    bool Pos_For;
    bool Pos_Back;
    bool Pos_Left;
    bool Pos_Right;
    bool Scale_Big;
    bool Scale_Small;

    public void Scale_Clicked()
    {
        Mode = "Scale";
        SC.interactable = false;
        POS.interactable = true;
        ROT.interactable = true;
        Bigger.SetActive(true);
        Smaller.SetActive(true);
        Up.SetActive(false);
        Down.SetActive(false);
        Left.SetActive(false);
        Right.SetActive(false);
        Forward.SetActive(false);
        Backward.SetActive(false);
    }
    public void Position_Clicked()
    {
        Mode = "Position";
        SC.interactable = true;
        POS.interactable = false;
        ROT.interactable = true;
        Bigger.SetActive(false);
        Smaller.SetActive(false);
        Up.SetActive(true);
        Down.SetActive(true);
        Left.SetActive(true);
        Right.SetActive(true);
        Forward.SetActive(true);
        Backward.SetActive(true);
    }
    public void Rotation_Clicked()
    {
        Mode = "Rotation";
        SC.interactable = true;
        POS.interactable = true;
        ROT.interactable = false;
        Bigger.SetActive(false);
        Smaller.SetActive(false);
        Up.SetActive(true);
        Down.SetActive(true);
        Left.SetActive(true);
        Right.SetActive(true);
        Forward.SetActive(true);
        Backward.SetActive(true);
    }

    public void Scale_UP(bool B)
    {
       Scale_Big = B;
     
    }
    public void Scale_Down(bool B)
    {
       Scale_Small = B;
     
    }
    public void Position_Right(bool B)
    {
        Pos_Right = B;
        
    }
    public void Position_Left(bool B)
    {
        Pos_Left = B;
    }
    public void Position_UP(bool B)
    {
        Pos_Up = B;

    }
    public void Position_Down(bool B)
    {
        Pos_Down =B;

    }
    public void Position_Forward(bool B)
    {
        Pos_For= B;

    }
    public void Position_Backward(bool B)
    {
       Pos_Back= B;

    }

    /// <summary>
    /// Priority runs up, down, forward, back, right, left, bigger, smaller; when several flags are
    /// set only the first acts. Steps are applied per frame, so speed follows the frame rate. The
    /// scale flags act in any mode.
    /// </summary>
    private void Update()
    {
        if (Pos_Up == true)
        {
            if (Mode == "Rotation")
            {
                // Rotate turns about the object's local axes by default. Up and down turn about x,
                // forward and back about z, and right and left about y, each by one degree per
                // frame.
                GO.transform.Rotate(new Vector3(1, 0, 0));
            }
            else
            {
                // Translation uses world space, moving 0.1 units per frame along a world axis.
                GO.transform.position = new Vector3(GO.transform.position.x, GO.transform.position.y + 0.1f, GO.transform.position.z);
            }
        
        }
     else if (Pos_Down == true)
        {
            if (Mode == "Rotation")
            {
                GO.transform.Rotate(new Vector3(-1, 0, 0));
            }
            else
            {
                GO.transform.position = new Vector3(GO.transform.position.x, GO.transform.position.y - 0.1f, GO.transform.position.z);
            }
        }

    else if (Pos_For == true)
        {
            if (Mode == "Rotation")
            {
                GO.transform.Rotate(new Vector3(0, 0, 1));
            }
            else
            {
                GO.transform.position = new Vector3(GO.transform.position.x, GO.transform.position.y, GO.transform.position.z + 0.1f);
            }
        }

    else if (Pos_Back == true)
        {
            if (Mode == "Rotation")
            {
                GO.transform.Rotate(new Vector3(0, 0, -1));
            }
            else
            {
                GO.transform.position = new Vector3(GO.transform.position.x, GO.transform.position.y, GO.transform.position.z - 0.1f);
            }
        }

    else if (Pos_Right == true)
        {
            if (Mode == "Rotation")
            {
                GO.transform.Rotate(new Vector3(0, 1, 0));
            }
            else
            {
                GO.transform.position = new Vector3(GO.transform.position.x + 0.1f, GO.transform.position.y, GO.transform.position.z);
            }
        }

    else if (Pos_Left == true)
        {
            if (Mode == "Rotation")
            {
                GO.transform.Rotate(new Vector3(0, -1, 0));
            }
            else
            {
                GO.transform.position = new Vector3(GO.transform.position.x - 0.1f, GO.transform.position.y, GO.transform.position.z);
            }
        }
        else if (Scale_Big == true)
        {
            // Example: holding Bigger for 100 frames multiplies each axis by 1.01^100, about 2.7.
            // Smaller shrinks the scale by 1% per frame, so it never reaches zero.
            GO.transform.localScale = new Vector3(GO.transform.localScale.x * 1.01f, GO.transform.localScale.y * 1.01f, GO.transform.localScale.z * 1.01f);
        }
        else if (Scale_Small == true)
        {
            GO.transform.localScale = new Vector3(GO.transform.localScale.x * 0.99f, GO.transform.localScale.y * 0.99f, GO.transform.localScale.z * 0.99f);
        }
    }

}
