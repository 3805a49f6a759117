/*
 * Tracks which cells of one 5x5 card are daubed, with the centre cell free, and counts bingos from
 * them. Each full row, column or diagonal counts one, and all four corners together count one
 * more.
 */
using UnityEngine;

public class Result : MonoBehaviour {
	int BingoCount;

	// Box 배열
	public bool[,] items = new bool[5, 5];

	int nRow = 5;
	int nCol = 5;

	void Start () {
		ResetResultBoard ();
	}

	void Update () {
	}

	public void ResetResultBoard () {
		for (int i = 0; i < nRow; i++) {
			for (int j = 0; j < nCol; j++) {
				items [i,j] = false;
			}
		}
		// free box
		items[2,2] = true;
	}

	public void setValueToResult(int x, int y){
		items [x,y] = true;
	}
	public bool getValueFromResult(int x, int y){
		return items [x,y];
	}

	/// <summary>
	/// Draws cells at random until one is not daubed, e.g. r = 17 gives row 3, column 2; it returns
	/// only once such a cell exists, so the card must not be fully daubed.
	/// </summary>
	public Position GetNonDaubPosition()
	{
		Position pos;
		pos = new Position();
		bool isNot=false;
		while (!isNot) {
			int r=Random.Range(0,25);
			int x=r/5;
			int y=r%5;
			if (!items [x,y]) {
				pos.x=x;pos.y=y;
				isNot=true;
			}
		}
		return pos;
	}
	public bool CheckIfBingo () {
		int nBingo=CountBingo();
		if (nBingo>0) {
			return true;
		}
		else {
			return false;
		}
	}

	public int CountBingo () {
		BingoCount=0;
		int nTrue;
		// 수평열 체크
		for (int j = 0; j < nRow; j++) {
			nTrue = 0;
			for (int i = 0; i < nCol; i++) {
				if (items [j, i]) {
					nTrue++;
				}
			}
			if (nTrue == 5) {
				BingoCount++;
			}
		}
		// 수직열 체크
		for (int j = 0; j < nRow; j++) {
			nTrue = 0;
			for (int i = 0; i < nCol; i++) {
				if (items [i, j]) {
					nTrue++;
				}
			}
			if (nTrue == 5) {
				BingoCount++;
			}
		}
		// 좌상우하 체크
		nTrue = 0;
		for (int i = 0; i < nRow; i++) {
			if (items [i, i]) {
				nTrue++;
			}
		}
		if (nTrue == 5) {
			BingoCount++;
		}
		// 우상좌하 체크
		nTrue = 0;
		for (int i = 0; i < nRow; i++) {
			if (items [4 - i, i]) {
				nTrue++;
			}
		}
		if (nTrue == 5) {
			BingoCount++;
		}
		// Corner = 4 Bingo
		nTrue = 0;
		if (items [0, 0]) {
			nTrue++;
		}
		if (items [0, 4]) {
			nTrue++;
		}
		if (items [4, 0]) {
			nTrue++;
		}
		if (items [4, 4]) {
			nTrue++;
		}
		if (nTrue == 4) {
			BingoCount++;
		}
		return BingoCount;
	}
}
