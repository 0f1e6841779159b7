/*
 * Smoothly chases the target transform after snapping onto it at start.
 */
using UnityEngine;

public class GunTarget : MonoBehaviour {

  public Transform target;
  private Transform thisTransform;

  void Start () {
    thisTransform = this.transform;
    thisTransform.position = target.position;
  }

  void FixedUpdate () {
    // At a 0.02 s fixed step, each call closes 20% of the remaining gap.
    thisTransform.position = Vector3.Lerp(thisTransform.position, target.position, Time.deltaTime * 10); //** Fast Lerp !
  }
}
