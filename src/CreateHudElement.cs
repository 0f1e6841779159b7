/*
 * Builds a pitch ladder at start by cloning the image under this object, stacking clones half a
 * height apart and labelling them with rising degree values.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateHudElement : MonoBehaviour {
  public RectTransform image;
  protected float textData = 0;//Degrees

  public float imageStartXpos = -121f;
  public float imageStartYpos = 100;
  public float stepsToIncrement = 5;
  public int numberOfLadderImages = 80;

  void Start () {
    //Instantiate Each Hud Ladder Object
    for (int i = 0; i < numberOfLadderImages; i++) {
      RectTransform myImageTemp = Instantiate(image);
      myImageTemp.transform.SetParent(this.gameObject.transform);
      myImageTemp.localPosition = new Vector3(imageStartXpos,imageStartYpos, 0);
      //Set Text of the Instance
      if (myImageTemp.GetComponentInChildren<Text>()) {
        myImageTemp.GetComponentInChildren<Text>().text = textData.ToString();
      }
      // With the default step of 5, labels run 0, 5, 10 and so on up to 395 for 80 copies.
      textData += stepsToIncrement;
      imageStartYpos += myImageTemp.rect.height/2;
    }
  }
}
