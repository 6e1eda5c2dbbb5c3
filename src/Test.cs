/*
 * Logs a fixed message every frame; Aaaaa loads the Title scene.
 */
using UnityEngine;

public class Test : MonoBehaviour {

    public void Aaaaa()
    {
        Application.LoadLevel("Title");
    }
	
	void Update ()
    {
        Example();
	}

    void Example()
    {
        Debug.Log("aaaaaaa");
    }
}
