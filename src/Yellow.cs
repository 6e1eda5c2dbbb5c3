/*
 * Moves an enemy diagonally and makes it bounce between x = -2.5 and x = 2.5. It stops for 2
 * seconds at each side before heading back while sinking at 0.5 units per second. Each trigger hit
 * costs one hp, and zero hp or y <= -5.5 destroys it.
 */
using UnityEngine;

public class Yellow : MonoBehaviour
{
    private float _leftHoldTime;
    private float _rightHoldTime;
    public int hp = 1;
    // Use this for initialization
    void Start()
    {
        gameObject.rigidbody2D.velocity = new Vector2(-1f, -1f);
    }

    void FixedUpdate()
    {
        // when x = 2.5f move to left
        if (transform.position.x >= 2.5f)
        {
            Debug.Log(_rightHoldTime);
            gameObject.rigidbody2D.velocity = new Vector2(0, 0);
            _rightHoldTime += Time.deltaTime;
            if (_rightHoldTime >= 2f)
            {
                Debug.Log("go~~~~~~~~~~~~~~" + _rightHoldTime);
                gameObject.rigidbody2D.velocity = new Vector2(-1f, -0.5f);
                // Each side's timer is reset only when the other side releases. So while the enemy
                // is still past 2.5 after release, the timer stays at 2 or more and the velocity
                // is restored every step.
                _leftHoldTime = 0;
            }
        }// when x = -2.5f move to right
        else if (transform.position.x <= -2.5f)
        {
            Debug.Log(_leftHoldTime);
            gameObject.rigidbody2D.velocity = new Vector2(0, 0);
            _leftHoldTime += Time.deltaTime;
            if (_leftHoldTime >= 2f)
            {
                Debug.Log("go~~~~~~~~~~~~~~" + _leftHoldTime);
                gameObject.rigidbody2D.velocity = new Vector2(1f, -0.5f);
                _rightHoldTime = 0;
            }
        }
        if (hp <= 0)
        {
            Destroy(gameObject);
        }
        if (transform.position.y <= -5.5f)
        {
            Destroy(gameObject);
        }
    }
    void OnTriggerEnter2D()
    {
        hp -= 1;
    }
}
