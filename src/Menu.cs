/*
 * Draws a full-screen background and two buttons on a 16x9 grid. The left button starts scene
 * index 1 and the right button quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{

	public GUIStyle bg;
	public GUIStyle but1;
	public GUIStyle but2;

	void OnGUI()
	{
		float hInt = Screen.width/16;
		float vInt = Screen.height/9;

		GUI.Box(new Rect(0,0, Screen.width, Screen.height), "", bg);

		if(GUI.Button(new Rect(2 * hInt, 7 * vInt, 2 * hInt, 1 * vInt), "", but1))
        {
            // Time scale is global and is kept across scene loads, and Inventory sets it to 0
            // while its panel is open.
            Time.timeScale = 1;
            SceneManager.LoadScene(1);
        }

        if(GUI.Button(new Rect(12 * hInt, 7 * vInt, 2 * hInt, 1 * vInt), "", but2))
        {
			Application.Quit();
            
        }
	}
}
