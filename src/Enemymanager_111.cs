/*
 * Configures one enemy from inspector fields. Update first moves it by moveStyle, then fires at
 * most one missile, then handles splitting, and finally destroys it once y reaches
 * destroyPosition. stopPosition is the one y threshold shared by all three steps, so pausing,
 * shooting and splitting all begin when the enemy crosses it. _holdTime is the wait timer for both
 * DASH and ZIG, and moveStyle selects only one of them.
 */
using UnityEngine;

public class Enemymanager_111 : MonoBehaviour {
	public Vector3 scale;
	/// <summary>
	/// Units per frame, not per second, for NORMAL and for the DASH approach; at 60 fps, 0.05 gives
	/// 3 units per second.
	/// </summary>
	public float moveSpeed;
	public float stopPosition;
	public float dashSpeed;
	
	public MOVESTYLE moveStyle;
	public ACTTKSTYLE acttkStyle;
	public MISSLIETYPE missileType;
	public SPECIALSTYLE specialStyle;

	public bool isShot;

	/// <summary>
	/// Indexed by missileType: A uses 0, B uses 1 and C uses 2, so C_TYPE needs at least three
	/// entries.
	/// </summary>
	public GameObject[] missile;

	public GameObject twins;														// 分裂される敵
	public GameObject clone;														// 分裂後の敵

	public bool isDivision;
	public float destroyPosition;
	
	private float _holdTime;
	public float maxHoldTime;
	
	// Use this for initialization
	void Start () {
		transform.localScale = scale;
		// CURVE turns this tween back on in MoveStyle; the other styles leave it off.
		gameObject.GetComponent<iTweenEvent>().enabled = false;
		if(moveStyle == MOVESTYLE.ZIG)
		{
			gameObject.rigidbody2D.velocity = new Vector2(-1f,-1f);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		MoveStyle();
		ActtkStyle();
		SpecialStyle();

		if(transform.position.y<=destroyPosition)
		{
			Destroy(gameObject);
		}
	}
	
	private void MoveStyle()
	{
		if(moveStyle == MOVESTYLE.NORMAL)
		{
			transform.position += new Vector3(0f,-moveSpeed,0f);
		}
		else if(moveStyle == MOVESTYLE.DASH)
		{
			if(transform.position.y > stopPosition)
			{
				transform.position += new Vector3(0f,-moveSpeed,0f);
			}
			// Not an else: a frame that crosses stopPosition in the step above starts the hold in
			// that same frame. For example, y = 2.03 minus 0.05 gives 1.98, which is below a stop
			// at 2.
			if(transform.position.y <= stopPosition)
			{
				transform.position += new Vector3(0f,0f,0f);
				_holdTime += Time.deltaTime;
				if(_holdTime >= maxHoldTime)
				{
					Debug.Log("go~~~~~~~~~~~~~~" + _holdTime);
					transform.Translate(0, -dashSpeed * Time.deltaTime, 0);
				}
			}
		}
		else if(moveStyle == MOVESTYLE.CURVE)
		{
			gameObject.GetComponent<iTweenEvent>().enabled = true;
			if(transform.position.y <= stopPosition)
			{
				// Below stopPosition, half gravity makes the rigidbody fall while the tween stays
				// enabled.
				gameObject.rigidbody2D.gravityScale = 0.5f;
			}
		}
		else if(moveStyle == MOVESTYLE.ZIG)
		{
			// when x = 2.5f move to left
			if(transform.position.x >= 2.5f && gameObject.rigidbody2D.velocity.x >= 0)
			{
				Debug.Log(_holdTime);
				// The velocity.x test keeps the hold going after velocity is zeroed. It fails once
				// release sets x velocity to -1, so the enemy can leave while still past 2.5.
				gameObject.rigidbody2D.velocity = new Vector2(0 , 0);
				_holdTime += Time.deltaTime;
				// _holdTime is reset after each wait so the pause repeats at every wall; once it
				// moves away from the wall it is not held again there.
				if(_holdTime >= maxHoldTime)
				{
					Debug.Log("go~~~~~~~~~~~~~~" + _holdTime);
					gameObject.rigidbody2D.velocity = new Vector2(-1f ,-0.5f);
					_holdTime =0;
				}
			}// when x = -2.5f move to right
			else if(transform.position.x <= -2.5f && gameObject.rigidbody2D.velocity.x <= 0)
			{
				Debug.Log(_holdTime);
				gameObject.rigidbody2D.velocity = new Vector2(0 , 0);
				_holdTime += Time.deltaTime;
				if(_holdTime >= maxHoldTime)
				{
					Debug.Log("go~~~~~~~~~~~~~~" + _holdTime);
					gameObject.rigidbody2D.velocity = new Vector2(1f , -0.5f);
					_holdTime =0;
				}
			}
		}
	}
	public void ActtkStyle()
	{
		// isShot turns true after the first spawn, so each enemy fires once.
		if(!isShot)
		{
			if(acttkStyle == ACTTKSTYLE.SHOT)
			{
				// Normal
				if(missileType == MISSLIETYPE.A_TYPE)
				{
					if(transform.position.y <= stopPosition)
					{
						GameObject Shoot = Instantiate(missile[0]) as GameObject;
						Shoot.transform.position = gameObject.transform.position;
						isShot = true;
					}
				}
				else if(missileType == MISSLIETYPE.B_TYPE)
				{
					if(transform.position.y <= stopPosition)
					{
						GameObject Shoot = Instantiate(missile[1]) as GameObject;
						Shoot.transform.position = gameObject.transform.position;
						isShot = true;
					}
				}
				else if(missileType == MISSLIETYPE.C_TYPE)
				{
					if(transform.position.y <= stopPosition)
					{
						GameObject Shoot = Instantiate(missile[2]) as GameObject;
						Shoot.transform.position = gameObject.transform.position;
						isShot = true;
					}
				}
			}
		}
		else
		{
			return;
		}
	}
	public void SpecialStyle()
	{
		// DIVISION
		if(specialStyle == SPECIALSTYLE.DIVISION)
		{
			if(transform.position.y <= stopPosition)
			{
				if(isDivision)
				{
					// After the split the existing clone, while it lives, is re-pinned to
					// Sub_Position every frame instead of spawning another.
					if(clone != null)
						clone.transform.position = GameObject.Find("Sub_Position").transform.position;
				}
				else if(!isDivision)
				{
					Debug.Log("Not Twins");
					GameObject Pair = Instantiate(twins) as GameObject;
					Pair.transform.position = GameObject.Find("Sub_Position").transform.position;
					// Setting isDivision here means the pair is spawned only once; later frames
					// take the pinning branch.
					isDivision = true;
					clone = Pair;
				}
			}
		}
	}
}
