/*
 * Reuses the ladder fields to lay compass marks in a horizontal row, each half the image width
 * right of the last, with labels wrapping back to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateHudElementCompass : CreateHudElement {
  void Start () {
    //Instantiate Each Hud Ladder Object
    for (int i = 0; i < numberOfLadderImages; i++) {
      RectTransform myImageTemp = Instantiate(image);
      myImageTemp.transform.parent = this.gameObject.transform;
      myImageTemp.localPosition = new Vector3(imageStartXpos,imageStartYpos, 0);
      //Set Text of the Instance
      if (myImageTemp.GetComponentInChildren<Text>()) {
        myImageTemp.GetComponentInChildren<Text>().text = textData.ToString();
      }
      textData += stepsToIncrement;
      // With step 5, 355 plus 5 gives 360, which resets to 0.
      if (textData>=359) {
        textData = 0;
      }
      imageStartXpos += myImageTemp.rect.width/2;
    }
  }
}
