/*
 * Moves an enemy down 0.05 units per frame; a trigger hit costs one hp and, above y = 1, adds a
 * downward velocity of 2. It is destroyed below y = -5.5 or at zero hp.
 */
using UnityEngine;

public class Red : MonoBehaviour {
    public bool isDown = true;
    public int hp = 1;
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        // Frame-based step: at 60 fps this is 3 units per second, on top of any rigidbody
        // velocity.
        transform.position += new Vector3(0f, -0.05f, 0.0f);
        if (isDown == false)
        {
            Debug.Log("isDown == false");
            if (gameObject.transform.position.y >= 1)
            {
                gameObject.transform.position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
                gameObject.rigidbody2D.velocity = new Vector2(0f, -2f);
            }
        }
        if (transform.position.y <= -5.5f)
        {
            Destroy(gameObject);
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
            Debug.Log("isDown == true");
            isDown = false;
        }
    }
}
