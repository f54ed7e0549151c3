/*
 * Each frame, sets this object's TextMesh according to its name: the level label shows the level
 * number, and the cheese text shows cheeses still to reach the line.
 */
using UnityEngine;

public class textScript : MonoBehaviour {

    static int counter = 0;

	// Update is called once per frame
	void Update () {
        if (this.gameObject.name.Equals("levelLbl"))
        {
            this.gameObject.GetComponent<TextMesh>().text = "Level - " + GameManager.levelNo;
        }
        else if (this.gameObject.name.Equals("CheeseText"))
        {
            counter = GameManager.totalCheeseCount[GameManager.levelNo-1] - GameManager.totalCheeseReachedToLine;
            // A negative remainder is skipped, so the last non-negative value stays displayed.
            if (counter >= 0) {
                this.gameObject.GetComponent<TextMesh>().text = "" + counter;
            }
        }
	}
}
