/*
 * Lets the player drag an object sideways with the mouse and, on release, spawns a cheese block at
 * its position, with a half-second cooldown between spawns. A click sound plays when the sound
 * preference is 0, and a warning object appears once used cheese exceeds 115% of the level's
 * minimum.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class moveManager : MonoBehaviour {

    public GameObject custumObject, freshCheeseBlock, warningAnimation;
    public Vector3 movePossition;
    public AudioClip btnClickSound;

    private bool canSwitch = true; private bool waitActive;

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
       
	}

    void OnMouseDrag()
    {
        // Only the x coordinate comes from the mouse; y and z keep the object's current values.
        movePossition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, custumObject.transform.position.y, custumObject.transform.position.z));
        custumObject.transform.position = new Vector3(movePossition.x, custumObject.transform.position.y, custumObject.transform.position.z);
    }

    void OnMouseUp()
    {
        if (!waitActive) {
            StartCoroutine(Wait());
        }
        if (canSwitch) {
            Instantiate(freshCheeseBlock, custumObject.transform.position, custumObject.transform.rotation);
            if (PlayerPrefs.GetInt("isSoundOn") == 0) {
                AudioSource.PlayClipAtPoint(btnClickSound, Camera.main.transform.position);
            }
            canSwitch = false;
            // levelNo is 1-based; with a minimum of 20, the warning shows once more than 23 blocks
            // are used.
            if (GameManager.totalUsedCheese > GameManager.minCubeCount[GameManager.levelNo - 1] * 1.15) {
                warningAnimation.SetActive(true);
            }
        }
    }

    IEnumerator Wait()
    {
        waitActive = true;
        yield return new WaitForSeconds(0.5f);
        canSwitch = true;
        waitActive = false;
    }
}
