/*
 * Keeps a single music object alive across scene loads, destroying later copies via a static
 * GameManager flag. Each frame it silences every track when the sound preference is 1. Otherwise
 * it plays track 0 in the home and level-select scenes and track 1 in the game scene.
 */
using UnityEngine;

public class musicPlayerScript : MonoBehaviour {

    public GameObject[] musicList;

	// Use this for initialization
	void Start () {
    
        if (GameManager.isMusicObjectCreated) {
            Destroy(this.gameObject);
            return;
        }
        GameManager.isMusicObjectCreated = true;

        DontDestroyOnLoad(this.gameObject); 

        for (int x = 0; x < musicList.Length; x++) {
            musicList[x].SetActive(false);
        }
        // musicList needs at least two entries, since Update switches between indices 0 and 1.
        musicList[0].SetActive(true);
    }
	
	// Update is called once per frame
	void Update () {
        if (PlayerPrefs.GetInt("isSoundOn") == 1) {
            for (int x = 0; x < musicList.Length; x++) {
                musicList[x].SetActive(false);
            }
            return;
        }
        if (Application.loadedLevelName.Equals("HomeScene") || Application.loadedLevelName.Equals("LevelSelectScene")) {
            // Checking activeSelf means tracks switch only when the scene changes, instead of
            // being reset every frame.
            if (!musicList[0].activeSelf) {
                musicList[0].SetActive(true);
                musicList[1].SetActive(false);
            }
        } else if (Application.loadedLevelName.Equals("GameScene")) {
            if (!musicList[1].activeSelf) {
                musicList[1].SetActive(true);
                musicList[0].SetActive(false);
            }
        }
    }
}
