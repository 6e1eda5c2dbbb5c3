/*
 * Makes a character show a random line on its UILabel every five seconds. The parent's
 * TweenRotation wobbles briefly while the text changes.
 */
using UnityEngine;
using System.Collections;

public class DiteSay : MonoBehaviour {

	// Use this for initialization
	private float time = 0;
	private float maxTime = 5; //5초 주기로 말한다.
	void Start () {
		StartCoroutine(Dite_say(0));
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		if (time >= maxTime)
		{
			// Random.Range with ints excludes the upper bound, so say is 0–9 and each of the ten
			// branches can be chosen. The same line can repeat.
			int say = Random.Range(0,10);
			StartCoroutine(Dite_say(say));
			// Resetting to 0 instead of subtracting maxTime drops the frame overshoot, so
			// intervals run slightly over five seconds.
			time = 0;
		}
	}

	private IEnumerator Dite_say(int say){
		gameObject.GetComponentInParent<TweenRotation>().enabled = true;
        if (say == 0)
        {
            gameObject.GetComponent<UILabel>().text = "보스전에서는 용병을 사용할수 없어요.";
        }
	    else if (say == 1)
        {
		    gameObject.GetComponent<UILabel>().text = "식사는 하셨나요~?"; 
	    }
		else if (say == 2)
        {
		    gameObject.GetComponent<UILabel>().text = "어머! 어딜 쳐다보는 거에요?!"; 
	    }
		else if (say == 3)
        {
		    gameObject.GetComponent<UILabel>().text = "책을 눌러도 게임을 시작할 수 있답니다."; 
	    }
		else if (say == 4)
        {
		    gameObject.GetComponent<UILabel>().text = "다양한 용병들을 모아보세요."; 
	    }
		else if (say == 5)
        {
		    gameObject.GetComponent<UILabel>().text = "와- 당신 정말 멋진 사람이에요!"; 
	    }
		else if (say == 6)
        {
		    gameObject.GetComponent<UILabel>().text = "어서 시작해요! 현기증난단 말예요."; 
	    }
		else if (say == 7)
        {
		    gameObject.GetComponent<UILabel>().text = "오징어가 먹고싶어요. 노릇노릇 구워서"; 
	    }
        else if (say == 8)
        {
		    gameObject.GetComponent<UILabel>().text = "난 왜 맨날 배가 고프죠?"; 
	    }
        else if (say == 9)
        {
		    gameObject.GetComponent<UILabel>().text = "당신을 보고 난 심쿵~!"; 
	    }
		// The parent tween runs for only 0.2 seconds and is then switched off, which leaves the
		// rotation wherever it stopped.
		yield return new WaitForSeconds(0.2f);
		gameObject.GetComponentInParent<TweenRotation>().enabled = false;

	}
}
