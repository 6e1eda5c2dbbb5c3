/*
 * Moves a falling enemy down 0.01 units per frame above y = 3, holds it at or below y = 3 for 2
 * seconds, then lets it fall again. A trigger hit costs one hp and sets a downward velocity of 2
 * while it is above y = 1. Zero hp or y <= -5.5 destroys it.
 */
using UnityEngine;

public class Black : MonoBehaviour {
    public int hp = 1;
    private float _holdTime = 0.0f;
    public bool isDown = true;
	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
    void Update()
    {
        if (transform.position.y <= 3f)
        {
            transform.position += new Vector3(0f, 0f, 0f);
            _holdTime += Time.deltaTime;
            // Runs every frame at or below y = 3, during and after the hold, so the BlackMissile
            // object keeps sliding down 0.1 local units per frame.
            GameObject.Find("BlackMissile").transform.localPosition += new Vector3(0f,-0.1f,0f);
            if (_holdTime >= 2f)
            {
                transform.position += new Vector3(0f, -0.01f, 0f);
            }
        }
        else if (transform.position.y > 3f)
        {
            transform.position += new Vector3(0f, -0.01f, 0f);
        }
        if (isDown == false)
        {
            Debug.Log("isDown == false");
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
        if(transform.position.y <= -5.5f)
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
