/*
 * Scrolls the panel found as "Main Scroll View" 450 units toward negative x on each press and
 * refuses to move once its x reaches -900. While x is at that limit, Update stops the arrow's
 * color tween and paints it black.
 */
using UnityEngine;

public class Arrow_R : MonoBehaviour {

    private GameObject mainScrollView;
    public AudioClip click;
    void Start()
    {
        mainScrollView = GameObject.Find("Main Scroll View");
    }
    public void Update()
    {
        if (mainScrollView.transform.localPosition.x <= -900)
        {
            gameObject.GetComponent<TweenColor>().enabled = false;
            this.gameObject.GetComponent<UISprite>().color = Color.black;
        }
        else
        {
            gameObject.GetComponent<TweenColor>().enabled = true;
        }
    }
    public void Arrow_r()
    {
        if (mainScrollView.transform.localPosition.x <= -900)
        {
            return;
        }
        mainScrollView.transform.localPosition += new Vector3(-450, 0, 0);
        // Moving clipOffset opposite to the panel keeps the visible window in place while the
        // content slides. Starting from x 0, two presses reach the -900 limit.
        mainScrollView.GetComponent<UIPanel>().clipOffset += new Vector2(450, 0);
        if (PlayerPrefs.GetInt("SE") == 1)
        {
            AudioSource.PlayClipAtPoint(click, Vector3.zero);
        }
    }
}
