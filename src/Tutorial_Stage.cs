/*
 * Drives the in-stage tutorial. A coroutine slows the game to a tenth of normal speed and moves
 * the guide and its speech bubble through a series of lines, with arrows pointing at parts of the
 * screen. It then restores normal speed, and 30 seconds later repeats the process to place a
 * supporter into slot 0 and explain summoning. Update polls DestroyZone.instance.setState every
 * frame, and on the first win or loss it stops the lesson and plays Win or Lose. Both of these end
 * by showing the OK button, and OKButton loads the scene "Ui 1".
 */
using UnityEngine;
using System.Collections;

public class Tutorial_Stage : MonoBehaviour
{
    public GameObject dite;
    public UILabel diteSay;
    public GameObject diteMal;
    /// <summary>
    /// The tween toggled between lines to animate the bubble, while diteSay receives each line of
    /// text.
    /// </summary>
    public TweenRotation diteMal_TR;
    public GameObject[] arrow;
    public UILabel StageLabel;
    public UIAtlas atlas;
    public Collider pause;
    public GameObject win;
    public GameObject lose;
    /// <summary>
    /// Update refills this from the children of the win or lose object, so any inspector value is
    /// replaced.
    /// </summary>
    public Collider[] allButton;
    public GameObject okButton;
    /// <summary>
    /// Stays 0 until Update handles the first win or loss, then becomes 1. The guard in Update and
    /// the check before the second lesson both read it.
    /// </summary>
    public int setState;

    void Start()
    {
        StartCoroutine(Tutorial());
    }
    IEnumerator Tutorial()
    {
        // These are scaled seconds, and this wait ends before time is slowed.
        yield return new WaitForSeconds(2);


        Debug.Log(Time.time);
        // WaitForSeconds counts scaled time, so at 0.1 every wait below lasts ten times longer:
        // 0.02 becomes 0.2 real seconds and 0.2 becomes 2 real seconds.
        Time.timeScale = 0.1f;
        dite.SetActive(true);
        diteMal.SetActive(true);

        dite.transform.localPosition = new Vector3(180, -277, 0);
        diteMal.transform.localPosition = new Vector3(-37, -300, 0);

        diteSay.text = "잠깐!!!!! 제가 잠시 시간을 느리게 했어요!";
        // Each line follows the same beat: the bubble's rotation runs for 0.02 scaled seconds (0.2
        // s real), then stops for 0.2 scaled seconds (2 s real) while the line is read.
        yield return new WaitForSeconds(0.02f);
        diteMal_TR.enabled = false;
        yield return new WaitForSeconds(0.2f);
        diteMal_TR.enabled = true;
        diteSay.text = "시작하기전에 각 버튼 및 UI에대해 알아 보자구요!!";
        yield return new WaitForSeconds(0.02f);
        diteMal_TR.enabled = false;
        yield return new WaitForSeconds(0.2f);
        diteMal_TR.enabled = true;
        // arrow[0], arrow[1] and arrow[2] are pointers moved onto whatever each line describes.
        // arrow[3] and arrow[4] appear when play resumes and are hidden during the second lesson.
        arrow[1].SetActive(true);
        arrow[1].transform.localPosition = new Vector3(-175, 367, 0);
        diteSay.text = "여기 있는 스코어는 점수에요!!";
        yield return new WaitForSeconds(0.02f);
        diteMal_TR.enabled = false;
        yield return new WaitForSeconds(0.2f);
        diteMal_TR.enabled = true;
        arrow[1].transform.localPosition = new Vector3(-191, 326, 0);
        diteSay.text = "여기 있는 골드는 돈이에요!!";
        yield return new WaitForSeconds(0.02f);
        diteMal_TR.enabled = false;
        yield return new WaitForSeconds(0.2f);
        diteMal_TR.enabled = true;
        arrow[1].transform.localPosition = new Vector3(0, 360, 0);
        diteSay.text = "여기 이 버튼은 멈춤 버튼이에요!!";
        yield return new WaitForSeconds(0.02f);
        diteMal_TR.enabled = false;
        yield return new WaitForSeconds(0.2f);
        diteMal_TR.enabled = true;
        arrow[1].SetActive(false);
        arrow[2].SetActive(true);
        arrow[2].transform.localPosition = new Vector3(120, 368, 0);
        diteSay.text = "여러분의 모험은 1챕터당 9개의 스테이지로 구성되있답니다.";
        yield return new WaitForSeconds(0.02f);
        diteMal_TR.enabled = false;
        yield return new WaitForSeconds(0.2f);
        diteMal_TR.enabled = true;
        arrow[1].SetActive(false);
        arrow[2].SetActive(false);
        arrow[0].SetActive(true);
        arrow[0].transform.localPosition = new Vector3(-192, 32, 0);
        diteSay.text = "이건 방어력 게이지에요. 이게 다떨어지면 우리 뒤에 마을은 초토화 되요!!";
        yield return new WaitForSeconds(0.02f);
        diteMal_TR.enabled = false;
        yield return new WaitForSeconds(0.2f);
        diteMal_TR.enabled = true;
        diteSay.text = "튜토리얼에서는 방어력을 일시적으로 올려 놓았답니다.";
        yield return new WaitForSeconds(0.02f);
        diteMal_TR.enabled = false;
        yield return new WaitForSeconds(0.2f);
        diteMal_TR.enabled = true;
        arrow[0].transform.localPosition = new Vector3(0, 32, 0);
        diteSay.text = "이 웨이브 카운트가 GO!!로 바뀌면 적들이 출현 해요!!";
        yield return new WaitForSeconds(0.02f);
        diteMal_TR.enabled = false;
        yield return new WaitForSeconds(0.2f);
        diteMal_TR.enabled = true;
        arrow[0].transform.localPosition = new Vector3(0, 32, 0);
        diteSay.text = "마침 시간이 다 되어 가네요!! ";
        yield return new WaitForSeconds(0.02f);
        diteMal_TR.enabled = false;
        yield return new WaitForSeconds(0.2f);
        diteMal_TR.enabled = true;
        arrow[0].transform.localPosition = new Vector3(0, 32, 0);
        // The guide and the bubble move to the upper part of the screen before control goes back
        // to the player.
        dite.transform.localPosition = new Vector3(170, 233, 0);
        diteMal.transform.localPosition = new Vector3(-45, 202, 0);
        diteSay.text = "캐릭터를 좌우로 움직여 적의 공격을 막아내세요!!";
        yield return new WaitForSeconds(0.02f);
        arrow[0].SetActive(false);
        arrow[3].SetActive(true);
        arrow[4].SetActive(true);
        diteMal_TR.enabled = false;
        Debug.Log(Time.time);
        // 0.3 scaled seconds is 3 s real, and after it normal speed returns and the guide is
        // hidden.
        yield return new WaitForSeconds(0.3f);
        Time.timeScale = 1f;
        dite.SetActive(false);
        diteMal.SetActive(false);

        yield return new WaitForSeconds(30);//30초 기다립니다.

        // setState is 1 once a win or loss has been handled, and in that case the second lesson is
        // skipped.
        if (setState != 1)
        {
            Time.timeScale = 0.1f;
            dite.SetActive(true);
            diteMal.SetActive(true);
            diteMal_TR.enabled = true;

            dite.transform.localPosition = new Vector3(170, -210, 0);
            diteMal.transform.localPosition = new Vector3(-40, -210, 0);

            diteSay.text = "드디어 두번째 웨이브가 시작 되었네요!!";
            yield return new WaitForSeconds(0.02f);
            diteMal_TR.enabled = false;
            yield return new WaitForSeconds(0.2f);
            diteMal_TR.enabled = true;
            arrow[2].SetActive(true);
            arrow[2].transform.localPosition = new Vector3(170, 280, 0);
            diteSay.text = "콤보가 늘어 나면 점수에 보너스가 있어요!!";
            yield return new WaitForSeconds(0.02f);
            diteMal_TR.enabled = false;
            yield return new WaitForSeconds(0.2f);
            diteMal_TR.enabled = true;
            diteSay.text = "이번엔 용병을 장착 해 볼까요?";
            yield return new WaitForSeconds(0.02f);
            diteMal_TR.enabled = false;
            yield return new WaitForSeconds(0.2f);
            diteMal_TR.enabled = true;
            diteSay.text = "이번엔 용병 한명을 잠시 빌려 드릴께요!!";
            arrow[0].SetActive(true);
            arrow[0].transform.localPosition = new Vector3(134, -370, 0);

            // Lends a supporter for the tutorial. Slot 0 of cur_Suppoter gets the entry at index
            // 17 of Suppoter, and card 0 shows sprite Card_017 from atlas so the picture matches.
            SuppoterManager.instance.SuppoterCards[0].GetComponent<UISprite>().atlas = atlas;
            SuppoterManager.instance.SuppoterCards[0].GetComponent<UISprite>().spriteName = "Card_017";
            SuppoterManager.instance.cur_Suppoter[0] = SuppoterManager.instance.Suppoter[17];

            yield return new WaitForSeconds(0.02f);
            diteMal_TR.enabled = false;
            yield return new WaitForSeconds(0.2f);
            diteMal_TR.enabled = true;
            arrow[0].SetActive(false);
            arrow[2].SetActive(true);
            arrow[2].transform.localPosition = new Vector3(0, -324, 0);
            arrow[3].SetActive(false);
            arrow[4].SetActive(false);
            diteSay.text = "아래의 빨간 버튼들을 더블클릭 하면 그 위치에 용병이 생성 되요!!";
            yield return new WaitForSeconds(0.02f);
            diteMal_TR.enabled = false;
            yield return new WaitForSeconds(0.2f);
            diteMal_TR.enabled = true;
            diteSay.text = "용병은 웨이브카운트중에 소환 하는것이 유리 하답니다.";
            yield return new WaitForSeconds(0.02f);
            diteMal_TR.enabled = false;
            yield return new WaitForSeconds(0.2f);
            diteMal_TR.enabled = true;
            diteSay.text = "벌써 적이 쳐들어올 시간이네요!!";
            yield return new WaitForSeconds(0.02f);
            diteMal_TR.enabled = false;
            yield return new WaitForSeconds(0.2f);
            diteMal_TR.enabled = true;
            diteSay.text = "용병과 함께 공격하는 적을 막아 주세요!!";
            yield return new WaitForSeconds(0.02f);
            diteMal_TR.enabled = false;
            yield return new WaitForSeconds(0.3f);
            arrow[2].SetActive(false);
            // Normal speed returns after 0.3 scaled seconds, which is 3 s real.
            Time.timeScale = 1f;
            dite.SetActive(false);
            diteMal.SetActive(false);
        }
    }
    /// <summary>
    /// Update starts this after setting timeScale back to 1, so these waits are real seconds: 1 s
    /// before the guide appears, then a short rotation and a 2 s pause per line.
    /// </summary>
    IEnumerator Win()
    {
        yield return new WaitForSeconds(1);
        dite.SetActive(true);
        diteMal.SetActive(true);
        diteMal_TR.enabled = true;

        dite.transform.localPosition = new Vector3(180, -277, 0);
        diteMal.transform.localPosition = new Vector3(-37, -300, 0);

        diteSay.text = "축하드려요!! 적을 모두 막아내셨군요!!";
        yield return new WaitForSeconds(0.2f);
        diteMal_TR.enabled = false;
        yield return new WaitForSeconds(2);
        diteMal_TR.enabled = true;
        diteSay.text = "이제 제 도움 없이도 잘해내실거라 믿어요!!";
        yield return new WaitForSeconds(0.2f);
        diteMal_TR.enabled = false;
        okButton.SetActive(true);
    }
    /// <summary>
    /// Follows the same beat as Win with one more line, and also ends by showing okButton.
    /// </summary>
    IEnumerator Lose()
    {
        yield return new WaitForSeconds(1);
        dite.SetActive(true);
        diteMal.SetActive(true);
        diteMal_TR.enabled = true;

        dite.transform.localPosition = new Vector3(180, -277, 0);
        diteMal.transform.localPosition = new Vector3(-37, -300, 0);

        diteSay.text = "이게 뭐에요!";
        yield return new WaitForSeconds(0.2f);
        diteMal_TR.enabled = false;
        yield return new WaitForSeconds(2);
        diteMal_TR.enabled = true;
        diteSay.text = "피바람을 일으킬거라더니!";
        yield return new WaitForSeconds(0.2f);
        diteMal_TR.enabled = false;
        yield return new WaitForSeconds(2);
        diteMal_TR.enabled = true;
        diteSay.text = "튜토리얼은 끝났어요. 이제는 당신의 힘으로 살아가야해요!";
        yield return new WaitForSeconds(0.2f);
        diteMal_TR.enabled = false;
        okButton.SetActive(true);
    }
    public void OKButton()
    {
        Debug.Log("OKButton");
        Application.LoadLevel("Ui 1");
    }
    void Update()
    {
        // These are reset every frame, so for the whole tutorial the pause collider stays off and
        // the stage label reads 0-0, whatever other code sets.
        pause.enabled = false;
        StageLabel.text = "0-0";

        // 1 is treated as a win and 2 as a loss, and each starts the matching coroutine below.
        if (DestroyZone.instance.setState == 1)
        {
            Debug.Log("win");
            // The colliders are disabled on every frame while the result holds, not just once.
            allButton = win.GetComponentsInChildren<Collider>();
            foreach (Collider coll in allButton)
            {
                coll.enabled = false;
            }

            // setState guards against starting the reaction coroutine again on later frames. A
            // lesson still running is stopped, and the time it slowed runs normally again.
            if (setState != 1)
            {
                StopAllCoroutines();
                Time.timeScale = 1f;
                StartCoroutine(Win());
                setState = 1;
            }
        }
        else if (DestroyZone.instance.setState == 2)
        {
            Debug.Log("lose");
            allButton = lose.GetComponentsInChildren<Collider>();
            foreach (Collider coll in allButton)
            {
                coll.enabled = false;
            }


            // A loss also sets setState to 1, so after either result neither branch starts a
            // coroutine again and the second lesson cannot start.
            if (setState != 1)
            {
                StopAllCoroutines();
                StartCoroutine(Lose());
                setState = 1;
            }
        }
    }
}
