/*
 * Loads the scene named in _NextLoadLevel asynchronously when NextLoadLevel is called, logging the
 * load progress on every frame until it finishes.
 */
using UnityEngine;
using System.Collections;

public class LoadingBar : MonoBehaviour
{
    public UISlider _LoadingBar;
    public string _NextLoadLevel = string.Empty;
    public void NextLoadLevel()
    {
        StartCoroutine(IE_NextLoadLevel());
    }

    IEnumerator IE_NextLoadLevel()
    {
        AsyncOperation async = Application.LoadLevelAsync(_NextLoadLevel);

        while (!async.isDone)
        {
            Debug.Log(async.progress);
            yield return true;
        }
    }
    
}
