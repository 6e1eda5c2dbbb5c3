/*
 * Counts down a start delay, then adds up play time until it reaches the spawn time, and then runs
 * a single coroutine. That coroutine shows a warning, clears the occupied supporter slots held by
 * the SuppoterDB on "SuppoterPos1" with a death effect each, disables that object's collider and
 * finally activates the boss. The warning's sound follows the "SE" preference, which is read once
 * in Start.
 */
using UnityEngine;
using System.Collections;

public class BossSpawn : MonoBehaviour {
    public GameObject Boss; //보스로딩
    public GameObject bossWarning; //경고창
    public float _SpawnTime = 0f; //나올시간
    /// <summary>
    /// While this is positive, Update only subtracts frame time from it, and _Time starts growing
    /// only once it is at or below zero.
    /// </summary>
    public float StartDeilay; //1스테이지때 넣엉
    public GameObject SuppoterDeath_EF;

    /// <summary>
    /// Set right after the coroutine starts, so it runs only once even though the time condition
    /// stays true on every later frame.
    /// </summary>
    private bool _checkOne = false; //이펙트 한번만 발사하기위해
    private float _Time = 0f; //플레이중 흐른시간
	// Use this for initialization
	void Start () { 
        
    // Only a stored value of exactly 1 enables the warning sound; a missing key reads as 0, so the
    // sound stays off.
    if(PlayerPrefs.GetInt("SE") == 1)
        { bossWarning.GetComponent<AudioSource>().enabled = true; }
    else
        { bossWarning.GetComponent<AudioSource>().enabled = false; }
	} 
    
	// Update is called once per frame
	void Update () {

        if (StartDeilay <= 0)
        {
            _Time += 1.0f * Time.deltaTime;

            // Example: with StartDeilay 2 and _SpawnTime 30, the coroutine starts about 32 seconds
            // into the scene.
            if (_Time >= _SpawnTime && !_checkOne)
            {
                StartCoroutine(Boss_Spawn());
                _checkOne = true;

            }
        }
        else StartDeilay -= Time.deltaTime;
	}

    IEnumerator Boss_Spawn()
    {
        bossWarning.SetActive(true);
        yield return new WaitForSeconds(4f);

        // Each of the five slots is checked on its own: an empty slot is skipped, and an occupied
        // one gets a death effect at its position and is then destroyed.
        if (GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos1 != null)
        {
            GameObject appear = Instantiate(SuppoterDeath_EF) as GameObject;
            appear.transform.position = GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos1.transform.position;
            Destroy(GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos1);

        }
        if (GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos2 != null)
        {
            GameObject appear = Instantiate(SuppoterDeath_EF) as GameObject;
            appear.transform.position = GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos2.transform.position;
            Destroy(GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos2);
        }
        if (GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos3 != null)
        {
            GameObject appear = Instantiate(SuppoterDeath_EF) as GameObject;
            appear.transform.position = GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos3.transform.position;
            Destroy(GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos3);

        }
        if (GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos4 != null)
        {
            GameObject appear = Instantiate(SuppoterDeath_EF) as GameObject;
            appear.transform.position = GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos4.transform.position;
            Destroy(GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos4);

        }
        if (GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos5 != null)
        {
            GameObject appear = Instantiate(SuppoterDeath_EF) as GameObject;
            appear.transform.position = GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos5.transform.position;
            Destroy(GameObject.Find("SuppoterPos1").GetComponent<SuppoterDB>().mer_Pos5);
        }
        // Once the slots are cleared, the collider is turned off and the warning is hidden, and
        // the boss appears half a second later.
        GameObject.Find("SuppoterPos1").GetComponent<Collider>().enabled = false;
        bossWarning.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        Boss.SetActive(true);
    }
}
