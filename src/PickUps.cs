using UnityEngine;

public class PickUps : MonoBehaviour {
  public Transform playerPos;
  public float distancePlayer;
  public int ID;
  public int amount;
  // Use this for initialization
  void Start () {
    playerPos = GameObject.Find("Player").GetComponent<Transform>();
    // An unset amount of zero becomes one.
    if (amount == 0) {
      amount = 1;
    }
  }
  // Update is called once per frame
  void Update () {
    distancePlayer = Vector3.Distance(playerPos.position, transform.position);
    // Within two units of the player.
    if (Input.GetKeyDown(KeyCode.E) && distancePlayer < 2) {
      // Adds the whole pile; ID must be a valid index into inv.
      GameObject.Find("Player").GetComponent<Inventory>().inv[ID].Amount += amount;
      Destroy(gameObject);
    }
  }
}
