/*
 * Drives a flight HUD from the vehicle: each frame it counter-rotates the horizon, shifts the
 * pitch ladder and the speed, altitude and compass tapes by scaled readings and sets their labels;
 * each fixed step it places the gun sight at a projected aim point.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudController : MonoBehaviour {
  public RectTransform panelHudHorizon,panelHudHorizonSteps,panelHudSpeedSteps,panelHudAltSteps,panelHudCompassSteps, gunSightHud;
  public GameObject vehicle, targetGunSight;
  public Text labelAirSpeed, labelAlititude, labelCompass;
  public float speed, altitiude, direction;
  public float amountPitchLadderMovesPerDegree = 20;
  public float fakeSpeedMuliplier = .1f;
  public float fakeAltitideMultiplier = 10;

  private Rigidbody rb;
  private float shotSpeed = 1000f;
  void Awake () {

  }

  void Start() {

  }

  void Update () {
    if (vehicle != null) {
      // Fetched each frame; HandleSpeed reads rb, so it must be set before that call.
      rb = vehicle.GetComponent<Rigidbody>();
    }

    HandleHorizon();
    HandleSpeed();
    HandleAltitiude();
    HandleCompass();
  }
  void FixedUpdate () {
    HandleFloatingGunSight();
  }
  void HandleSpeed () {
    // E.g. 250 units/s times 0.1 gives 25, shown as 25, and the tape moves to y = -25.
    speed = rb.velocity.magnitude * fakeSpeedMuliplier;
    labelAirSpeed.text = Mathf.Ceil(speed).ToString();
    panelHudSpeedSteps.localPosition = new Vector3(panelHudSpeedSteps.localPosition.x,speed *-1,panelHudSpeedSteps.localPosition.z);
  }

  void HandleAltitiude () {
    // A height of 12.34 times 10 gives 123.4, shown as 124 by Ceil, with the tape at y = -123.4.
    altitiude = vehicle.transform.position.y * fakeAltitideMultiplier;
    labelAlititude.text = Mathf.Ceil(altitiude).ToString();
    panelHudAltSteps.localPosition = new Vector3(panelHudAltSteps.localPosition.x,altitiude *-1,panelHudAltSteps.localPosition.z);
  }
  void HandleCompass () {
    direction = vehicle.transform.localEulerAngles.y;
    labelCompass.text = Mathf.Ceil(direction).ToString();
    panelHudCompassSteps.localPosition = new Vector3(direction *-1,panelHudCompassSteps.localPosition.y,panelHudCompassSteps.localPosition.z);
  }
  void HandleHorizon () {
    // Counter-rotates by the vehicle's roll, easing a share of deltaTime*10 of the way each frame.
    panelHudHorizon.localRotation = Quaternion.Lerp(panelHudHorizon.localRotation,Quaternion.Euler(0, 0,vehicle.transform.rotation.eulerAngles.z*-1),Time.deltaTime * 10);
    #region Handle Ladder
        float tilt = vehicle.transform.localEulerAngles.x;
    float yPos = 0;
    // Euler x runs 0 to 360: 10 degrees gives y = 200 at 20 per degree, while 350 maps to 10
    // degrees the other way, y = -200.
    if (tilt < 90) {
      yPos = Mathf.Abs(0 -vehicle.transform.localEulerAngles.x);
      yPos *= amountPitchLadderMovesPerDegree;
    } else if (tilt >= 0) {
      yPos = 360 -vehicle.transform.localEulerAngles.x;
      yPos *= amountPitchLadderMovesPerDegree*-1;
    }
    panelHudHorizonSteps.localPosition = new Vector3(panelHudHorizonSteps.localPosition.x,yPos,panelHudHorizonSteps.localPosition.z);
    #endregion //Handle Ladder
  }

  void HandleFloatingGunSight () {
    if (targetGunSight == null) {
      return;
    }
    Vector3 shooterPosition = vehicle.transform.position;
    Vector3 targetPossition = targetGunSight.transform.position;
    Vector3 shooterVelocity = vehicle.GetComponent<Rigidbody>()? vehicle.GetComponent<Rigidbody>().velocity:Vector3.zero;
    Vector3 targetVelocity = targetGunSight.GetComponent<Rigidbody>()? targetGunSight.GetComponent<Rigidbody>().velocity:Vector3.zero;

    Vector3 shotPoint = TargetFirstOrderIntercept.FirstOrderIntercept(shooterPosition,shooterVelocity,shotSpeed,targetPossition,targetVelocity);
    // Shot speed is fixed at 1000; the returned world point is moved to screen space so the sight
    // marks it.
    Vector3 screenPos = Camera.main.WorldToScreenPoint(shotPoint);
    gunSightHud.transform.position = screenPos;
  }
}
