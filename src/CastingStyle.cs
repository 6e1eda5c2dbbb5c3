/*
 * Drives an attacking supporter. Its Animator is switched on once _delayTime has passed since the
 * last Casting, or every frame when animationType is 2, and OffAnimator switches it off again.
 * Casting plays the attack sound when SE is on, spawns magicRune copies at random spots and resets
 * the timer. Monster contacts knock the monster up, shake this object and cost one hp; at zero hp
 * it leaves a death effect and is destroyed. Card_017 objects also set PlayerState._isSuperStar on
 * Start and clear it on death.
 */
using UnityEngine;
using System.Collections;

public class CastingStyle : MonoBehaviour {
	
	public int hp = 1;
	
	private float _time;
	/// <summary>
	/// Seconds that must pass after the last Casting before Update turns the Animator back on.
	/// </summary>
	public float _delayTime;
	
	public int animationType = 1;
	
	public int magicRuneCount;
	
	public GameObject magicRune;
	
	public GameObject SuppoterDeathEffect;
	
	public bool isRanSC;
	public float si;

	public AudioClip AttckSound;
	// Use this for initialization
	void Start () {
		_time = 0f;

		if (gameObject.name.Contains ("Card_017")) {
			PlayerState.instance._isSuperStar = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		_time += Time.deltaTime;
		
		// Destroy takes effect at the end of the frame, so the rest of this Update still runs.
		if(hp <= 0)
		{
			if (gameObject.name.Contains ("Card_017")) {
				GameObject copy = Instantiate (SuppoterDeathEffect) as GameObject;
				copy.transform.position = gameObject.transform.position;
				PlayerState.instance._isSuperStar = false;
				Destroy (gameObject);
			}
			else if(gameObject.name != "Card_017")
			{
				GameObject copy = Instantiate(SuppoterDeathEffect) as GameObject;
				copy.transform.position = gameObject.transform.position;
				Destroy(gameObject);
			}
		}
		
		// With animationType 2 the Animator is re-enabled every frame, so OffAnimator only stops
		// it until the next Update.
		if(animationType == 2)
		{
			gameObject.GetComponent<Animator>().enabled = true;
			return;
		}
		
		if(_time >= _delayTime)
		{
			gameObject.GetComponent<Animator>().enabled = true;
		}
	}
	
	// 공격
	public void Casting()
	{
		// SE is the effect-sound setting kept by SoundManager; only the value 1 plays the sound.
		if(PlayerPrefs.GetInt("SE")==1)
			AudioSource.PlayClipAtPoint(AttckSound, Vector3.zero);
		if(gameObject.name.Contains("Card_031"))
		{
			StartCoroutine(Line());
		}
		// isRanSC gives each rune a random scale between 0.3 and 0.5; otherwise every rune uses
		// si.
		if(isRanSC)
		{
			for(int i = 0; i < magicRuneCount; i++)
			{
				float xp = Random.Range(-2f, 2f);
				float yp = Random.Range(0f, 4f);
				float sc = Random.Range(0.3f, 0.5f);
				
				GameObject copy = Instantiate(magicRune) as GameObject;
				copy.transform.position =  new Vector2(xp, yp);
				copy.transform.localScale = new Vector2(sc,sc);
			}
		}
		else if(isRanSC == false)
		{
			for(int i = 0; i < magicRuneCount; i++)
			{
				float xp = Random.Range(-2f, 2f);
				float yp = Random.Range(0f, 4f);
				
				GameObject copy = Instantiate(magicRune) as GameObject;
				copy.transform.position =  new Vector2(xp, yp);
				copy.transform.localScale = new Vector2(si,si);
			}
		}

		
		// Resetting the timer restarts the _delayTime wait before Update re-enables the Animator.
		_time = 0f;
	}

	/// <summary>
	/// Builds a horizontal row of five runes at one random height, spreading out from x 0: the
	/// centre after 0.1 s, x ±1 after 0.5 s more and x ±2 after another 0.5 s.
	/// </summary>
	IEnumerator Line()
	{
		yield return new WaitForSeconds(0.1f);
		float xp = 0;
		float yp = Random.Range(0f, 4f);
		
		GameObject copy = Instantiate(magicRune) as GameObject;
		copy.transform.position =  new Vector2(xp, yp);
		copy.transform.localScale = new Vector2(si,si);
		yield return new WaitForSeconds(0.5f);

		GameObject copy2 = Instantiate(magicRune) as GameObject;
		GameObject copy3 = Instantiate(magicRune) as GameObject;
		copy2.transform.position =  new Vector2(xp+1, yp);
		copy2.transform.localScale = new Vector2(si,si);

		copy3.transform.position =  new Vector2(xp-1, yp);
		copy3.transform.localScale = new Vector2(si,si);

		yield return new WaitForSeconds(0.5f);
		GameObject copy4 = Instantiate(magicRune) as GameObject;
		GameObject copy5 = Instantiate(magicRune) as GameObject;
		copy4.transform.position =  new Vector2(xp+2, yp);
		copy4.transform.localScale = new Vector2(si,si);
		copy5.transform.position =  new Vector2(xp-2, yp);
		copy5.transform.localScale = new Vector2(si,si);
		yield return null;
	}

	// 비공격 상태 전환 ( = 공격시 나타나는 이펙트 비우기 )
	public void OffAnimator()
	{
		gameObject.GetComponent<Animator>().enabled = false;
	}
	
	/// <summary>
	/// Below half the maximum, half the maximum is added; otherwise defence is set to the full
	/// maximum. With a maximum of 100, a current value of 30 becomes 80, and a current value of 60
	/// becomes 100.
	/// </summary>
	public void Heal ()
	{
		if(DestroyZone.instance.cur_defencePoint < DestroyZone.instance._defencePoint * 0.5f)
		{
			DestroyZone.instance.cur_defencePoint += DestroyZone.instance._defencePoint * 0.5f;
		}
		else 
		{
			DestroyZone.instance.cur_defencePoint = DestroyZone.instance._defencePoint;
		}
	}


	// 몬스터 닿을 경우 반응
	void OnTriggerEnter2D(Collider2D other)
	{

		int layer = other.gameObject.layer;
		if(layer == LayerMask.NameToLayer("Monster"))
		{

           	other.rigidbody2D.AddForce(new Vector2(0, 50f), ForceMode2D.Impulse);

			// Shake and the hp loss happen on each Monster contact, so several contacts can start
			// overlapping shakes.
			StartCoroutine(Shake(0.3f, 0.3f));
			hp--;
		}
	}

	private IEnumerator Shake(float shakeTime, float shakeSense)
	{
		float deltaTime = 0f;
		// The position at the start is restored after each frame, so the random offsets never
		// build up, even when shakes overlap.
		Vector3 old = gameObject.transform.localPosition;

		while(deltaTime < shakeTime)
		{
			deltaTime += Time.deltaTime;
			Vector3 pos = Vector3.zero;
			pos.x = Random.Range(-shakeSense, shakeSense);
			pos.y = Random.Range(-shakeSense, shakeSense);
			gameObject.transform.localPosition += pos;
			yield return new WaitForEndOfFrame();
			gameObject.transform.localPosition = old;
		}
	}
}
