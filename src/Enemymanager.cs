/*
 * Runs one enemy's behaviour on each physics step: movement chosen by moveStyle, a single shot at
 * stopPosition, and a spawned twin for DIVISION enemies. OnTriggerEnter2D lowers hp according to
 * the layer that touched it. A hit from a supporter or the player clears isDown, which turns on
 * the extra downward handling in FixedUpdate. The enemy is removed with no drop when it falls past
 * destroyPosition, and through Kill, which drops a coin, once hp reaches 0.
 */
using UnityEngine;
using System.Collections;

public class Enemymanager : MonoBehaviour 
{
	public bool isDown = true;
	public Vector3 scale;
	
	public float moveSpeed;
	public MOVESTYLE moveStyle;
	float _holdTime;
	public float maxHoldTime;
	public float stopPosition;
	public float dashSpeed;
	
	public ACTTKSTYLE acttkStyle;
	public MISSLIETYPE missileType;
	public bool isShot;
	public GameObject[] missile;
	
	public SPECIALSTYLE specialStyle;
	public GameObject twins;
	public GameObject clone;
	public bool isDivision;
	
	public int hp = 2;
	public GameObject gold;
    public GameObject SpCoin;
	public bool R_ZIG;
	public bool L_ZIG;
	
	public float destroyPosition;
	
	public GameObject blood;
    public GameObject stun;
	public GameObject dieEffect;
	public GameObject mer_Hit;

    public bool crashWall;


    void Start()
    {
        transform.localScale = scale;
        gameObject.GetComponent<iTweenEvent>().enabled = false;

        // Int Random.Range excludes the upper bound, so the value is 4 or 5 with even odds, and a
        // ZIG enemy starts at x = 3 or x = -3.
        int L_or_R = Random.Range(4, 6);

        if (moveStyle == MOVESTYLE.ZIG)
        {
            if (L_or_R == 4)
                transform.position = new Vector3(3f, transform.position.y, 0);
            else
                transform.position = new Vector3(-3f, transform.position.y, 0);
        }
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so every per-step distance here
    /// is scaled by that step.
    /// </summary>
    void FixedUpdate () 
	{
		MoveStyle();
		ActtkStyle();
		SpecialStyle();

		if(isDown == false)
		{
			if(moveStyle == MOVESTYLE.ZIG)
			{
				if(gameObject.transform.position.y < 1)
					transform.position += new Vector3(0, -moveSpeed * Time.deltaTime, 0);
			}
			
			if(moveStyle == MOVESTYLE.ZIG)
			{
				if(gameObject.transform.position.y >= 1)
				{
					gameObject.rigidbody2D.velocity = new Vector2(0, 0);
					// Assigning a Vector2 keeps x and y but sets z to 0.
					gameObject.transform.position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
					
					transform.position += new Vector3(0, -moveSpeed * Time.deltaTime, 0);
				}
			}
			else
			{
				if(gameObject.transform.position.y >= 1)
				{
					gameObject.transform.position = new Vector2(gameObject.transform.position.x , gameObject.transform.position.y);
					// Velocity is in units per second, so multiplying by the step gives a small
					// speed. For example, moveSpeed 2 with a 0.02 step gives -0.04 units/s.
					rigidbody2D.velocity = new Vector2(0, -moveSpeed * Time.deltaTime);
				}
			}
		}

		if(transform.position.y <= destroyPosition)
			Destroy(gameObject);

		if(hp <= 0)
			Kill();
	}
	
	void MoveStyle()
	{
		if(moveStyle == MOVESTYLE.NORMAL)
		{
			transform.position += new Vector3(0, -moveSpeed * Time.deltaTime, 0);
		}
		else if(moveStyle == MOVESTYLE.DASH)
		{
			// DASH descends until stopPosition, holds there while _holdTime builds up, then, after
			// maxHoldTime seconds, keeps moving down at dashSpeed along its own local axis,
			// because Translate defaults to self space.
			if(transform.position.y > stopPosition)
			{
				transform.position += new Vector3(0, -moveSpeed * Time.deltaTime, 0);
			}
			else if(transform.position.y <= stopPosition)
			{
				transform.position += Vector3.zero;
				
				_holdTime += Time.deltaTime;

				if(_holdTime >= maxHoldTime)
					transform.Translate(new Vector3(0 ,-dashSpeed * Time.deltaTime, 0));
			}
		}
		else if(moveStyle == MOVESTYLE.CURVE)
		{
			// CURVE hands movement to the iTweenEvent that Start disabled. Below stopPosition, the
			// rigidbody's gravity at half scale takes over.
			gameObject.GetComponent<iTweenEvent>().enabled = true;

			if(transform.position.y <= stopPosition)
				gameObject.rigidbody2D.gravityScale = 0.5f;
			else
				return;
		}
		else if(moveStyle == MOVESTYLE.ZIG)
		{
			// ZIG turns around at x = ±2.5 and keeps its direction between the edges, moving 3
			// units/s sideways and 1.5 units/s down. Because the start is at ±3, the first step
			// already sets a direction. A hit clears both flags, so the zigzag stops until an edge
			// is reached again.
			if(transform.position.x >= 2.5f)
			{
				R_ZIG = true;
				L_ZIG = false;
			}
			else if(transform.position.x <= -2.5f)
			{
				L_ZIG = true;
				R_ZIG = false;
			}
			
			if(R_ZIG)
			{
				gameObject.transform.position += new Vector3(-3f * Time.deltaTime, -1.5f * Time.deltaTime, 0);
			}
			else if(L_ZIG)
			{
				gameObject.transform.position += new Vector3(3f * Time.deltaTime, -1.5f * Time.deltaTime, 0);
			}
		}
	}
	
	public void ActtkStyle()
	{
		// isShot limits each enemy to one missile, fired on the first step at or below
		// stopPosition. A, B and C pick missile[0], [1] and [2].
		if(isShot == false)
		{
			if(acttkStyle == ACTTKSTYLE.SHOT)
			{
				if(missileType == MISSLIETYPE.A_TYPE)
				{
					if(transform.position.y <= stopPosition)
					{
						GameObject shot = Instantiate(missile[0]) as GameObject;
						shot.transform.position = gameObject.transform.position;
						isShot = true;
					}
				}
				else if(missileType == MISSLIETYPE.B_TYPE)
				{
					if(transform.position.y <= stopPosition)
					{
						GameObject shot = Instantiate(missile[1]) as GameObject;
						shot.transform.position = gameObject.transform.position;
						isShot = true;
					}
				}
				else if(missileType == MISSLIETYPE.C_TYPE)
				{
					if(transform.position.y <= stopPosition)
					{
						GameObject shot = Instantiate(missile[2]) as GameObject;
						shot.transform.position = gameObject.transform.position;
						isShot = true;
					}
				}
			}	
		}
		else
		return;
	}
	
	public void SpecialStyle()
	{
		if(specialStyle == SPECIALSTYLE.DIVISION)
		{
			if(transform.position.y <= stopPosition)
			{
				// The first frame below stopPosition spawns the twin. After that, each frame pins
				// that same twin to Sub_Position while it lives.
				if(isDivision)
				{
					if(clone != null)
						clone.transform.position = GameObject.Find("Sub_Position").transform.position;
				}
				else
				{
					Debug.Log("Not Twins");
					GameObject twin = Instantiate(twins) as GameObject;

					twin.transform.position = GameObject.Find("Sub_Position").transform.position;
				
					isDivision = true;
					clone = twin;
				}
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		int layer = other.gameObject.layer;
		
		// A body hit from a supporter or the player also stops the zigzag and switches FixedUpdate
		// to its post-hit movement.
		if(layer == LayerMask.NameToLayer("Suppoter") || layer == LayerMask.NameToLayer("Player"))
		{
            isDown = false;
            R_ZIG = false;
            L_ZIG = false;
            hp--;
            if (layer == LayerMask.NameToLayer("Suppoter"))
            {
                GameObject merhit = Instantiate(mer_Hit) as GameObject;
                merhit.transform.position = other.gameObject.transform.position;
            }
		}
		
		if(layer == LayerMask.NameToLayer("OurMissile"))
		{
			hp--;
			GameObject he = Instantiate(blood) as GameObject;
			he.transform.position = gameObject.transform.position;
			
			// Only our own missiles are used up by the hit; Skeleton and Effect contacts leave the
			// other object in place.
			Destroy(other.gameObject);
		}
		
		if(layer == LayerMask.NameToLayer("Skeleton"))
		{
			hp--;
			GameObject he = Instantiate(blood) as GameObject;
			he.transform.position = gameObject.transform.position;
		}
		
		if(layer == LayerMask.NameToLayer("Effect"))
		{
			hp--;
			GameObject he = Instantiate(blood) as GameObject;
			he.transform.position = gameObject.transform.position;
		}
		
		if(layer == LayerMask.NameToLayer("BoomZone"))
		{
			// A BoomZone kills outright; Kill runs on the next FixedUpdate through the hp check.
			hp = 0;
		}

        if (layer == LayerMask.NameToLayer("Stun"))
        {
            Debug.Log("MonsterEnter");
            StartCoroutine(Stun(0.5f));
        }

		if(layer == LayerMask.NameToLayer("Wall"))
		{
			crashWall = true;
		}
	}
	
	void Kill()
	{

        // The int range gives 0 to 99, so at Level 25 or above a special coin drops 1 time in 100,
        // and a gold coin drops otherwise.
        int random = Random.Range(0, 100);
        if (PlayerPrefs.GetInt("Level") >= 25 && random == 90) // 특별 코인
        {
            GameObject k = Instantiate(SpCoin) as GameObject;
            k.transform.position = transform.position;

            // The float overload gives a sideways push from -1 to 1, while the y speed of 5 pops
            // the coin upward.
            float velo = Random.Range(-1, 1f);
            k.rigidbody2D.velocity = new Vector2(velo, 5);
        }
        else
        {
            GameObject k = Instantiate(gold) as GameObject;
            k.transform.position = transform.position;

            float velo = Random.Range(-1, 1f);
            k.rigidbody2D.velocity = new Vector2(velo, 5);
        }
		rigidbody2D.gravityScale = 0;
		GameObject dieob = Instantiate(dieEffect) as GameObject;
		dieob.transform.position = gameObject.transform.position;
		Destroy(gameObject);
		// Stops further physics steps of this frame from killing it again before it is gone.
		enabled = false;
	}

    /// <summary>
    /// Disabling this component stops FixedUpdate for the stun time. The coroutine itself keeps
    /// running on a disabled MonoBehaviour, so it re-enables the component and removes the
    /// half-size stun marker placed 0.5 above the enemy.
    /// </summary>
    IEnumerator Stun(float _stunTime)
    {
        gameObject.GetComponent<Enemymanager>().enabled = false;
        GameObject obj = Instantiate(stun) as GameObject;
        obj.transform.position = gameObject.transform.position + new Vector3(0, 0.5f, 0);
        obj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        yield return new WaitForSeconds(_stunTime);
        gameObject.GetComponent<Enemymanager>().enabled = true;

        Destroy(obj);
    }
}
