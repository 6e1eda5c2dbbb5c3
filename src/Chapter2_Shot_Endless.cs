/*
 * Drives one boss projectile whose colour decides its behaviour. The colour is set from the prefab
 * name on spawn, and the boss may recolour it later. A one-second coroutine keeps re-aiming it
 * while it stays above y = -1.5: red shots head for a floor point and cyan shots for the player.
 * On touching the player, red shots fly back toward the boss, while cyan shots cost a defence
 * point and are destroyed.
 */
using UnityEngine;
using System.Collections;

public class Chapter2_Shot_Endless : MonoBehaviour {

	public GameObject boss;
	public GameObject player;
	public GameObject Die;
	public Animator animator;
	public AudioClip shot_SE;
	int color;
	// Use this for initialization
	void Start () {
		// Relies on objects named Boss02(Clone) and Player_BS existing when the shot spawns.
		boss = GameObject.Find ("Boss02(Clone)");
		player = GameObject.Find ("Player_BS");
		animator = boss.GetComponent<Chapter2_Boss_Endless> ().animator;
		color = Random.Range (0, 2);
		if (this.gameObject.name.Contains ("boss02_object_1_Endless(Clone)")) {
			if (color == 0) {
				this.gameObject.GetComponent<SpriteRenderer> ().color = Color.red;
			} else {
				this.gameObject.GetComponent<SpriteRenderer> ().color = Color.cyan;
			}
		} else if (this.gameObject.name.Contains ("boss02_object_2_Endless(Clone)")) {
			this.gameObject.GetComponent<SpriteRenderer> ().color = Color.red;
		} else if (this.gameObject.name.Contains ("boss02_object_3_Endless(Clone)")) {
			this.gameObject.GetComponent<SpriteRenderer> ().color = Color.cyan;
		} else if (this.gameObject.name.Contains ("boss02_object_4_Endless(Clone)")) {
		}
		StartCoroutine (BossShot_2 ());
	}
	void Update()
	{
		// Shots are removed once they leave the band from y -5.5 to 5.5.
		if (this.gameObject.transform.position.y >= 5.5f || 
				this.gameObject.transform.position.y <= -5.5f) {
			Destroy(this.gameObject);
		}
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		int otherLayer = other.gameObject.layer;
		if (otherLayer == LayerMask.NameToLayer ("Player"))
		{
						if(this.gameObject.GetComponent<SpriteRenderer> ().color == Color.red)
						{
							// The velocity is three times the offset back to the boss, so farther
							// shots return faster. The Vector2 conversion drops z.
							Vector2 dis = this.gameObject.transform.position - boss.transform.position;
							this.rigidbody2D.velocity =  -dis * 3f;
						}else if(this.gameObject.GetComponent<SpriteRenderer> ().color == Color.cyan)
						{
							DestroyZone_Endless.instance.cur_defencePoint--;
							GameObject obj = Instantiate (Die) as GameObject;
							obj.transform.position = this.gameObject.transform.position;
							Destroy(this.gameObject);
						}
		}
	}
	/// <summary>
	/// Flips between red and cyan every 0.5 s while above y = -1.5, restarting itself each time.
	/// </summary>
	IEnumerator BossShot()
	{
		yield return new WaitForSeconds (0.5f);
		if (this.gameObject.transform.position.y > -1.5f && this.gameObject.GetComponent<SpriteRenderer> ().color == Color.red) {
			this.gameObject.GetComponent<SpriteRenderer>().color = Color.cyan;
		}else if(this.gameObject.transform.position.y > -1.5f && this.gameObject.GetComponent<SpriteRenderer> ().color == Color.cyan)
		{
			this.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
		}
		StartCoroutine (BossShot ());
	}
	IEnumerator BossShot_2()
	{
		yield return new WaitForSeconds (1f);
		// Red shots widen their collider to radius 0.9 and aim at one of five points at y -3, with
		// x from -2 to 2. The velocity is twice the gap: from (0, 2) to (0, -3) it gives (0, -10).
		if (this.gameObject.transform.position.y > -1.5f && this.gameObject.GetComponent<SpriteRenderer> ().color == Color.red) {
			this.gameObject.GetComponent<CircleCollider2D>().radius = 0.9f;
			// Random.Range with ints excludes the upper bound, so ran is 0 to 4, one target each.
			int ran = Random.Range(0,5);
			if(ran == 0)
			{
				Vector2 dis = this.gameObject.transform.position - new Vector3(-2f,-3,0);
				this.rigidbody2D.velocity =  -dis * 2f;
			}else if(ran == 1)
			{
				Vector2 dis = this.gameObject.transform.position - new Vector3(-1f,-3,0);
				this.rigidbody2D.velocity =  -dis * 2f;
			}else if(ran == 2)
			{
				Vector2 dis = this.gameObject.transform.position - new Vector3(0f,-3,0);
				this.rigidbody2D.velocity =  -dis * 2f;
			}else if(ran == 3)
			{
				Vector2 dis = this.gameObject.transform.position - new Vector3(1f,-3,0);
				this.rigidbody2D.velocity =  -dis * 2f;
			}else if(ran == 4)
			{
				Vector2 dis = this.gameObject.transform.position - new Vector3(2f,-3,0);
				this.rigidbody2D.velocity =  -dis * 2f;
			}
		}else if(this.gameObject.transform.position.y > -1.5f && this.gameObject.GetComponent<SpriteRenderer> ().color == Color.cyan)
		{
			// After an extra second, cyan shots play the sound if the SE preference is 1 and aim
			// at the player's current position with twice the gap as velocity.
			yield return new WaitForSeconds (1f);
			if(PlayerPrefs.GetInt("SE") == 1)
			{
				AudioSource.PlayClipAtPoint(shot_SE, Vector3.zero, 1);
			}
			Vector2 dis =  this.gameObject.transform.position - player.transform.position;
			this.rigidbody2D.velocity =  -dis * 2f;
		}
		StartCoroutine (BossShot_2 ());
	}
}
