using UnityEngine;

public class RotateScroll : MonoBehaviour {
    public float rotationSpeed;

  // Use this for initialization
  void Start () {
  }

  // Update is called once per frame
  void Update () {
    // Scaling by deltaTime makes rotationSpeed degrees per second, independent of frame rate.
    transform.Rotate(Vector3.up, Time.deltaTime * rotationSpeed);
  }
}
