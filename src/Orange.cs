/*
 * Holds a stationary enemy that loses one hp per trigger hit and is destroyed at zero hp.
 */
using UnityEngine;

public class Orange : MonoBehaviour {
    public bool isDown = true;
    public int hp = 1;
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if (isDown == false)
        {
            if (gameObject.transform.position.y >= 1)
            {
                gameObject.transform.position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
                gameObject.rigidbody2D.velocity = new Vector2(0f, -2f);
            }
        }
        if (hp <= 0)
        {
            Destroy(gameObject);
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        hp -= 1;
        // isDown is not cleared here, so the downward push in Update runs only if another script
        // sets the public field to false.
        if (isDown == true)
        {
            Debug.Log("isDown == true");
        }
    }
}
