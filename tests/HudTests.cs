/*
 * Drives the example scene with Run lines and checks the HUD, plane, marker and gun sight, and
 * checks FirstOrderIntercept on its own, under xUnit; Near accepts vectors within 0.01 of each
 * other.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TargetFirstOrderIntercept;

public class HudTests {
  /// <summary>
  /// xUnit makes a new instance for each test, so each test gets its own freshly cleared Scene.
  /// </summary>
  Scene s = new Scene();

  static void Near (Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f);

  [Fact]
  public void PitchLadderAndCompassTapeGetTheirRungs () {
    s.Run("1");
    var ladder = s.hud.panelHudHorizonSteps.children;
    var compass = s.hud.panelHudCompassSteps.children;
    Assert.Equal(80, ladder.Count);
    for (int i = 0; i < 80; i++) {
      Assert.Equal($"{i * 5} {i * 5 % 360}", $"{ladder[i].GetComponentInChildren<Text>().text} {compass[i].GetComponentInChildren<Text>().text}");
      // Rung i sits i × 20 up the ladder and i × 30 along the compass from (-121, 100), so rung 2
      // is at y 140 and at x -61.
      Assert.Equal((new Vector3(-121, 100 + i * 20, 0), new Vector3(-121 + i * 30, 100, 0)), (ladder[i].position, compass[i].position));
    }
  }

  [Fact]
  public void FlightTurnsAndDrivesThePlaneAndTheHudFollows () {
    foreach (string line in new[] { "50 mouse0", "10 E", "10 Vertical=-1", "10 Horizontal=1" }) {
      s.Run(line);
    }
    string[] shown = s.Run("60").Split();
    HudController h = s.hud;
    Quaternion rotation = s.plane.transform.rotation;
    Vector3 velocity = s.plane.GetComponent<Rigidbody>().velocity;
    Near(new Vector3(340, 20, 340), rotation.eulerAngles);
    Near(rotation * Vector3.forward * 10, velocity);
    float speed = velocity.magnitude * h.fakeSpeedMuliplier, altitude = s.plane.transform.position.y * h.fakeAltitideMultiplier;
    float[] expected = { Mathf.Ceil(speed), Mathf.Ceil(altitude), Mathf.Ceil(h.direction), -speed, -altitude, -h.direction };
    // Fields 0 to 2 must be the rounded-up values and fields 5 to 7 their negated raw values.
    Assert.Equal(expected.Select(v => $"{v}"), shown.Take(3).Concat(shown.Skip(5).Take(3)));
    Assert.Equal(20, h.panelHudHorizon.localRotation.eulerAngles.z, 0.01);
    Assert.Equal(-400, h.panelHudHorizonSteps.localPosition.y, 0.1);
  }

  [Fact]
  public void MarkerStartsOnItsTargetThenClosesAFifthOfTheGapEachStep () {
    Vector3 start = s.enemy.transform.position;
    s.Run("1");
    Near(start, s.marker.transform.position);
    Vector3 gap = s.enemy.transform.position - start;
    s.Run("1");
    // The enemy's first step is 50 × 0.02 = 1 unit on x, so the marker is expected 0.2 along x
    // from its start.
    Near(start + gap * 0.2f, s.marker.transform.position);
  }

  [Fact]
  public void GunSightStandsOnTheScreenPointOfTheLead () {
    Vector3 lead = FirstOrderIntercept(Vector3.zero, Vector3.zero, 1000, new Vector3(0, 0, 500), new Vector3(50, 0, 0));
    s.Run("1");
    Near(Camera.main.WorldToScreenPoint(lead), s.hud.gunSightHud.position);
  }

  [Fact]
  public void InterceptLeadsTheTargetOrFallsBackToIt () {
    Vector3 rest = Vector3.zero, target = new Vector3(0, 0, 1000);
    // Here a = 600² - 1000² = -640000, b = 0 and c = 1000², so t = 1.25 and the lead is 600 × 1.25
    // = 750 to the side.
    Near(new Vector3(750, 0, 1000), FirstOrderIntercept(rest, rest, 1000, target, new Vector3(600, 0, 0)));
    // Equal closing and shot speeds make a zero, so t = -c/b = 0.5 and the lead falls 500 short of
    // the target.
    Near(new Vector3(0, 0, 500), FirstOrderIntercept(rest, new Vector3(0, 0, 1000), 1000, target, rest));
    // Both roots, -1 and -1/3, are negative, so the target's own position comes back.
    Near(target, FirstOrderIntercept(rest, rest, 1000, target, new Vector3(0, 0, 2000)));
  }
}
