/*
 * Toggles the stored "isSoundOn" preference, where 0 means sound enabled and 1 muted, and swaps
 * the on/off button visuals to match.
 */
using UnityEngine;

public class soundBtnClickScript : MonoBehaviour {

    public GameObject on, off;
    public AudioClip btnClickSound;
    
	// Use this for initialization
	void Start () {
	    if(PlayerPrefs.GetInt("isSoundOn") == 0)
        {
            off.SetActive(false);
        }
        else
        {
            on.SetActive(false);
        }
	}
	
	void OnMouseUp () {

        // The click plays before the toggle, so it is heard only when switching sound off.
        if (PlayerPrefs.GetInt("isSoundOn") == 0) {
            AudioSource.PlayClipAtPoint(btnClickSound, Camera.main.transform.position);
        }

        if (PlayerPrefs.GetInt("isSoundOn") == 0)
        {
            PlayerPrefs.SetInt("isSoundOn", 1);
            off.SetActive(true);
            on.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("isSoundOn", 0);
            off.SetActive(false);
            on.SetActive(true);
        }
	}
}
