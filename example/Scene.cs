// Does the engine's part: builds in code the scene that the scripts expect and runs it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Scene {
  public GameObject plane = new GameObject(), enemy = new GameObject(), marker = new GameObject();
  public HudController hud;

  public Scene () {
    // Clearing first keeps the components of a Scene made earlier, such as one per test, out of
    // later Frames.
    Engine.Clear();
    plane.AddComponent<Rigidbody>();
    plane.AddComponent<SimpleFlight>();
    plane.AddComponent<Camera>();
    enemy.transform.position = new Vector3(0, 0, 500);
    // Each Frame moves the enemy by its velocity times the 0.02 step, which is 1 unit along x.
    enemy.AddComponent<Rigidbody>().velocity = new Vector3(50, 0, 0);
    marker.AddComponent<GunTarget>().target = enemy.transform;
    // AddComponent has already run the controller's Awake, so these fields are set after it but
    // before its Start, which runs on the first Frame.
    HudController h = hud = new GameObject().AddComponent<HudController>();
    h.vehicle = plane;
    h.targetGunSight = enemy;
    h.panelHudHorizon = Panel();
    h.panelHudHorizonSteps = Ladder<CreateHudElement>();
    h.panelHudSpeedSteps = Ladder<CreateHudElement>();
    h.panelHudAltSteps = Ladder<CreateHudElement>();
    h.panelHudCompassSteps = Ladder<CreateHudElementCompass>();
    h.gunSightHud = Panel();
    h.labelAirSpeed = Label();
    h.labelAlititude = Label();
    h.labelCompass = Label();
  }

  static RectTransform Panel () => new GameObject().AddComponent<RectTransform>();

  static Text Label () => new GameObject().AddComponent<Text>();

  /// <summary>
  /// Builds a panel holding a T whose image is a 60 x 40 rung with a Text child; Copy carries that
  /// child into any copy Instantiate makes of the rung.
  /// </summary>
  static RectTransform Ladder<T> () where T : CreateHudElement, new() {
    RectTransform panel = Panel(), rung = Panel();
    rung.rect = new Rect { width = 60, height = 40 };
    Label().transform.SetParent(rung);
    panel.gameObject.AddComponent<T>().image = rung;
    return panel;
  }

  // "N held…" holds mouse0, mouse1, Q, E, Horizontal=v or Vertical=v for N frames, then reports.
  public string Run (string line) {
    string[] words = line.Split();
    Input.state.Clear();
    foreach (string held in words.Skip(1)) {
      // Appending "=1" gives a bare name such as E the value 1, while Vertical=-1 becomes
      // Vertical=-1=1, which splits to Vertical, -1 and 1, and the extra part is ignored.
      string[] nameValue = (held + "=1").Split('=');
      Input.state[nameValue[0]] = float.Parse(nameValue[1]);
    }
    for (int i = int.Parse(words[0]); i > 0; i--) {
      Engine.Frame();
    }
    HudController h = hud;
    Vector3 sight = h.gunSightHud.position, mark = marker.transform.position;
    // Thirteen space-separated fields: the three label texts, the horizon roll, three ladder y
    // offsets, the compass x offset, the sight's x and y, and the marker's x, y and z.
    return string.Join(" ", h.labelAirSpeed.text, h.labelAlititude.text, h.labelCompass.text,
      h.panelHudHorizon.localRotation.eulerAngles.z, h.panelHudHorizonSteps.localPosition.y,
      h.panelHudSpeedSteps.localPosition.y, h.panelHudAltSteps.localPosition.y,
      h.panelHudCompassSteps.localPosition.x, sight.x, sight.y, mark.x, mark.y, mark.z);
  }

  static void Main () {
    Scene scene = new Scene();
    for (string line; (line = Console.ReadLine()) != null;) {
      Console.WriteLine(scene.Run(line));
    }
  }
}
