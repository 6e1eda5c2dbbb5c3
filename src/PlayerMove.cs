/*
 * Drives the player from pointer drags and trigger contacts. While the button is held, the player
 * follows the pointer's horizontal movement, clamped to local x between -2.2 and 2.2. The Left,
 * Right and Idle animator triggers follow the drag direction and the release. Hits from monsters,
 * bosses and boss shots play a three-step attack cycle with an explosion and an effect at the
 * other object. A missile hit shows a stun marker and sets shock, and dragging stays blocked until
 * shock counts back down; playerPause skips Update entirely.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour {

	/// <summary>
	/// The cast value of this enum is what Awake, Idle, CriticalMove and the special-attack branch
	/// write to the animator's State parameter.
	/// </summary>
	public enum PlayerState
	{
		PlayerState_IDLE = 0,
		PlayerState_RIGHT,
		PlayerState_LEFT,
		PlayerState_ATTCK,
		PlayerState_ATTCK1,
		PlayerState_spAttck,
	}

	// 폭발 이펙트 변수 선언
	public GameObject Explosion;
	// 충돌 이펙트 변수 선언
	public GameObject attckEffect;

	// 연속 공격에 필요한 변수 선언1
	public bool attck;
	// 연속 공격에 필요한 변수 선언2
	public bool attck1;

	public AudioClip hit;
	public AudioClip hitByBoss;
	public AudioClip critical_AC;
	public AudioClip winSound;
	public AudioClip loseSound;

	// 크리티컬 슈트 변수 선언
	public GameObject critical;
	private GameObject critCri;
	public GameObject SpAttck2;
	public GameObject stun;
	private GameObject _stun;
	private int hitSound;
	public bool playerPause;
	// 플레이어 상태 변수 선언 
	private PlayerState state;

	private Animator animator;
	private Vector3 _prePos;
	public float speed = 0.1f;
	private Vector3 _playerPosition;

	private Transform _t;
	/// <summary>
	/// Time left before dragging works again. A missile sets it to 30 frames' worth of deltaTime,
	/// so about 0.5 s at 60 fps.
	/// </summary>
	private float shock;

	void Awake()
	{
		_t = this.transform;
		
		animator = this.GetComponent<Animator> ();
		

		state = PlayerState.PlayerState_IDLE;
		animator.SetInteger ("State",(int) state);
	}



	private bool _bPressed;
	private Vector3 _scrSpace;
	private Vector3 _offset;

	void Update() {

		if(playerPause){
			return;
		}

		if(shock <= 0){
			// 충격시 이동방지
			if (Input.GetMouseButtonDown(0)) {
				
				_prePos = Input.mousePosition;
				_scrSpace = Camera.main.ScreenToWorldPoint(_t.position);
				// The offset is the player position minus the pointer's world point at screen y 0.
				// Later frames add it back, so the player keeps its starting distance from the
				// pointer instead of snapping under it, and its y stays where it was at press
				// time.
				_offset = _t.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 0, _scrSpace.z));
				_bPressed = true;
			}
			
			// Computed every frame, but used only while the button is held.
			Vector3 vDotScrSpace = new Vector3(Input.mousePosition.x, 0, _scrSpace.z);
			Vector3 vPosition = Camera.main.ScreenToWorldPoint(vDotScrSpace) + _offset;
			
			if (_bPressed) {
				if (Input.GetMouseButtonUp(0)) {
					
					_bPressed = false;
					_scrSpace = Vector3.zero;
					_offset = Vector3.zero;
					
					animator.SetTrigger ("Idle");
					state = PlayerState.PlayerState_IDLE;
					return;
				}
				
				
							
				_t.position = vPosition;

				float positionX = Input.mousePosition.x;
				// Only a move of more than one pixel since the last frame changes direction. A
				// move of one pixel or less leaves state unchanged, and the state check keeps a
				// trigger from firing again on every frame of the same drag.
				if(_prePos.x > positionX + 1)
				{
					if(state != PlayerState.PlayerState_LEFT)
					{	
						animator.SetTrigger ("Left");
						state = PlayerState.PlayerState_LEFT;
					}
				}
				else if(_prePos.x < positionX + -1)
				{
					if(state != PlayerState.PlayerState_RIGHT)
					{	
						animator.SetTrigger ("Right");
						state = PlayerState.PlayerState_RIGHT;
					}
				}
				
				
				// The world position is set first, then local x is clamped. For example, a drag to
				// local x 3.0 ends at 2.2.
				_t.localPosition = new Vector3(Mathf.Clamp(_t.localPosition.x, -2.2f, 2.2f), _t.localPosition.y,_t.localPosition.z);
				
				_prePos = Input.mousePosition;
				
				_playerPosition = transform.position;
				
			}

			// The stun marker stays up only while shock is positive.
			if(_stun != null){
				Destroy(_stun);
			}

			// Clears any negative remainder left by the countdown.
			shock = 0.0f;
		}
		else
		{
			// 초조함 변수를 줄인다
			shock -= 1 * Time.deltaTime;
			// 하드키로 조작 방지 하는법
			_prePos = Input.mousePosition;
			
			// The drag anchor is re-taken every stunned frame. When shock ends, the player moves
			// on from where it stands rather than jumping to wherever the pointer went meanwhile.
			_scrSpace = Camera.main.ScreenToWorldPoint(_t.position);
			_offset = _t.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 0, _scrSpace.z));
		}

	}

	public void Idle()
	{
		state = PlayerState.PlayerState_IDLE;
		animator.SetInteger ("State",(int) state);
	
		animator.SetTrigger ("Idle");
		
	}
	
	/// <summary>
	/// Spawns the critical object at the player's x and y 2.2. Its sound plays only when the SE
	/// preference is 1.
	/// </summary>
	public void CriticalShot()
	{
		critCri = Instantiate (critical) as GameObject;
		
		critCri.transform.position = new Vector3(gameObject.transform.position.x, 2.2f, 0f);
		
		if (PlayerPrefs.GetInt ("SE") == 1) {
			AudioSource.PlayClipAtPoint (critical_AC, Vector3.zero, 1f);
			
		}
		
		
	}
	
	/// <summary>
	/// Tweens the object stored by CriticalShot toward (500, 0, 0) over 0.5 s, so CriticalShot must
	/// have run first. It also restores normal time scale and the idle state.
	/// </summary>
	void CriticalMove()
	{
		TweenPosition.Begin (critCri, 0.5f, new Vector3(500f, 0f, 0f));
		Time.timeScale = 1f;
		state = PlayerState.PlayerState_IDLE;
		animator.SetInteger ("State",(int) state);
	}

	public void TimeScale()
	{
		Time.timeScale = 1f;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Values range from 0 to 99, so the value 0 comes up once in 100 hits.
		int hitRandom = Random.Range (0, 100);
		
		if (other.gameObject.layer == LayerMask.NameToLayer ("SpCoin")) {
			GameObject special = Instantiate (SpAttck2) as GameObject;
			special.transform.position = gameObject.transform.position;
			Destroy(other.gameObject);
		}
		
		
		if (other.gameObject.layer == LayerMask.NameToLayer ("Monster") || other.gameObject.layer == LayerMask.NameToLayer ("Boss_Shot") || other.gameObject.layer == LayerMask.NameToLayer ("Boss")) {
			if (PlayerPrefs.GetInt ("SE") == 1) {
				
				AudioSource.PlayClipAtPoint (hit, Vector3.zero);
				
			}
			
			// When this 1-in-100 roll hits below Level 5, nothing happens for this hit: no attack
			// animation and no effects.
			if (hitRandom == 0) {
				
				if (PlayerPrefs.GetInt ("Level") >= 5) {
					state = PlayerState.PlayerState_spAttck;
					animator.SetInteger ("State",(int) state);
					animator.SetTrigger ("SpAttck");
					
					attck = false;
					attck1 = false;
				}			
				
			} else {
				// The two flags cycle through three steps: both false plays Attck, only attck true
				// plays Attck1, both true plays Attck2 and resets them. Four hits in a row play
				// Attck, Attck1, Attck2, Attck.
				if (attck == false && attck1 == false) {
					animator.SetTrigger ("Attck");
					
					GameObject exp = Instantiate (Explosion) as GameObject;
					exp.transform.position = other.gameObject.transform.position;
					
					GameObject effect = Instantiate (attckEffect) as GameObject;
					effect.transform.position = other.gameObject.transform.position;
										
					attck = true;
					
				} else if (attck == true && attck1 == false) {
					animator.SetTrigger ("Attck1");
					
					GameObject exp = Instantiate (Explosion) as GameObject;
					exp.transform.position = other.gameObject.transform.position;
					
					GameObject effect = Instantiate (attckEffect) as GameObject;
					effect.transform.position = other.gameObject.transform.position;
					
					attck1 = true;
					
				} else if (attck == true && attck1 == true) {
					animator.SetTrigger ("Attck2");
					
					GameObject exp = Instantiate (Explosion) as GameObject;
					exp.transform.position = other.gameObject.transform.position;
					
					GameObject effect = Instantiate (attckEffect) as GameObject;
					effect.transform.position = other.gameObject.transform.position;
										
					attck = false;
					attck1 = false;
				}
			}
			
			if (other.gameObject.layer == LayerMask.NameToLayer ("Boss")) {
	
				// Touching a boss forces its animator State back to 0.
				Animator bossAnim = other.GetComponent<Animator>();
				
				bossAnim.SetInteger("State", 0);
				
			}
			
		} else if (other.gameObject.layer == LayerMask.NameToLayer ("Missile")) {
			
			
			// A missile spawns a half-scale stun marker 0.5 above the player and replaces any
			// earlier marker. It also starts the shock countdown that Update waits on.
			GameObject stun1 = Instantiate (stun) as GameObject;
			stun1.transform.position = gameObject.transform.position + new Vector3(0f, 0.5f, 0f);
			stun1.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			if(_stun != null) Destroy(_stun);
			_stun = stun1;
			shock = 30 * Time.deltaTime;
		}
		
	}
	
}
