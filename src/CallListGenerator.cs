/*
 * Shuffles 1 to 75 and splits them into nBallCall called numbers and 75 - nBallCall uncalled ones,
 * so the two lists never share a number. They are built once per run, since isCallListMade stays
 * set. The getters return the arrays themselves, so a caller that reorders one reorders the shared
 * list.
 */
using UnityEngine;

public class CallListGenerator : MonoBehaviour {
	public static int nBallCall = 25;
	public static int nBallMatch = 10;
	public static bool isCallListMade=false;
	/// <summary>
	/// Sized from nBallCall when the class initializes; changing nBallCall later does not resize
	/// these arrays.
	/// </summary>
	private static int[] callList = new int[nBallCall];
	private static int[] offCallList = new int[75 - nBallCall];
	private static int[]tempList=new int[75];
	[Header("Tutorial")]
	public static bool isTutOn=false;
	public static bool isTutorialOn=false;
	public static int[] tutBallCallList;

	public static void Awake1() {
		if (!isCallListMade) {
			MakeCallList ();
			isCallListMade=true;
		}
	}
	public static int[] GetCallList()
	{
		return callList;
	}
	public static int[] GetOffCallList()
	{
		return offCallList;
	}
	private static void MakeCallList() {
		tempList = GenerateList(75);
		tempList = ShuffleList(tempList);
		int tempIndex = 0;
		for (int i = 0; i < nBallCall; i++) {
			callList[i] = tempList[tempIndex++];
		}
		for (int i = 0; i < 75 - nBallCall; i++) {
			offCallList[i]=tempList[tempIndex++];
		}
	}
	private static int[] GenerateList(int max) {
		int []list=new int [max];
		for (int i = 0; i < max; i++) {
			list [i] = i + 1;
		}
		return list;

	}
	private static int[] ShuffleList(int[] list) {
		{
			int n = list.Length;
			int rnd;
			int value;
			for (int i = 0; i < n; i++)
			{
				// Random.Range with ints excludes the upper bound, so i + 1 lets element i stay.
				rnd = Random.Range(0, i + 1);
				value = list[i];
				list[i] = list[rnd];
				list[rnd] = value;
			}

		}
		return list;
	}

}
