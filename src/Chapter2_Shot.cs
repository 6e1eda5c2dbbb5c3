/*
 * Drives one boss projectile whose sprite colour decides its behaviour: red shots dive at floor
 * points and, when the player touches them, fly back at the boss; cyan shots home on the player
 * and cost a defence point on contact. Start colours the shot by prefab name and starts
 * BossShot_2.
 */
using UnityEngine;
using System.Collections;

public class Chapter2_Shot : MonoBehaviour
{
	public GameObject boss;
	public GameObject player;
	public GameObject Die;
	public Animator animator;

	public AudioClip shot_SE;
	
	int color;

	void Start ()
	{
		boss = GameObject.Find ( "Boss02" );
		player = GameObject.Find ( "Player_BS" );

		animator = boss.GetComponent<Chapter2_Boss>().animator;

		color = UnityEngine.Random.Range ( 0 , 2 );

		// object_1 picks red or cyan at random, object_2 is red, object_3 cyan, object_4 keeps its
		// sprite colour.
		if ( name.Contains ( "boss02_object_1" ) ) {
			if ( color == 0 ) {
				gameObject.GetComponent<SpriteRenderer>().color = Color.red;
			} else {
				gameObject.GetComponent<SpriteRenderer>().color = Color.cyan;
			}
		} else if ( name.Contains ( "boss02_object_2" ) ) {
			gameObject.GetComponent<SpriteRenderer>().color = Color.red;
		} else if ( name.Contains ( "boss02_object_3" ) ) {
			gameObject.GetComponent<SpriteRenderer>().color = Color.cyan;
		} else if ( name.Contains ( "boss02_object_4" ) ) {
			
		}

		StartCoroutine ( BossShot_2 () );
	}

	void Update ()
	{
		// Shots leaving -5.5 < y < 5.5 are destroyed.
		if ( gameObject.transform.position.y >= 5.5f || gameObject.transform.position.y <= -5.5f ) {
			Destroy ( gameObject );
		}
	}

	void OnTriggerEnter2D ( Collider2D other )
	{
		if ( other.gameObject.layer == LayerMask.NameToLayer ( "Player" ) ) {
			
			// Red goes back at three times the offset: at (1, -2) with the boss at (0, 3) the
			// velocity is (-3, 15).
			if ( gameObject.GetComponent<SpriteRenderer>().color == Color.red ) {
				Vector2 dis = gameObject.transform.position - boss.transform.position;

				GetComponent<Rigidbody2D>().velocity = -dis * 3f;
			} else if ( gameObject.GetComponent<SpriteRenderer>().color == Color.cyan ) {
				DestroyZone.instance.cur_defencePoint--;

				GameObject _die = Instantiate ( Die ) as GameObject;
				_die.transform.position = gameObject.transform.position;
				Destroy ( gameObject );
			}
		}
	}

	/// <summary>
	/// Every 0.5s, above y = -1.5, swaps red and cyan, then restarts itself.
	/// </summary>
	IEnumerator BossShot ()
	{
		yield return new WaitForSeconds(0.5f);

		if ( gameObject.transform.position.y > -1.5f && 
			gameObject.GetComponent<SpriteRenderer>().color == Color.red ) {
			gameObject.GetComponent<SpriteRenderer>().color = Color.cyan;
		} else if ( gameObject.transform.position.y > -1.5f && 
			gameObject.GetComponent<SpriteRenderer>().color == Color.cyan ) {
			gameObject.GetComponent<SpriteRenderer>().color = Color.red;
		}

		StartCoroutine ( BossShot () );
	}

	/// <summary>
	/// Repeats every second, rereading the colour, so a recoloured shot changes behaviour on the
	/// next tick.
	/// </summary>
	IEnumerator BossShot_2 ()
	{
		yield return new WaitForSeconds(1f);

		if ( gameObject.transform.position.y > -1.5f && 
			gameObject.GetComponent<SpriteRenderer>().color == Color.red ) {

			// Red aims at x = -2..2, y = -3 at twice the offset: from (0, 2) toward (2, -3) the
			// velocity is (4, -10).
			gameObject.GetComponent<CircleCollider2D>().radius = 0.9f;

			int ran = UnityEngine.Random.Range ( 0 , 5 );

			if ( ran == 0 ) {
				Vector2 di = gameObject.transform.position - new Vector3 ( -2 , -3 , 0 );
				GetComponent<Rigidbody2D>().velocity = -di * 2f;
			} else if ( ran == 1 ) {
				Vector2 di = gameObject.transform.position - new Vector3 ( -1 , -3 , 0 );
				GetComponent<Rigidbody2D>().velocity = -di * 2f;
			} else if ( ran == 2 ) {
				Vector2 di = gameObject.transform.position - new Vector3 ( 0 , -3 , 0 );
				GetComponent<Rigidbody2D>().velocity = -di * 2f;
			} else if ( ran == 3 ) {
				Vector2 di = gameObject.transform.position - new Vector3 ( 1 , -3 , 0 );
				GetComponent<Rigidbody2D>().velocity = -di * 2f;
			} else if ( ran == 4 ) {
				Vector2 di = gameObject.transform.position - new Vector3 ( 2 , -3 , 0 );
				GetComponent<Rigidbody2D>().velocity = -di * 2f;
			}
		} else if ( gameObject.transform.position.y > -1.5f && 
			gameObject.GetComponent<SpriteRenderer>().color == Color.cyan ) {
			// Cyan waits another second, plays the sound if the SE preference is 1, then heads for
			// the player.
			yield return new WaitForSeconds(1f);
			if ( PlayerPrefs.GetInt ( "SE" ) == 1 ) {
				AudioSource.PlayClipAtPoint ( shot_SE , Vector3.zero , 1f );
			}
			Vector2 di = gameObject.transform.position - player.transform.position;
			GetComponent<Rigidbody2D>().velocity = -di * 2f;
		}

		StartCoroutine ( BossShot_2 () );
	}
}
