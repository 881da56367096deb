/*
 * Runs a 3×3 sliding puzzle over two parallel sets of nine pieces, Pic and GPic, that always move
 * together. Start maps each slot to its piece, hides piece 8 as the blank, and scrambles with
 * random taps. It then taps the blank back to slot 8. Clicks on PBtn0–PBtn8 call SlideMove, which
 * swaps a neighbouring cell with the blank. Solving disables the buttons and sends Manager
 * "TenkeyOff".
 */
using UnityEngine;

public class SlidePazzule : MonoBehaviour {
	public GameObject Manager;

	/// <summary>
	/// Slot index that currently holds the blank piece.
	/// </summary>
	private int StateBlack;
	public bool ClearFlg;
	/// <summary>
	/// Cleared during a move and restored by ClerCheck unless solved, so after a clear SlideMove
	/// ignores all taps.
	/// </summary>
	bool TapFlg = true;

	private GameObject[] Pic = new GameObject[9];
	/// <summary>
	/// MovePic[i] is the piece now at slot i; ClerCheck compares it with the piece's own name.
	/// </summary>
	private GameObject[] MovePic = new GameObject[9];
	private Vector3[] PicPos = new Vector3[9];

	private GameObject[] GPic = new GameObject[9];
	private GameObject[] GMovePic = new GameObject[9];
	private Vector3[] GPicPos = new Vector3[9];

	private int[] RandomArry = new int[9];

	/// <summary>
	/// Neighbours of each slot in row-major order; PuzzleDirection gives each neighbour's side in
	/// the same order.
	/// </summary>
	private int[][] PuzzleRule = new int[][] { 
		new int[] { 1, 3 }, 
		new int[] { 0, 2, 4 }, 
		new int[] { 1, 5 },
		new int[] { 0, 4, 6 },
		new int[] { 1, 3, 5, 7 },
		new int[] { 2, 4, 8 },
		new int[] { 3, 7 },
		new int[] { 4, 6, 8 },
		new int[] { 5, 7 },
	};

	private string[][] PuzzleDirection = new string[][] {
		new string[] { "right", "bottom" },
		new string[] { "left", "right", "bottom" },
		new string[] { "left", "bottom" },
		new string[] { "top", "right", "bottom" },
		new string[] { "top", "left", "right", "bottom" },
		new string[] { "top", "left", "bottom" },
		new string[] { "top", "right" },
		new string[] { "top", "left", "right" },
		new string[] { "top", "left" },
	};

	/// <summary>
	/// Tap sequences, indexed by blank slot 0–7, that walk the blank to slot 8. Taps not next to
	/// the blank do nothing: blank 0 moves with 1 and 2, skips 3, then goes 5 and 8.
	/// </summary>
	private int[][] PuzzleFormat = new int[][] {
		new int[] { 1, 2, 3, 5, 8 },
		new int[] { 2, 3, 5, 8 },
		new int[] { 5, 8 },
		new int[] { 4, 5, 8 },
		new int[] { 5, 8 },
		new int[] { 8 },
		new int[] { 7, 8 },
		new int[] { 8 },
	};

	// Use this for initialization
	void Start () {
		// In the Seconds or Third play modes, or with the item already collected, the puzzle is
		// not built; a saved clear leaves only PBtnClear clickable.
		if (PlayerPrefs.GetString("PlayName", string.Empty) == "Seconds" || PlayerPrefs.GetString("PlayName", string.Empty) == "Third") return;
		if (PlayerPrefs.GetString("GetItem_trump_diamond", string.Empty) == "get") return;

		if (PlayerPrefs.GetString("AdventItem_PBtnClear", string.Empty) == "advent"){
			for ( int i = 0 ; i < Pic.Length ; i++ ) {
				GameObject.Find("PBtn" +  i).collider.enabled = false;
			}
			GameObject.Find("PBtnClear").collider.enabled = true;
			return;
		}
		
		for ( int i = 0 ; i < Pic.Length ; i++ ) {
			Pic[i] = GameObject.Find("Pic" + i);
			GPic[i] = GameObject.Find("GPic" + i);
			PicPos[i] = Pic[i].transform.localPosition;
			GPicPos[i] = GPic[i].transform.localPosition;
			RandomArry[i] = i;
		}

		// RandomArry holds the identity, so this loop puts every piece back where it was.
		for ( int i = 0 ; i < Pic.Length ; i++ ) {
			Pic[i].transform.localPosition = PicPos[RandomArry[i]];
			GPic[i].transform.localPosition = GPicPos[RandomArry[i]];
		}

		for ( int i = 0 ; i < MovePic.Length ; i++ ) {
			for ( int j = 0 ; j < MovePic.Length ; j++ ) {
				if ( PicPos[i] == Pic[j].transform.localPosition ) {
					MovePic[i] = Pic[j];
					GMovePic[i] = GPic[j];
				}
			}
		}

		Pic[RandomArry.Length-1].renderer.enabled = false;
		GPic[RandomArry.Length-1].renderer.enabled = false;
		
		StateBlack = RandomArry.Length-1;
		
		for ( int i = 0 ; i < 2000 ; i++ ) {
			// Integer Random.Range excludes its maximum, so taps pick slots 0–7; only taps next to
			// the blank move anything.
			var Num = Random.Range(0,RandomArry.Length-1);
			SlideMove(Num);
		}

		SlideFormat();
	}

	void SlideFormat () {
		// Slot 8 has no PuzzleFormat entry, so returning here also avoids an out-of-range index.
		if ( StateBlack == RandomArry.Length-1 ) return;

		var SwitchArry = PuzzleFormat[StateBlack];
		for ( int i = 0 ; i < SwitchArry.Length ; i++ ) {
			SlideMove(SwitchArry[i]);
		}
	}

	/// <summary>
	/// A tapped slot swaps with the blank only if the blank is among its neighbours. Transforms and
	/// MovePic entries swap together, keeping the array in step with positions.
	/// </summary>
	void SlideMove ( int No ) {
		if ( !TapFlg ) return;

		bool FlgCheck = false;
		var SwitchArray = PuzzleRule[No];
		var SwitchDirection = PuzzleDirection[No];
		int FlgNo = 0;
		string DirectionFlg = string.Empty;
		for ( int i = 0 ; i < SwitchArray.Length ; i++ ) {
			if ( SwitchArray[i] == StateBlack ) {
				FlgCheck = true;
				FlgNo = SwitchArray[i];
				DirectionFlg = SwitchDirection[i];
			}
		}

		if ( !FlgCheck ) return;

		TapFlg = false;

		Vector3 Position2 = MovePic[No].transform.localPosition;

		MovePic[No].transform.localPosition = MovePic[FlgNo].transform.localPosition;
		MovePic[FlgNo].transform.localPosition = Position2;
		GameObject PicCopy = MovePic[No];

		MovePic[No] = MovePic[FlgNo];
		MovePic[FlgNo] =PicCopy;

		Vector3 GPosition2 = GMovePic[No].transform.localPosition;
		
		GMovePic[No].transform.localPosition = GMovePic[FlgNo].transform.localPosition;
		GMovePic[FlgNo].transform.localPosition = GPosition2;
		GameObject GPicCopy = GMovePic[No];
		
		GMovePic[No] = GMovePic[FlgNo];
		GMovePic[FlgNo] = GPicCopy;
		
		StateBlack = No;

		ClerCheck();
	}

	void ClerCheck () {
		int ClearCnt = 0;
		for ( int i = 0 ; i < MovePic.Length ; i++ ) {
			// Names such as "Pic3" give the digit after three characters; all nine pieces, blank
			// included, must match.
			var Num = int.Parse(MovePic[i].name.Substring(3));
			if ( Num == i ) ClearCnt += 1;
		}

		if ( ClearCnt != MovePic.Length ) TapFlg = true;
		else {
			ClearFlg = true;
			for ( int i = 0 ; i < Pic.Length ; i++ ) {
				GameObject.Find("PBtn" + i).collider.enabled = false;
			}
			ClearOk();
		}
	}

	void ClearOk () {
		Manager.SendMessage("TenkeyOff");
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			// Rayの生成
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit, Mathf.Infinity)){
				string name = hit.transform.name;
				// Only five-character names starting with "PBtn" count, so the last character is
				// slot 0–8.
				if ( name.Length == 5 && name.Substring(0,4) == "PBtn" ) {
					SlideMove(int.Parse(name.Substring(4)));
				}
			}
		}
	}
}
