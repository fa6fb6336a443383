/*
 * Once an object tagged Player enters this trigger, End is set and the attached sound plays; OnGUI
 * then offers Restart (scene 1) and End (scene 0) buttons, while Update loads scene 0 after ten
 * seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Trigger : MonoBehaviour {
  public AudioSource audi;
  public bool End;
  public float timer;

  // Use this for initialization
  void Start () {
    audi = GetComponent<AudioSource>();
  }

  // Update is called once per frame
  void Update () {
    if (End) {
      // Uses scaled time, so a zero timeScale halts this countdown.
      timer += Time.deltaTime;
      if (timer >= 10f) {
        SceneManager.LoadScene(0);
      }
    }
  }

  void OnTriggerEnter (Collider other) {
    if (other.gameObject.tag == "Player") {
      End = true;
      audi.Play();
    }
  }

    void OnGUI () {
    float aW = Screen.width / 16;
    float aH = Screen.height / 9;
    if (End) {
      GUI.Box(new Rect(aW * 6f, aH * 1.75f, aW * 4f, aH * 2f), "You Found The Scroll");
      if (GUI.Button(new Rect(aW * 6f, aH * 3.75f, aW * 2f, aH * 1f), "Restart")) {
        SceneManager.LoadScene(1);
      }
      if (GUI.Button(new Rect(aW * 8f, aH * 3.75f, aW * 2f, aH * 1f), "End")) {
        SceneManager.LoadScene(0);
      }
    }
  }
}
