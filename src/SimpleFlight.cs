/*
 * Flies a Rigidbody arcade-style: mouse buttons change a throttle, and each physics step rotates
 * the body from input and sets velocity along its nose.
 */
using UnityEngine;

public class SimpleFlight : MonoBehaviour {

  public float speed;
  private Rigidbody rb;
  public float maxSpeed = 300;

  public float rudder = 1200f;
  public float rotation = 100f;

  void Awake () {
    rb = GetComponent<Rigidbody>();
  }

  void Update () {
    if (Input.GetMouseButton (0) && speed<maxSpeed) {
      speed += 50 * Time.deltaTime;
    }
    if (Input.GetMouseButton (1) && speed>0) {
      speed -= 50 * Time.deltaTime;
    }
  }

  void FixedUpdate () {
    Quaternion deltaRotation = Quaternion.identity;
    float deltaRoll = 0;
    float deltaPitch = 0;
    rudder = 0;

    // At a 0.02 s step and rotation 100, full stick turns 2 degrees per step.
    deltaRoll = (Input.GetAxis("Horizontal") * (Time.fixedDeltaTime * rotation) );
    deltaPitch = (Input.GetAxis("Vertical") * (Time.fixedDeltaTime * rotation) ) * -1 ;

    if (Input.GetKey(KeyCode.Q)) {
      rudder = -1 *(Time.fixedDeltaTime * rotation);
    }
    // Checked after Q, so E wins when both are held.
    if (Input.GetKey(KeyCode.E)) {
      rudder = 1 * (Time.fixedDeltaTime * rotation);
    }

    deltaRotation.eulerAngles = new Vector3(-deltaPitch,rudder,-deltaRoll);
    GetComponent<Rigidbody>().rotation *= deltaRotation;

    Vector3 thrust = Vector3.forward;
    thrust = GetComponent<Rigidbody>().rotation * thrust;
    // Speed 100 at a 0.02 s step gives 20 units per second, replacing any velocity physics built
    // up.
    GetComponent<Rigidbody>().velocity = thrust * (Time.fixedDeltaTime * speed * 10);
  }
}
