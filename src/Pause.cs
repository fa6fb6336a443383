/*
 * Escape toggles pause, freezing game time through Time.timeScale; while paused, an unlabeled
 * button styled by but2 loads scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour {
  public bool pause;
  public GUIStyle but2;

  void Update () {
    if (Input.GetKeyDown(KeyCode.Escape)) {
      ToggleP();
    }
  }

  public bool ToggleP () {
    if (pause) {
      pause = false;
      Time.timeScale = 1;
      return false;
    } else {
      pause = true;
      Time.timeScale = 0;
      return true;
    }
  }

  void OnGUI () {
    // Integer division: a width of 1000 gives 62, not 62.5.
    float aW = Screen.width / 16;
    float aH = Screen.height / 9;

    if (pause) {
      if (GUI.Button(new Rect(5 * aW, 3.5f * aH, 6 * aW, 2 * aH), "", but2)) {
        SceneManager.LoadScene(0);
      }
    }
  }
}
