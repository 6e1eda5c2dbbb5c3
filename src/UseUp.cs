/*
 * Runs the effects of a played card. Start parks it at the origin with a spawned visual effect,
 * and Update plays per-card behavior chosen by the object's name. Card_025 releases three rising
 * weapons one interval apart and then removes itself, while Card_011 keeps its effect fixed to the
 * card. The public methods are called from outside to count repeats, freeze or restore respawn
 * points and enemies, spawn one shield per filled supporter slot, or destroy the card together
 * with its effect.
 */
using UnityEngine;
using System;

public class UseUp : MonoBehaviour {
	
	public int useType =1;
	/// <summary>
	/// Column of the next Card_025 weapon. It steps through -2, 0 and 2, and the value 4 reached
	/// after the third spawn ends the card.
	/// </summary>
	private int x=-2;
	private int _repeat;
	
	private float interval;
	public float intervalMax;
	
	public GameObject weapon;
	public GameObject[] enemys;
	public GameObject[] respawns;
	
	public GameObject effect;
	
	public AudioClip shelid;
    private bool shelid1;
    private bool shelid2;
    private bool shelid3;
    private bool shelid4;
    private bool shelid5;

	// Use this for initialization
	void Start () {
        // in case it has Collider2D
        if(gameObject.GetComponent<Collider2D>())
        {
            // A disabled collider stops the card from registering collisions.
            gameObject.GetComponent<Collider2D>().enabled = false;
        }
        // set local scale
        gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        // set position
        gameObject.transform.position = new Vector3(0f, 0f, 0f);
		
		respawns = GameObject.FindGameObjectsWithTag("Respawn");
		GameObject ef = Instantiate(effect) as GameObject;
		ef.transform.position = gameObject.transform.position;
		// From here on, effect refers to the spawned instance rather than the prefab, so
		// Destroy(effect) removes the visible copy.
		effect = ef;
        if (gameObject.name.Contains("Card_011"))
        {
            // set bool isCheerLeader = true
            PlayerState.instance._isCheerLeader = true;
            
        }
    }
	
	// Update is called once per frame
	public void Update () {
		// Refreshed each frame; the FairyOfTimeX methods act on this snapshot.
		enemys = GameObject.FindGameObjectsWithTag("Enemy");
        // 時の妖精
        if (gameObject.name.Contains("Card_025"))
        {
            interval += Time.deltaTime;
            // Checked before the interval test, so after the third weapon the card is destroyed on
            // the next frame regardless of interval.
            if(x>2)
            {
                Destroy(gameObject);
                Destroy(effect);
            }
            else if(interval>intervalMax)
            {
                GameObject weapons = Instantiate(weapon) as GameObject;
                weapons.transform.position = new Vector3(x,-10,0);
                // The tween carries the weapon from y = -10 up to y = 15 in its column.
                weapons.GetComponent<TweenPosition>().from = new Vector3(x,-10,0);
                weapons.GetComponent<TweenPosition>().to = new Vector3(x,15,0);
                x += 2;
                interval = 0;
                if(weapons.transform.position.y>=8)
                {
                    Destroy(weapons);
                }
            }
        }
        else if (gameObject.name.Contains("Card_011"))
        {
            effect.transform.position = gameObject.transform.position;
            effect.transform.localScale = gameObject.transform.localScale;
        }
        
	}

    // 鏡の記録
	public void Repeat()
	{
		// Counts calls. With useType 1 the third call destroys the card and its effect; with
		// useType 2 the third call starts its exit tweens.
		_repeat++;
		if(useType == 1)
		{
			if(_repeat ==1)
			{
				
			}
			else if(_repeat == 3)
			{
				Destroy(gameObject);
				Destroy(effect);
			}
		}
		else if(useType == 2)
		{
			if(_repeat == 3)
			{
				gameObject.GetComponent<TweenPosition>().enabled = true;
				gameObject.GetComponent<TweenScale>().enabled = true;
			}
		}
		
		
	}
	
	public void FairyOfTime()
	{
		foreach(GameObject respawn in respawns)
		{
			// Deactivated objects stay in respawns, so FairyOfTimeStop can reactivate the same
			// set.
			respawn.SetActive(false);
		}
	}
	public void FairyOfTimeX()
	{
		foreach(GameObject enemy in enemys)
		{
			// Uses the enemy list from the latest Update; enemies spawned after it are not
			// affected.
			enemy.GetComponent<Enemymanager>().enabled = false;
		}
	}
	public void FairyOfTimeStop()
	{
		foreach(GameObject respawn in respawns)
		{
			respawn.SetActive(true);
		}
	}
	public void FairyOfTimeStopX()
	{
		foreach(GameObject enemy in enemys)
		{
			enemy.GetComponent<Enemymanager>().enabled = true;
		}
	}
	
    // 錬金術師
	public void Alchemist()
	{
		if(PlayerPrefs.GetInt("SE") == 1)
		{
			AudioSource.PlayClipAtPoint(shelid,new Vector3(0,0,0), 1f);
		}
		// Each of the five slots on SuppoterPos1 maps to a shield column at x = -2, -1, 0, 1 or 2,
		// with y = -3. A slot holding a Card_021 clone gets no shield.
		if(GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos1!=null)
		{
            // The shelid flags limit each slot to one shield per card instance, however often
            // Alchemist is called.
            if (!shelid1 && GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos1.name != "Card_021(Clone)")
            {
                GameObject weapons = Instantiate(weapon) as GameObject;
                weapons.transform.position = new Vector3(-2, -3, 0);
                shelid1 = true;
            }
           
		}
		if(GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos2!=null)
		{
            if (!shelid2 && GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos2.name != "Card_021(Clone)")
            {
                GameObject weapons = Instantiate(weapon) as GameObject;
                weapons.transform.position = new Vector3(-1f, -3f, 0);
                shelid2 = true;
            }
        }
		if(GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos3!=null)
		{
            if (!shelid3 && GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos3.name != "Card_021(Clone)")
            {
                GameObject weapons = Instantiate(weapon) as GameObject;
                weapons.transform.position = new Vector3(0, -3, 0);
                shelid3 = true;
            }
        }
		if(GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos4!=null)
		{
            if (!shelid4 && GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos4.name != "Card_021(Clone)")
            {
                GameObject weapons = Instantiate(weapon) as GameObject;
                weapons.transform.position = new Vector3(1f, -3f, 0);
                shelid4 = true;
            }
        }
		if(GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos5!=null)
		{
            
            if (!shelid5 && GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos5.name != "Card_021(Clone)")
            {
                GameObject weapons = Instantiate(weapon) as GameObject;
                weapons.transform.position = new Vector3(2f, -3f, 0);
                shelid5 = true;
            }
        }
		
	}

	public void DestroyGameobject()
	{
		Destroy(gameObject);
		Destroy(effect);
	}
}
