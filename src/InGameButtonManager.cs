/*
 * Handles the in-game result buttons: retry, back to the title and next stage. Each one loads a
 * scene asynchronously while filling a loading bar, and restores time scale 1 after the pause
 * popup. Awake maps the next build index to CurrentChapter: from scene index 14, nextStage 15
 * gives chapter 2.
 */
using UnityEngine;
using System.Collections;

public class InGameButtonManager : MonoBehaviour
{
    int nextStage;
    public GameObject infoPop;

    void Awake()
    {
        nextStage = Application.loadedLevel+1;

        if (nextStage <= 11)
        {
            PlayerPrefs.SetInt("CurrentChapter", 1);
            Debug.Log(PlayerPrefs.GetInt("CurrentChapter"));
        }
        else if (nextStage > 11 && nextStage <= 20)
        {
            PlayerPrefs.SetInt("CurrentChapter", 2);
            Debug.Log(PlayerPrefs.GetInt("CurrentChapter"));
        }
        else if (nextStage > 20 && nextStage <= 29)
        {
            PlayerPrefs.SetInt("CurrentChapter", 3);
            Debug.Log(PlayerPrefs.GetInt("CurrentChapter"));
        }
        else if (nextStage > 29 && nextStage < 39)
        {
            PlayerPrefs.SetInt("CurrentChapter", 4);
            Debug.Log(PlayerPrefs.GetInt("CurrentChapter"));
        }
    }

    // 입력해준 로드 레벨까지 기다림 로드된 레벨은 로딩바의 최대값까지 기다린다
    public static IEnumerator DisplayLoadingScreen(string level)
    {
        // The bar is found by path LoadingScene/Loading/Bar, and GameObject.Find needs
        // LoadingScene to be active. The coroutine then shows Loading, the bar's parent.
        var loadingBar = GameObject.Find("LoadingScene").transform.FindChild("Loading").transform.FindChild("Bar").GetComponent<UISlider>();
        loadingBar.transform.parent.gameObject.SetActive(true);

        AsyncOperation async = Application.LoadLevelAsync(level);
        while (!async.isDone)
        {
            // Progress is copied into the bar on every frame until the load reports it is done.
            loadingBar.value = async.progress;
            yield return null;
        }
    }
    public static IEnumerator DisplayLoadingScreenToInt(int level)
    {
        Debug.Log(level);
        var loadingBar = GameObject.Find("LoadingScene").transform.FindChild("Loading").transform.FindChild("Bar").GetComponent<UISlider>();
        loadingBar.transform.parent.gameObject.SetActive(true);

        AsyncOperation async = Application.LoadLevelAsync(level);
        while (!async.isDone)
        {
            loadingBar.value = async.progress;
            yield return null;
        }
    }
	
	// 씬 다시 로드
	public void ReGame()
	{
        StartCoroutine(DisplayLoadingScreenToInt(Application.loadedLevel));
        Time.timeScale = 1;
	}
	
	// 타이틀로
	public void Out()
	{
        StartCoroutine(DisplayLoadingScreen("Ui 1"));
        Time.timeScale = 1;
	}
	
	// 다음 게임
	public void Next1()
	{
        Debug.Log(Application.loadedLevel);
        if (nextStage >= 39)
        {
            infoPop.SetActive(true);
        }
        else
        {
            StartCoroutine(DisplayLoadingScreenToInt(nextStage));
            Time.timeScale = 1;
        }
	}
}
