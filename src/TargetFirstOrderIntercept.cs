using UnityEngine;

public class TargetFirstOrderIntercept {
  // The lead at the first t > 0 with |D + V*t| = shotSpeed*t, D and V relative to the shooter;
  // a target that no shot reaches gives its own position.
  public static Vector3 FirstOrderIntercept (Vector3 shooterPosition, Vector3 shooterVelocity, float shotSpeed, Vector3 targetPosition, Vector3 targetVelocity) {
    Vector3 relativePosition = targetPosition - shooterPosition;
    Vector3 relativeVelocity = targetVelocity - shooterVelocity;
    float a = Vector3.Dot(relativeVelocity, relativeVelocity) - shotSpeed * shotSpeed;
    float b = 2 * Vector3.Dot(relativePosition, relativeVelocity);
    float c = Vector3.Dot(relativePosition, relativePosition);
    float t;
    if (Mathf.Abs(a) < 0.001f) {
      t = -c / b;
    } else {
      // No real root gives NaN, which is not > 0.
      float root = Mathf.Sqrt(b * b - 4 * a * c);
      float t1 = (-b - root) / (2 * a), t2 = (-b + root) / (2 * a);
      t = (t1 > 0 && t1 < t2) || t2 <= 0 ? t1 : t2;
    }
    return t > 0 ? targetPosition + relativeVelocity * t : targetPosition;
  }
}
