/*
 * Moves a split-off enemy down 0.01 units per frame; each trigger hit costs one hp and, above y =
 * 1, sets a downward velocity of 2. It is removed only when hp reaches zero.
 */
using UnityEngine;

public class Green_Sub : MonoBehaviour {
    public bool isDown = true;
    public int hp = 1;
    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update () {
        transform.position += new Vector3(0f, -0.01f, 0f);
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
        if (isDown == true)
        {
            isDown = false;
        }
    }
}
