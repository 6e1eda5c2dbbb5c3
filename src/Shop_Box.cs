/*
 * Drives a chest animation from how far a scroll panel has moved. On each frame, a panel local x
 * of 850 or more sets the animator State to 1. Otherwise it hides the lid, sets State to 2 and
 * scales the object to 83. Chest_Open plays two clips only when PlayerPrefs "SE" is 1.
 */
using UnityEngine;
using System.Collections;

public class Shop_Box : MonoBehaviour {
    public UIScrollView springPanel;
    public Animator anim;
    public AudioClip Chest;
    public AudioClip frog;
    public UISprite boxLid;
    public AudioClip paper;
    private int State = 0;

    // Use this for initialization
    void Start () {
       anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update () {
        if (springPanel.transform.localPosition.x >= 850)
        {
            State = 1;
            anim.SetInteger("State",State);	
        }else
        {
            boxLid.enabled = false;
            State = 2;
            anim.SetInteger("State", State);
            this.gameObject.transform.localScale = new Vector3(83, 83, 1);
        }
    }

    public void Chest_Open()
    {
        if (PlayerPrefs.GetInt("SE") == 1)
        {
            AudioSource.PlayClipAtPoint(Chest, Vector3.zero);
            AudioSource.PlayClipAtPoint(frog, Vector3.zero);
        }
    }

    public void Chest_C()
    {
    }

    /// <summary>
    /// As an iterator this runs only under StartCoroutine: it shows the lid, waits 0.2 seconds,
    /// then scales the object to zero.
    /// </summary>
    public IEnumerator ChestOpenEnd()
    {
        boxLid.enabled = true;
        yield return new WaitForSeconds(0.2f);
        this.gameObject.transform.localScale = new Vector3(0, 0, 0);
    }
}
