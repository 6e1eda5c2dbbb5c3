/*
 * Runs a boss fight as a chain of Attck coroutines, each choosing one attack from idleCount,
 * bossPattern and BP and restarting after 0.1 seconds. bossPattern 0 to 6 follow a fixed script of
 * splash rows, a blue phase, a red aimed beam and a descending dive; 7 to 14 pick a random BP that
 * reruns a splash, blue or dive pattern, and 15 ends the fight. Player-layer triggers cost 1 of 5
 * HP. Update watches HP and bossPattern and starts Win once, which shakes the boss, saves progress
 * to PlayerPrefs and shows the win panel.
 */
using UnityEngine;
using System.Collections;

public class Chapter4_Boss : MonoBehaviour {
	
	public GameObject bossShot;
	public GameObject bossShot_R;
	public GameObject bossShot_B;
	public GameObject Splash;
	public GameObject player;
	public GameObject mark;
	public GameObject Mark;
	/// <summary>
	/// Holds the four marks left in a row after the gap column is removed; splash and cleanup loops
	/// read slots 0 to 3, so it needs at least four.
	/// </summary>
	public GameObject[] Mark_Destroy;
	public GameObject[] bossArm;
	public GameObject[] realBossArm;
	
	private STAGE4 state;
	private Animator animator;
	private bool bossAttck;
		
	public AudioClip Splash_SE;
	public AudioClip beam_SE;
	
	public GameObject next;	
	public GameObject win;
	public GameObject hited;
	public GameObject bossDie;
	
	private Vector3 Size;
	
	
	/// <summary>
	/// The scripted patterns wait for this to equal 2; IdleCount raises it and each pattern resets
	/// it to 0.
	/// </summary>
	public int idleCount;
	public int bossPattern;
	/// <summary>
	/// Chosen during bossPattern 7 to 14: 1 and 3 give splash rows, 2 the blue phase, 4 the dive; 0
	/// otherwise.
	/// </summary>
	public int BP;
	/// <summary>
	/// Reset to 5 in Start whatever the inspector holds; each Player-layer trigger removes 1.
	/// </summary>
	public int bossHP;
	public float shotAngle;
	public float shotAngleRate;
	public float shotSpeed;
	/// <summary>
	/// Set as Win begins so Update starts Win only once.
	/// </summary>
	public bool _isWin;
	public float smooth=2.0F;
	
	
	public static bool EndlessOpen = false;
	// Use this for initialization

	void Start () {
		animator= GetComponent<Animator>();
		state= STAGE4.IDLE;
		animator.SetInteger("State",(int) state);	
		bossHP=5;
		_isWin=false;
		StartCoroutine(Attck());
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(bossAttck){state= STAGE4.IDLE;animator.SetInteger("State",(int) state);}
		
		// Keeps the boss at or below y = 3, also snapping x and z to 0 when it rises above.
		if(gameObject.transform.position.y>3)
		{
			gameObject.transform.position=new Vector3(0,3,0);
		}
		
		// End of fight: HP gone, or bossPattern pushed to 50 after the random phase; forcing 50
		// keeps this true on later frames.
		if(bossHP<=0||bossPattern>=50)
		{
			gameObject.transform.position=new Vector3(0,3,0);
			bossPattern=50;
			// Only the first tagged shot found is removed per frame, so many shots clear over
			// several frames.
			if(GameObject.FindGameObjectWithTag("Boss_Shot"))
			{
				Destroy(GameObject.FindGameObjectWithTag("Boss_Shot"));
			}
			if(!_isWin)
			{
				// A pattern still running is stopped and its marks removed, so it cannot
				// overwrite the DIE state or leave marks behind.
				StopAllCoroutines();
				foreach(GameObject m in Mark_Destroy) Destroy(m);
				StartCoroutine(Win());
			}
			
		}
	}
	
	
	void OnTriggerEnter2D(Collider2D other)
	{
		
		int layerNum =other.gameObject.layer;//레이어 넘버
		int Player_LayerNum =LayerMask.NameToLayer("Player");//플레이어 레이어
		
		if(layerNum==Player_LayerNum)
		{
			bossHP-=1;
		}
		
		
	}
	
	IEnumerator Attck()
	{
		
		// && binds tighter than ||, so this reads (idleCount == 2 and bossPattern below 2) or
		// (idleCount at least 2 and BP == 1); most branches below share this shape.
		if(idleCount==2&&bossPattern<2||idleCount>=2&&BP==1)
		{
			
			idleCount=0;
			
			yield return new WaitForSeconds(0.3f);
			state= STAGE4.HALF;
			animator.SetInteger("State",(int) state);
		
			// Integer Random.Range excludes the top, so ran is -2 to 2 and exactly one of the five
			// marks is removed; with ran = 0, marks at -2, -1, 1 and 2 fill slots 0 to 3 and
			// column 0 is the safe gap.
			int ran = Random.Range(-2,3);
			int count=0;
			for(int i=-2; i<3;i++)
			{
				GameObject objects =Instantiate(mark) as GameObject;
				objects.transform.position=new Vector3(i,-3.2f,0);
				if(objects.transform.position.x==ran)
				{
					Destroy(objects);
				}
				
				else
				{
			   		Mark_Destroy[count]=objects;
					count++;
				}
			}
			// The marks give 1 second of warning before splashes land on the same four spots.
			yield return new WaitForSeconds(1.0f);
			
			
			for(int i=0; i<4;i++)
			{
				
				// The sound plays only when the saved SE setting is 1; the splash spawns either
				// way.
				if(PlayerPrefs.GetInt("SE")==1)
			    {
			   	 AudioSource.PlayClipAtPoint(Splash_SE, Vector3.zero, 1.0f);
			    }
				
				
				GameObject obj=Instantiate(Splash) as GameObject;
				obj.transform.position=Mark_Destroy[i].transform.position;
			}
			
			
			yield return new WaitForSeconds(1.0f);
			
			state= STAGE4.IDLE;
			animator.SetInteger("State",(int) state);
			
			for(int i=0; i<4;i++)
			{
				Destroy(Mark_Destroy[i]);
				Mark_Destroy[i]=null;
			}
			
			// Advancing bossPattern moves the script on; in the random phase it counts patterns
			// toward 15.
			bossPattern=bossPattern+1;
		}
		
		else if(idleCount==2 && bossPattern==2||idleCount>=2&&BP==2)
		{
				
			// Blue phase spawns nothing here; it only steps the animator through BLUE1 and BLUE2
			// over 2.8 seconds before being counted.
			yield return new WaitForSeconds(0.3f);
			state= STAGE4.BLUE1;
			animator.SetInteger("State",(int) state);
			yield return new WaitForSeconds(0.5f);
			state= STAGE4.BLUE2;
			animator.SetInteger("State",(int) state);
			yield return new WaitForSeconds(2.0f);
			
			idleCount=0;
			bossPattern=bossPattern+1;
			
		}
		
		else if(idleCount==2&&bossPattern>2&&bossPattern<5||idleCount>=2&&BP==3)
		{
			// Same splash-row pattern as the first branch, used for bossPattern 3 and 4 and for BP
			// 3.
			idleCount=0;
			
			yield return new WaitForSeconds(0.3f);
			state= STAGE4.HALF;
			animator.SetInteger("State",(int) state);
		
			int ran = Random.Range(-2,3);
			int count=0;
			for(int i=-2; i<3;i++)
			{
				GameObject objects =Instantiate(mark) as GameObject;
				objects.transform.position=new Vector3(i,-3.2f,0);
				if(objects.transform.position.x==ran)
				{
					Destroy(objects);
				}
				
				else
				{
			   		Mark_Destroy[count]=objects;
					count++;
				}
			}
			yield return new WaitForSeconds(1.0f);
			
			for(int i=0; i<4;i++)
			{
				
				if(PlayerPrefs.GetInt("SE")==1)
			    {
			   	 AudioSource.PlayClipAtPoint(Splash_SE, Vector3.zero, 1.0f);
			    }
				
				
				GameObject obj=Instantiate(Splash) as GameObject;
				obj.transform.position=Mark_Destroy[i].transform.position;
				
			}
			
			
			yield return new WaitForSeconds(1.0f);
			
			state= STAGE4.IDLE;
			animator.SetInteger("State",(int) state);
			
			
			for(int i=0; i<4;i++)
			{
				Destroy(Mark_Destroy[i]);
			}
			
			idleCount=0;
			
			bossPattern=bossPattern+1;
		}
		
		else if(idleCount==2&&bossPattern==5)
		{
			// Red setup: one mark at a random column; RedAttck aims the red beam by its x and
			// BossAttck destroys it. This branch has no BP form, so it runs only once.
			idleCount=0;
			
			yield return new WaitForSeconds(0.3f);
			int ran = Random.Range(-2,3);
			Mark=Instantiate(mark) as GameObject;
			Mark.transform.position=new Vector3(ran,-3.2f,0);
			yield return new WaitForSeconds(0.5f);
			
			
			state= STAGE4.RED1;
			animator.SetInteger("State",(int) state);
		
			
			idleCount=0;
			bossPattern=bossPattern+1;
		}
		
		else if(idleCount==2&&bossPattern==6||idleCount>=2&&BP==4)
		{
			
			idleCount=0;
			
			int count=0;
			int numClear=0;
			// dir sets the gap's drift, 0 leftward and 1 rightward, while the gap is not against
			// an edge.
			int dir=Random.Range(0,2);
			
			state= STAGE4.DIVE;
			animator.SetInteger("State",(int) state);
			
			yield return new WaitForSeconds(1.0f);
			// Five rows follow, each one unit lower than the last: y = 1.8, 0.8, -0.2, -1.2, -2.2,
			// each with one gap column.
			int ran = Random.Range(-2,3);

			for(int i=-2; i<3;i++)
			{
				GameObject objects =Instantiate(mark) as GameObject;
				objects.transform.position=new Vector3(i,1.8f-numClear,0);
				
				if(objects.transform.position.x==ran)
				{
					Destroy(objects);
				}
				
				else
				{
			   		Mark_Destroy[count]=objects;
					count++;
				}
			}
			// Each row gives 0.5 seconds of warning, splashes its four marks, and clears them 0.3
			// seconds later.
			yield return new WaitForSeconds(0.5f);
			
			for(int i=0; i<4;i++)
			{
				
				if(PlayerPrefs.GetInt("SE")==1)
			    {
			   	 AudioSource.PlayClipAtPoint(Splash_SE, Vector3.zero, 1.0f);
			    }
				
				
				GameObject obj=Instantiate(Splash) as GameObject;
				obj.transform.position=Mark_Destroy[i].transform.position;
				
			}
			
			yield return new WaitForSeconds(0.3f);
			
			
			for(int i=0; i<4;i++)
			{
				Destroy(Mark_Destroy[i]);
				Mark_Destroy[i]=null;
			}
			
			numClear+=1;	
			count=0;
			// Shifts the gap one column for the next row, bouncing off the edges: with ran = 1 and
			// dir = 0 the gaps run 1, 0, -1, -2, then -1 with dir flipped to 1.
			if(ran==-2)
			{
				ran+=1;
				dir=1;
			}
			else if(ran==2)
			{
				ran-=1;
				dir=0;
			}
			else if(dir==0)
			{
				ran-=1;
			}
			else
			{
				ran+=1;
			}
			
			for(int i=-2; i<3;i++)
			{
				GameObject objects =Instantiate(mark) as GameObject;
				objects.transform.position=new Vector3(i,1.8f-numClear,0);
				if(objects.transform.position.x==ran)
				{
					Destroy(objects);
				}
				
				else
				{
			   		Mark_Destroy[count]=objects;
					count++;
				}
			}
			yield return new WaitForSeconds(0.5f);
			
			for(int i=0; i<4;i++)
			{
				
				if(PlayerPrefs.GetInt("SE")==1)
			    {
			   	 AudioSource.PlayClipAtPoint(Splash_SE, Vector3.zero, 1.0f);
			    }
				
				
				GameObject obj=Instantiate(Splash) as GameObject;
				obj.transform.position=Mark_Destroy[i].transform.position;
				
			}
			
			yield return new WaitForSeconds(0.3f);
			
			for(int i=0; i<4;i++)
			{
				Destroy(Mark_Destroy[i]);
			}
			
			numClear+=1;
			count=0;
			if(ran==-2)
			{
				ran+=1;
				dir=1;
			}
			else if(ran==2)
			{
				ran-=1;
				dir=0;
			}
			else if(dir==0)
			{
				ran-=1;
			}
			else
			{
				ran+=1;
			}
			
			for(int i=-2; i<3;i++)
			{
				GameObject objects =Instantiate(mark) as GameObject;
				objects.transform.position=new Vector3(i,1.8f-numClear,0);
				if(objects.transform.position.x==ran)
				{
					Destroy(objects);
				}
				
				else
				{
			   		Mark_Destroy[count]=objects;
					count++;
				}
			}
			yield return new WaitForSeconds(0.5f);
			for(int i=0; i<4;i++)
			{
				
				if(PlayerPrefs.GetInt("SE")==1)
			    {
			   	 AudioSource.PlayClipAtPoint(Splash_SE, Vector3.zero, 1.0f);
			    }
				
				
				GameObject obj=Instantiate(Splash) as GameObject;
				obj.transform.position=Mark_Destroy[i].transform.position;
				
			}
			yield return new WaitForSeconds(0.3f);
			for(int i=0; i<4;i++)
			{
				Destroy(Mark_Destroy[i]);
			}
			
			numClear+=1;
			count=0;
			if(ran==-2)
			{
				ran+=1;
				dir=1;
			}
			else if(ran==2)
			{
				ran-=1;
				dir=0;
			}
			else if(dir==0)
			{
				ran-=1;
			}
			else
			{
				ran+=1;
			}
			
			for(int i=-2; i<3;i++)
			{
				GameObject objects =Instantiate(mark) as GameObject;
				objects.transform.position=new Vector3(i,1.8f-numClear,0);
				if(objects.transform.position.x==ran)
				{
					Destroy(objects);
				}
				
				else
				{
			   		Mark_Destroy[count]=objects;
					count++;
				}
			}
			yield return new WaitForSeconds(0.5f);
			for(int i=0; i<4;i++)
			{
				
				if(PlayerPrefs.GetInt("SE")==1)
			    {
			   	 AudioSource.PlayClipAtPoint(Splash_SE, Vector3.zero, 1.0f);
			    }
				
				
				GameObject obj=Instantiate(Splash) as GameObject;
				obj.transform.position=Mark_Destroy[i].transform.position;
				
			}
			yield return new WaitForSeconds(0.3f);
			for(int i=0; i<4;i++)
			{
				Destroy(Mark_Destroy[i]);
			}
			
			numClear+=1;	
			count=0;
			if(ran==-2)
			{
				ran+=1;
				dir=1;
			}
			else if(ran==2)
			{
				ran-=1;
				dir=0;
			}
			else if(dir==0)
			{
				ran-=1;
			}
			else
			{
				ran+=1;
			}
			
			for(int i=-2; i<3;i++)
			{
				GameObject objects =Instantiate(mark) as GameObject;
				// Fifth and lowest row, at y = -2.2.
				objects.transform.position=new Vector3(i,1.8f-numClear,0);
				if(objects.transform.position.x==ran)
				{
					Destroy(objects);
				}
				
				else
				{
			   		Mark_Destroy[count]=objects;
					count++;
				}
			}
			yield return new WaitForSeconds(0.5f);
			for(int i=0; i<4;i++)
			{
				
				if(PlayerPrefs.GetInt("SE")==1)
			    {
			   	 AudioSource.PlayClipAtPoint(Splash_SE, Vector3.zero, 1.0f);
			    }
				
				
				GameObject obj=Instantiate(Splash) as GameObject;
				obj.transform.position=Mark_Destroy[i].transform.position;
				
			}
			yield return new WaitForSeconds(0.3f);
			for(int i=0; i<4;i++)
			{
				Destroy(Mark_Destroy[i]);
			}
			
			// Row counters, animator and idleCount return to their starting values before the
			// pattern is counted.
			numClear=0;
			count=0;
			
			state= STAGE4.IDLE;
			animator.SetInteger("State",(int) state);
			idleCount=0;
			bossPattern=bossPattern+1;
		}
		
		else if(bossPattern>=7 && bossPattern<=15)
		{
			// Random phase: after 0.8 seconds BP becomes 1 to 4 and idleCount is forced to 2, so
			// the next Attck runs that pattern without waiting for IdleCount.
			yield return new WaitForSeconds(0.3f);
			BP = Random.Range(1,5);
			yield return new WaitForSeconds(0.5f);
			idleCount=2;
			// At 15, eight random patterns have run; bossPattern jumps to 50 so Update starts Win,
			// and StopAllCoroutines stops this chain.
			if(bossPattern==15)
			{
				BP=0;
				bossPattern=50;
				StopAllCoroutines();
			}
		}
		
		
		// When no branch matches, as while idleCount is still below 2, this simply polls again
		// every 0.1 seconds.
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(Attck());
	}
	
	IEnumerator Win()
	{
		DestroyZone.instance.setState=1;
		// Set before the first yield, and StartCoroutine runs Win up to that yield at once, so the
		// next Update neither restarts Win nor stops it.
		_isWin=true;
				
		gameObject.transform.position=new Vector3(0, 3, 0);
		
		float deltaTime =0.0f;
		
		state= STAGE4.DIE;
		animator.SetInteger("State",(int) state);

		// For 0.5 seconds the boss jitters up to 1 unit around (0, 3) and snaps back after each
		// frame.
		while(deltaTime<0.5f)
		{
			deltaTime+=Time.deltaTime;
			
			gameObject.transform.position=new Vector3(0, 3, 0);
			Vector3 pos= Vector3.zero;
			
			
			pos.x= Random.Range(-1.0f,1.0f);
			pos.y= Random.Range(-1.0f,1.0f);
			
			gameObject.transform.position+=pos;
			
			
			
			yield return new WaitForEndOfFrame();
			gameObject.transform.position=new Vector3(0, 3, 0);
		}
		yield return new WaitForSeconds(3.0f);
		
		
		GameObject.Find("Player_BS").GetComponent<PlayerMove>().enabled = false;
		GameObject.Find("SuppoterPos1").GetComponent<BoxCollider>().enabled = false;
	
		DestroyZone.instance.Exp();	
		// The score text shows _score times 10, so 42 is written as "420".
		DestroyZone.instance.winScore.text=""+ (DestroyZone.instance._score*10);
		
		if(GameObject.FindGameObjectWithTag("Enemy"))
		{
			Destroy(GameObject.FindGameObjectWithTag("Enemy"));
		}
		
		// From stage 9 on, a higher chapter is saved with Stage set to 9; otherwise clearing the
		// furthest saved stage unlocks the next, so stage 3 with saved Stage 3 stores 4, and
		// replaying an earlier stage changes nothing.
		if(DestroyZone.instance._stage>=9)
		{
			if(DestroyZone.instance._chapter>PlayerPrefs.GetInt("Chapter"))
			{
				PlayerPrefs.SetInt("Chapter",DestroyZone.instance._chapter);
				
				PlayerPrefs.SetInt("Stage",9);
			}
		}
		
		else if(DestroyZone.instance._stage==PlayerPrefs.GetInt("Stage"))
		{
			PlayerPrefs.SetInt("Stage",DestroyZone.instance._stage+1);
		}
		win.SetActive(true);
		PlayerPrefs.SetInt("MUHAN",1);
		Destroy(gameObject);
	}
	
	
	/// <summary>
	/// Shakes the camera for shakeTime seconds with x and y offsets up to shakeSense, returning it
	/// to (0, 0, -10) after each frame.
	/// </summary>
	IEnumerator DieProcess(float shakeTime, float shakeSense)
	{
		float deltaTime =0.0f;
		
		while(deltaTime<shakeTime)
		{
			deltaTime+=Time.deltaTime;
			
			Camera.main.transform.position=new Vector3(0,0,-10);
			Vector3 pos= Vector3.zero;
			
			
			pos.x= Random.Range(-shakeSense,shakeSense);
			pos.y= Random.Range(-shakeSense,shakeSense);
			
			Camera.main.transform.position+=pos;
			
			
			
			yield return new WaitForEndOfFrame();
			Camera.main.transform.position=new Vector3(0,0,-10);
		}
	}
	
	public void RedAttck()
	{
		
		if(PlayerPrefs.GetInt("SE")==1&&PlayerPrefs.GetInt("SE")==1)
		{
			AudioSource.PlayClipAtPoint(beam_SE, Vector3.zero, 1.0f);
		}
		
		bossShot_R.SetActive(true);
		// The angle comes from the mark's whole-number x: -2 gives -15 degrees, 0 gives 1, 2 gives
		// 17; any other x keeps the previous rotation.
		if(Mark.transform.position.x==-2)
		{
			bossShot_R.transform.eulerAngles= new Vector3(0,0,-15);
		}
		else if(Mark.transform.position.x==-1)
		{
			bossShot_R.transform.eulerAngles= new Vector3(0,0,-7);
		}
		else if(Mark.transform.position.x==0)
		{
			bossShot_R.transform.eulerAngles= new Vector3(0,0,1);
		}
		else if(Mark.transform.position.x==1)
		{
			bossShot_R.transform.eulerAngles= new Vector3(0,0,10);
		}
		else if(Mark.transform.position.x==2)
		{
			bossShot_R.transform.eulerAngles= new Vector3(0,0,17);
		}
		bossShot_R.transform.localScale= new Vector3(1,1,1);
			
	}
	public void BlueAttck()
	{
		bossShot_B.SetActive(true);
		// After a red pattern its end event has destroyed Mark; the beam then keeps its last aim.
		if(Mark==null) return;
	 // Same table as RedAttck except that x = 1 gives 9 degrees instead of 10.
	 if(Mark.transform.position.x==-2)
		{
				
		bossShot_B.transform.eulerAngles= new Vector3(0,0,-15);
		}
		else if(Mark.transform.position.x==-1)
		{
			bossShot_B.transform.eulerAngles= new Vector3(0,0,-7);
		}
		
	else if(Mark.transform.position.x==0)
		{
			bossShot_B.transform.eulerAngles= new Vector3(0,0,1);
		}
		else if(Mark.transform.position.x==1)
		{
			bossShot_B.transform.eulerAngles= new Vector3(0,0,9);
		}
		else if(Mark.transform.position.x==2)
		{
			bossShot_B.transform.eulerAngles= new Vector3(0,0,17);
		}
		bossShot_B.transform.localScale= new Vector3(1,1,1);
	}
	
	
	void BossAttck()
	{
		// Ends the red attack: removes the aim mark, hides the red beam and returns the animator
		// to IDLE.
		Destroy(Mark);
		bossShot_R.SetActive(false);
		state= STAGE4.IDLE;
		animator.SetInteger("State",(int) state);		
	}
	
	public void Idle()
	{
		state= STAGE4.IDLE;
		animator.SetInteger("State",(int) state);
		
	}
	
	void IdleCount()
	{
		// Each call brings the scripted patterns one step closer to the idleCount of 2 they wait
		// for.
		idleCount++;
	}
}
