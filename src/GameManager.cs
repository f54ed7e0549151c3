using UnityEngine;

public class GameManager : MonoBehaviour {

	public static int levelNo = 1;
	public static bool isMusicObjectCreated = false;
	public static int totalCheeseDropped = 0;
	public static int totalCheeseReachedToLine=0;
	public static int totalUsedCheese = 0;

	//total cheese and min cube count are decliared in the same order for all 46 levels

	public static int[]totalCheeseCount={1,5,1,4,6,2,4,2,4,6,6,6,8,4,6,2,2,4,10,2,4,4,4,4,12,4,6,6,8,4,8,6,4,8,4,10,6,4,10,6,6,4,10,8,8,5};

	/// <summary>
	/// Both arrays are read with levelNo - 1, so a new level needs an entry in each and a raise of
	/// the hard-coded 46 limits.
	/// </summary>
	public static int[] minCubeCount = {7,21,7,30,21,9,15,7,17,26,28,26,24,16,21,7,8,13,36,5,13,14,16,14,48,
		16,24,26,28,15,31,11,14,32,13,23,24,16,36,24,24,16,35,20,24,17};
	

}
