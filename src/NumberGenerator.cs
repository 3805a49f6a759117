/*
 * Builds one 5x5 card whose rows are letter groups (row 0 holds 1-15, row 4 holds 61-75).
 * GetOnBoardList first draws whether the card should hold a bingo after the base calls. It then
 * fills the grid with ten random called numbers plus uncalled ones and repeats the fill until
 * CheckIfBingo agrees.
 */
using UnityEngine;
using System;

public class NumberGenerator : MonoBehaviour {
	int nBingo;
	int nBallCall = CallListGenerator.nBallCall;
	int nBallMatch = CallListGenerator.nBallMatch;
	public int[,] onBoardList = new int[5, 5];
	int[] matchNumList=new int[CallListGenerator.nBallMatch];
	int[] callList=new int[CallListGenerator.nBallCall];
	int[] offCallList=new int[75 - CallListGenerator.nBallCall];
	int nRow = 5;
	int nCol = 5;
	// Box 배열
	bool[,] items = new bool[5, 5];

	public int[,] GetOnBoardList()
	{
		if (CallListGenerator.isTutOn) {
			SetTutNumber ();
			return onBoardList;
		}

		callList=CallListGenerator.GetCallList ();
		// ShuffleList works in place on the array GetCallList returns, so CallListGenerator's
		// shared lists are reordered too.
		callList = ShuffleList (callList);
		offCallList= CallListGenerator.GetOffCallList ();
		offCallList = ShuffleList (offCallList);
		bool willBingo = WillBeBingo ();
		MakeProperList ();
		bool isBingoMade = CheckIfBingo ();
		while (isBingoMade != willBingo) {
			MakeProperList ();
			isBingoMade = CheckIfBingo ();
		}
		return onBoardList;
	}
	void SetTutNumber()
	{
		// Row i starts at 15i+1 raised to even and steps by 2, e.g. row 0 is 2 to 10 and row 4 is
		// 62 to 70; the lines below then set the anti-diagonal and cell 0,0.
		for (int i = 0; i < 5; i++) {
			int x = 15 * i + 1;
			if (x % 2 != 0) {
				x++;
			}
			for(int j=0;j<5;j++){
				onBoardList [i,j] =x;
				x = x + 2;
			}
		}
		onBoardList [0,4]=15;
		onBoardList [1,3]=25;
		onBoardList [2,2]=45;
		onBoardList [3,1]=55;
		onBoardList [4,0]=65;
		onBoardList [0,0]=5;
	//  onBoardList[2,2] a free button

	}


	private bool WillBeBingo()
	{
		return GetWillBingo ();
	}
	private bool GetWillBingo()
	{ 
		string getList="0";
		if (PlayerPrefs.HasKey ("willBingoList")) {
			getList=PlayerPrefs.GetString("willBingoList","0");
		}
		if (getList == "0") {
			getList = getList + "1000100011";
		}
		// When only the leading "0" is left, the bag refills with ten flags; index 0 is never
		// drawn. Each refill holds four '1's, so four cards in ten aim for a bingo, and each drawn
		// flag is removed and saved at once.
		int index = UnityEngine.Random.Range(1,getList.Length);
		char c =getList[index];
		getList = getList.Remove(index,1);
		PlayerPrefs.SetString("willBingoList",getList);
		PlayerPrefs.Save();
		if (c == '0') {
			return false;
		} 
		else {
			return true;
		}
	}
	private bool CheckIfBingo()
	{
		resetResult ();
		for (int i = 0; i < matchNumList.Length; i++) {
			for (int j = 0; j < 5; j++) {
				for (int k = 0; k < 5; k++) {
					if (matchNumList [i] == onBoardList [j,k]) {
						items [j,k] = true;
					}
				}
			}
		}
		if (CountBingo () > 0) {
			return true;
		} else {
			return false;
		}
	}
	/// <summary>
	/// Refills until no cell is zero, since a letter group can get fewer than five numbers, then
	/// shuffles within each row.
	/// </summary>
	private void MakeProperList()
	{
		bool dobreak = false;
		MakeOnBoardList ();
		dobreak=CheckOnBoard();
		while (!dobreak) {
			MakeOnBoardList ();
			dobreak=CheckOnBoard();
		}
		{

			int n = 5;
			int rnd;
			int value;
			for (int x = 0; x < n; x++)
			{
				for (int y = 0; y < n; y++)
				{
					rnd = UnityEngine.Random.Range(0, y + 1);
					value = onBoardList [x,y];
					onBoardList [x,y] = onBoardList[x,rnd];
					onBoardList[x,rnd] = value;
				}
			}
		}
	}
	private bool CheckOnBoard()
	{
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 5; j++) {
				if (onBoardList [i,j] == 0) {
					return false;
				}
			}
		}
		return true;
	}
	private void MakeOnBoardList()
	{
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 5; j++) {
				onBoardList [i,j] = 0;
			}
		}
		matchNumList=GetMatchNumFromCallList ();
		SetOnBoard(matchNumList);
		SetOnBoard(offCallList);
	}
	private int[] GetMatchNumFromCallList()
	{
		int[] list = new int[nBallCall];
		int[] matchList = new int[nBallMatch];
		for (int i = 0; i < nBallCall; i++) {
			list [i] = callList [i];
		}
		list = ShuffleList (list);
		for (int i = 0; i < nBallMatch; i++) {
			matchList [i] = list [i];

		}
		return matchList;
	}
	private void SetOnBoard(int[] list)
	{
		for (int i = 0; i < list.Length; i++) {
			// The row comes from the range, e.g. 47 gives (47-1)/15 = 3. Each number takes the
			// first empty cell in its row, and once a row is full later numbers of that range are
			// dropped.
			int position = (list[i] - 1) / 15;
			for (int j = 0; j < 5; j++) {
				if (onBoardList [position,j] == 0) {
					onBoardList [position,j] = list [i];
					break;
				}
			}
		}
	}
	private int[] ShuffleList(int[] list) {
		{
			int n = list.Length;
			int rnd;
			int value;
			for (int i = 0; i < n; i++)
			{
				rnd = UnityEngine.Random.Range(0, i + 1);
				value = list[i];
				list[i] = list[rnd];
				list[rnd] = value;
			}

		}
		return list;
	}
	void resetResult () {
		for (int i = 0; i < nRow; i++) {
			for (int j = 0; j < nCol; j++) {
				items [i,j] = false;
			}
		}
		// free box
		items[2,2] = true;
	}
	/// <summary>
	/// Counts as Result.CountBingo does: each full row, column and diagonal, plus one when all four
	/// corners are marked.
	/// </summary>
	int CountBingo () {
		nBingo=0;
		int nTrue;
		// 수평열 체크
		for (int j = 0; j < nRow; j++) {
			nTrue = 0;
			for (int i = 0; i < nCol; i++) {
				if (items [j,i]) {
					nTrue++;
				}
			}
			if (nTrue == 5) {
				nBingo++;
			}
		}
		// 수직열 체크
		for (int j = 0; j < nRow; j++) {
			nTrue = 0;
			for (int i = 0; i < nCol; i++) {
				if (items [i,j]) {
					nTrue++;
				}
			}
			if (nTrue == 5) {
				nBingo++;
			}
		}
		// 좌상우하 체크
		nTrue = 0;
		for (int i = 0; i < nRow; i++) {
			if (items [i,i]) {
				nTrue++;
			}
		}
		if (nTrue == 5) {
			nBingo++;
		}
		// 우상좌하 체크
		nTrue = 0;
		for (int i = 0; i < nRow; i++) {
			if (items [4-i,i]) {
				nTrue++;
			}
		}
		if (nTrue == 5) {
			nBingo++;
		}
		// Corner = 4 Bingo
		nTrue = 0;
		if (items [0,0]) {
			nTrue++;
		}
		if (items [0,4]) {
			nTrue++;
		}
		if (items [4,0]) {
			nTrue++;
		}
		if (items [4,4]) {
			nTrue++;
		}
		if (nTrue == 4) {
			nBingo++;
		}
		return nBingo;
	}
}
