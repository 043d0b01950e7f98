/*
 * Each TareApart call switches AN between two states, and Start makes the first call.
 */
using UnityEngine;
using UnityEngine.UI;

public class clicked : MonoBehaviour
{
    public Text T;
    public Animator AN;
    private bool IsPlaying;

    public void TareApart()
    {
        if (!IsPlaying)
        {
            // This branch sets layers 0 and 1; the other branch changes only layer 0.
            AN.Play("stp_Together", 0);
            AN.Play("stp_Rotate", 1);
            IsPlaying = true;
        }
        else
        {
            AN.Play("stp_TareApart", 0);
            IsPlaying = false;
        }
    }
    // Use this for initialization
    void Start()
    {
        if (IsPlaying == false)
            TareApart();

    }// Update is called once per frame
    void Update()
    {

    }

}
