/*
 * Runs the lobby tutorial as a chain of numbered steps. Each run of Dite_say sets the speech
 * label, shows or moves highlight circles and arrows, waits, then starts the next step as a fresh
 * coroutine. Some steps poll the local x of main and restart themselves until it reaches a given
 * value. Steps 4 and 9 stop at the OK button, and OKButton then starts step 5 or step 10 and
 * resets main to x 0. Colliders under UIButton are disabled on Awake and again at the start of
 * every step, step 10 enables two of them, and Update re-enables the two arrows' colliders every
 * frame.
 */
using UnityEngine;
using System.Collections;

public class Tutorial_DiteSay : MonoBehaviour
{
    private float time;
    float maxTime = 5;
    /// <summary>
    /// circle[0] and circle[1] are shown together with arrow[0] and arrow[1], and step 10 moves
    /// them onto two spots. Step 1 walks circle[2] over three spots. The array needs at least three
    /// entries.
    /// </summary>
    public GameObject[] circle;
    /// <summary>
    /// Awake fills this from every Collider2D under UIButton, so any value set in the inspector is
    /// replaced. Step 10 indexes entries 3 and 4, so it needs at least five.
    /// </summary>
    public Collider2D[] allButton;
    public GameObject UIButton;
    /// <summary>
    /// arrow[0] is offered in steps 1 to 3 and arrow[1] in steps 5 to 8. The steps hide an arrow
    /// again once its room has been reached.
    /// </summary>
    public GameObject[] arrow;
    /// <summary>
    /// Its local x is read to tell which room is showing. The steps wait for -450 and then -900 on
    /// the way out, and for 0, 450 and 900 after OKButton resets x to 0.
    /// </summary>
    public GameObject main;
    public GameObject okButton;
    public AudioClip click;
    void Awake()
    {
        // Awake runs before Start, so the buttons are already off when step 0 begins.
        allButton = UIButton.GetComponentsInChildren<Collider2D>();

        foreach (Collider2D coll in allButton)
        {
            coll.enabled = false;
        }
    }
    void Start()
    {
        StartCoroutine(Dite_say(0));
    }
    void Update()
    {
        // This runs every frame, so these two colliders stay enabled even though Dite_say disables
        // every collider in allButton at the start of each step.
        arrow[0].GetComponent<Collider2D>().enabled = true;
        arrow[1].GetComponent<Collider2D>().enabled = true;

        time += Time.deltaTime;
        if (time >= maxTime)
        {
        }
    }
    /// <summary>
    /// Each call is one step: the branch for say runs, then every call ends with the two lines at
    /// the bottom. A step starts its successor with StartCoroutine and then carries on, so the
    /// caller's final 0.2 s wait and rotation stop run alongside the new step.
    /// </summary>
    IEnumerator Dite_say(int say)
    {
        // The parent's rotation tween is switched on when a new line appears and switched off a
        // moment later, giving the bubble a brief rotation.
        gameObject.GetComponentInParent<TweenRotation>().enabled = true;

        foreach (Collider2D coll in allButton)
        {
            coll.enabled = false;
        }

        if (say == 0)
        {
            // Both arrows are hidden, so the player cannot change rooms until step 1 offers
            // arrow[0].
            arrow[0].SetActive(false);
            arrow[1].SetActive(false);
            gameObject.GetComponent<UILabel>().text = "이곳은 튜토리얼의 방입니다.";
            yield return new WaitForSeconds(0.2f);
            gameObject.GetComponentInParent<TweenRotation>().enabled = false;
            yield return new WaitForSeconds(2);
            StartCoroutine(Dite_say(1));
        }
        else if (say == 1)
        {
            circle[2].SetActive(true);
            // circle[2] moves over three spots in turn, one per line of text, and is hidden near
            // the end of the step.
            circle[2].transform.localPosition = new Vector3(183, 368, 0);
            gameObject.GetComponent<UILabel>().text = "이 버튼은 옵션 버튼 이에요! 소리를 조절 할수있답니다.";
            yield return new WaitForSeconds(2);
            gameObject.GetComponent<UILabel>().text = "이 버튼은 오징어를 통해 골드를 구매할 수있는 버튼입니다.";
            circle[2].transform.localPosition = new Vector3(143, 363, 0);
            yield return new WaitForSeconds(3);
            gameObject.GetComponent<UILabel>().text = "이 버튼은 매우 매우 매우 중요한 버튼 인데요. 그것은 바로~~~.";
            circle[2].transform.localPosition = new Vector3(147, 328, 0);
            yield return new WaitForSeconds(3);
            gameObject.GetComponentInParent<TweenRotation>().enabled = true;
            gameObject.GetComponent<UILabel>().text = "아주 맛있고 진귀한 오징어를 구매 할수 있는 버튼 이에요";
            yield return new WaitForSeconds(0.2f);
            gameObject.GetComponentInParent<TweenRotation>().enabled = false;
            yield return new WaitForSeconds(2);
            gameObject.GetComponentInParent<TweenRotation>().enabled = true;
            gameObject.GetComponent<UILabel>().text = "이 버튼으로 다른 차원에 살고 있는 개발자라는 종족을 굶지 않게 할수 있어요";
            yield return new WaitForSeconds(0.2f);
            gameObject.GetComponentInParent<TweenRotation>().enabled = false;
            yield return new WaitForSeconds(3);
            circle[2].SetActive(false);
            gameObject.GetComponent<UILabel>().text = "자!! 그럼 이제 아래의 빨간 화살표를 눌러 방을 이동 하세요!!";
            circle[0].SetActive(true);
            arrow[0].SetActive(true);
            yield return new WaitForSeconds(0.2f);
            gameObject.GetComponentInParent<TweenRotation>().enabled = false;
            yield return new WaitForSeconds(0.2f);
            // If x has not yet reached -450 only 0.4 s after arrow[0] appears, step 11 takes over
            // the waiting.
            if (main.transform.localPosition.x == -450)
            {
                StartCoroutine(Dite_say(2));
            }
            else
            {
                StartCoroutine(Dite_say(11));
            }
        }
        else if (say == 11)
        {
            gameObject.GetComponent<UILabel>().text = "자!! 그럼 이제 아래의 빨간 화살표를 눌러 방을 이동 하세요!!";
            circle[0].SetActive(true);
            arrow[0].SetActive(true);
            yield return new WaitForSeconds(0.2f);
            gameObject.GetComponentInParent<TweenRotation>().enabled = false;
            yield return new WaitForSeconds(0.2f);
            // This is a polling loop: while x is not -450, the step restarts itself about every
            // 0.4 s and shows the prompt again. Once x is -450, step 2 runs.
            if (main.transform.localPosition.x == -450)
            {
                StartCoroutine(Dite_say(2));
            }
            else
            {
                StartCoroutine(Dite_say(11));
            }
        }
        else if (say == 2)
        {
            circle[0].SetActive(false);
            arrow[0].SetActive(false);
            gameObject.GetComponent<UILabel>().text = "어머! 어딜 쳐다보는 거에요?!";
            yield return new WaitForSeconds(2);
            gameObject.GetComponent<UILabel>().text = "이곳은 용병을 장착 또는 합성할수 있는 용병의 방에요.";
            yield return new WaitForSeconds(2);
            gameObject.GetComponent<UILabel>().text = "함께 할수 있는 용병은 케릭터의 최대 코스트에 따라 달라진답니다.";
            yield return new WaitForSeconds(2);
            gameObject.GetComponent<UILabel>().text = "그럼 다음방으로 이동할까요?";
            circle[0].SetActive(true);
            arrow[0].SetActive(true);
            yield return new WaitForSeconds(2);
            gameObject.GetComponentInParent<TweenRotation>().enabled = false;
            // This is an exact float comparison. If x is at neither -450 nor -900 after the 2 s
            // wait, no next step starts.
            if (main.transform.localPosition.x == -450)
            {
                StartCoroutine(Dite_say(3));
            }
            else if (main.transform.localPosition.x == -900)
            {
                StartCoroutine(Dite_say(4));
            }
        }
        else if (say == 3)
        {
            gameObject.GetComponent<UILabel>().text = "아래의 빨간 화살표를 눌러 방을 이동 하세요!!";
            circle[0].SetActive(true);
            arrow[0].SetActive(true);
            yield return new WaitForSeconds(0.2f);
            gameObject.GetComponentInParent<TweenRotation>().enabled = false;
            // Polls like step 11, but waits at -450 for the move to -900 and restarts itself every
            // 0.2 s.
            if (main.transform.localPosition.x == -450)
            {
                StartCoroutine(Dite_say(3));
            }
            else if (main.transform.localPosition.x == -900)
            {
                StartCoroutine(Dite_say(4));
            }
        }
        else if (say == 4)
        {
            circle[0].SetActive(false);
            arrow[0].SetActive(false);
            gameObject.GetComponent<UILabel>().text = "이 방은 그동안 수집한 용병을 볼수 있는 곳이랍니다.";
            yield return new WaitForSeconds(2);
            gameObject.GetComponent<UILabel>().text = "용병의 기술, 코스트, 등급을 알수 있어요.";
            yield return new WaitForSeconds(2);
            gameObject.GetComponent<UILabel>().text = "이제 다시 메인 룸으로 가볼까요??";
            yield return new WaitForSeconds(2);
            // The chain pauses here, and OKButton resumes it with step 5.
            okButton.SetActive(true);
        }
        else if (say == 5)
        {
            okButton.SetActive(false);
            gameObject.GetComponent<UILabel>().text = "이번엔 반대로 가보죠!!!";
            yield return new WaitForSeconds(0.2f);
            gameObject.GetComponentInParent<TweenRotation>().enabled = false;
            yield return new WaitForSeconds(2);
            gameObject.GetComponent<UILabel>().text = "아래의 빨간 화살표를 눌러 방을 이동 하세요!!";
            circle[1].SetActive(true);
            arrow[1].SetActive(true);
            yield return new WaitForSeconds(0.2f);
            // OKButton starts this step before it resets main to 0, so these checks run after the
            // reset. At x 0 the step hands off to the polling in step 6, and at x 450 it goes
            // straight to step 7.
            if (main.transform.localPosition.x == 0)
            {
                StartCoroutine(Dite_say(6));
            }
            else if (main.transform.localPosition.x == 450)
            {
                StartCoroutine(Dite_say(7));
            }
        }
        else if (say == 6)
        {
            gameObject.GetComponent<UILabel>().text = "아래의 빨간 화살표를 눌러 방을 이동 하세요!!";
            circle[1].SetActive(true);
            arrow[1].SetActive(true);
            yield return new WaitForSeconds(0.2f);
            gameObject.GetComponentInParent<TweenRotation>().enabled = false;
            // Polls at x 0 until main reaches 450, restarting itself every 0.2 s.
            if (main.transform.localPosition.x == 0)
            {
                StartCoroutine(Dite_say(6));
            }
            else if (main.transform.localPosition.x == 450)
            {
                StartCoroutine(Dite_say(7));
            }
        }
        else if (say == 7)
        {
            circle[1].SetActive(false);
            arrow[1].SetActive(false);
            gameObject.GetComponent<UILabel>().text = "이번 방은 캐릭터의 상태를 알수 있는 방이에요.";
            yield return new WaitForSeconds(2);
            gameObject.GetComponent<UILabel>().text = "캐릭터의 특수 기술이나 용병 획득수등을 알수 있답니다.";
            yield return new WaitForSeconds(2);
            gameObject.GetComponent<UILabel>().text = "그럼 다음방으로 이동할까요?";
            circle[1].SetActive(true);
            arrow[1].SetActive(true);
            yield return new WaitForSeconds(2);
            if (main.transform.localPosition.x == 450)
            {
                StartCoroutine(Dite_say(8));
            }
            else if (main.transform.localPosition.x == 900)
            {
                StartCoroutine(Dite_say(9));
            }
        }
        else if (say == 8)
        {
            gameObject.GetComponent<UILabel>().text = "아래의 빨간 화살표를 눌러 방을 이동 하세요!!";
            circle[1].SetActive(true);
            arrow[1].SetActive(true);
            yield return new WaitForSeconds(0.2f);
            gameObject.GetComponentInParent<TweenRotation>().enabled = false;
            // Polls at x 450 until main reaches 900, restarting itself every 0.2 s. Any other x
            // ends the chain.
            if (main.transform.localPosition.x == 450)
            {
                StartCoroutine(Dite_say(8));
            }
            else if (main.transform.localPosition.x == 900)
            {
                StartCoroutine(Dite_say(9));
            }
        }
        else if (say == 9)
        {
            circle[1].SetActive(false);
            arrow[1].SetActive(false);
            gameObject.GetComponent<UILabel>().text = "여기가 이 게임의 핵심인 용병을 얻을수 있는 곳이랍니다.";
            yield return new WaitForSeconds(2);
            gameObject.GetComponent<UILabel>().text = "골드 또는 오징어를 이용해 멋진 용병을 뽑아 보세요!!";
            yield return new WaitForSeconds(2);
            gameObject.GetComponent<UILabel>().text = "이제 다시 메인 룸으로 가볼까요??";
            yield return new WaitForSeconds(2);
            // The chain pauses again, and OKButton, now seeing x 900, starts step 10.
            okButton.SetActive(true);
        }
        else if (say == 10)
        {
            okButton.SetActive(false);
            circle[0].SetActive(true);
            circle[1].SetActive(true);
            circle[0].transform.localPosition = new Vector3(44, -37, 0);
            circle[1].transform.localPosition = new Vector3(11, -352, 0);
            // These indexes follow the order GetComponentsInChildren returned in Awake. Reordering
            // the children under UIButton changes which two buttons get enabled.
            allButton[3].enabled = true;
            allButton[4].enabled = true;
            gameObject.GetComponent<UILabel>().text = "전부 둘러 보셨으면 스타트 버튼을 누르고 게임을 시작해보세요!!";
        }
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponentInParent<TweenRotation>().enabled = false;
    }
    /// <summary>
    /// The step that follows is chosen from main's x before the reset: -900 gives step 5 and 900
    /// gives step 10. Any other x only resets the position.
    /// </summary>
    public void OKButton()
    {
        if (main.transform.localPosition.x == -900)
        {
            Debug.Log("Dite_say(5)");
            StartCoroutine(Dite_say(5));
        }
        else if (main.transform.localPosition.x == 900)
        {
            Debug.Log("Dite_say(9)");
            StartCoroutine(Dite_say(10));
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so the click plays only once SE has been
        // stored as 1.
        if (PlayerPrefs.GetInt("SE") == 1)
        {
            AudioSource.PlayClipAtPoint(click, Vector3.zero);
        }

        // Resetting the position and the clip offset together keeps the clipped window where it
        // was while the content returns to x 0.
        main.transform.localPosition = new Vector3(0,0,0);
        main.GetComponent<UIPanel>().clipOffset = new Vector2(0,0);
    }
}
