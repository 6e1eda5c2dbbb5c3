using UnityEngine;

/// <summary>
/// Enemy that falls 0.01 units per frame and spawns two copies of green at position1 and position2
/// on first reaching y = 3.
/// </summary>
public class Green : MonoBehaviour {
    public bool isDown = true;
    public GameObject green;
    public int hp = 1;
    public bool division;
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.position += new Vector3(0f, -0.01f, 0f);
        if (transform.position.y <= 3f)
        {
            if(division == false)
            {
                GameObject pair = Instantiate(green) as GameObject;
                pair.transform.position = GameObject.Find("position1").transform.position;
                GameObject pair2 = Instantiate(green) as GameObject;
                pair2.transform.position = GameObject.Find("position2").transform.position;
                // Set so the split happens once per object; spawned copies start with their own
                // flag and may split again if it is false in the prefab.
                division = true;
            }
            else if (division == true && hp > 0)
            {
                // Returns early, so below y = 3 the hit push is skipped once division is true;
                // a hit that takes hp to 0 still reaches the check below.
                return;
            }
        }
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
