/*
 * Keeps one cheese piece in either a fresh or a slack state, shows the matching child object, and
 * removes the piece once it falls to y = -6 or below.
 */
using UnityEngine;

public class cheeseScript : MonoBehaviour {

	public bool isSlackCheese;

	public GameObject slackCheese;
	public GameObject freshCheese;

	public bool isLineTouched;
	public AudioClip btnClickSound;

	// Use this for initialization
	void Start () {

		setCheese(isSlackCheese);

	}

	// Update is called once per frame
	void Update () {

		if(gameObject.transform.position.y <= -6.0f)
		{
			GameManager.totalCheeseDropped +=1;
			Destroy(gameObject);
		}

	}


	//to handle chained dropping mechanism
	void OnCollisionStay2D(Collision2D collision){

		// Slackness spreads by contact: touching a slackCheese-tagged object makes this piece
		// slack, and a slack piece makes any touching piece with the same name slack too.
		if(collision.gameObject.tag.Equals("slackCheese")){

			setCheese(true);

		}else if(isSlackCheese && collision.gameObject.name.Equals(gameObject.name)){

			collision.gameObject.GetComponent<cheeseScript>().setCheese(true);
		}

	}


	//to set cheese state

	public void setCheese(bool value){

		isSlackCheese = value;

		if(isSlackCheese)
		{
			slackCheese.SetActive(true);
			freshCheese.SetActive(false);
			// A slack piece stops counting as touching the line until it is marked again.
			isLineTouched = false;

		}else{
			slackCheese.SetActive(false);
			freshCheese.SetActive(true);

		}
	}
}
