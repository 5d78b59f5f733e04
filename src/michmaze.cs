/*
 * Start copies maze text, width and height from the myMazeGenerator component on mazecube, then
 * makeMaze splits that text into rows and builds a 3-unit cube for each interior "X", parented to
 * this object. On map5 one cell is set to "0" first, so it gets no cube.
 */
using UnityEngine;

[System.Serializable]
public class michmaze : MonoBehaviour {

	public GameObject mazecube;
	public Material brick;
	string MazeString = "";
	int width;
	int height;
	[System.NonSerialized]
	static UnityScript.Lang.Array mazearray;
	int t;

	// Use this for initialization
	public void Start () 
{
		MazeString=((myMazeGenerator)mazecube.GetComponent("myMazeGenerator")).MazeString;
		width=((myMazeGenerator)mazecube.GetComponent("myMazeGenerator")).width;
		height=((myMazeGenerator)mazecube.GetComponent("myMazeGenerator")).height;
		print("michmaze width = "+width+" height = "+height+" js = \n" + MazeString);
		makeMaze();
	}
	
	// Update is called once per frame
	public void Update () {
	
	}



	public void makeMaze()
	{
		int MScale = 3;
		string[] mazearray=MazeString.Split('\n');

		if (Application.loadedLevelName=="map5")
			RemoveLev5(mazearray);

		// Rows are indexed by i and bounded by width, columns by j and height; the outer row and
		// column are skipped.
		for (int i=1; i<width-1; i++) {
			for (int j=1; j<height-1; j++) {


				var s=mazearray[i];

				if (s.Substring(j,1)=="X") {
					var mazeCell = GameObject.CreatePrimitive(PrimitiveType.Cube);
					// y is 1.5 because MScale/2 is integer division giving 1, so row 2, column 4
					// lands at (12, 1.5, 6).
					mazeCell.transform.position = new Vector3(j*MScale, 0.5f+MScale/2, i*MScale);
					var scale = mazeCell.transform.localScale;
					scale.x = MScale;
					scale.z = MScale;
					scale.y = MScale;
					mazeCell.transform.localScale = scale;
					if(brick) mazeCell.renderer.material = brick;
					mazeCell.transform.parent = transform;
				}
			}
		}
		t = 1;
	}

	public void RemoveBlocks(string[] rows)
	{
		rows[0] = rows[0].Substring(0,9)+"0"+rows[0].Substring(9+1);
		// Substring(0,0) is empty, so this replaces the first character of row 9.
		rows[9] = rows[9].Substring(0,0)+"0"+rows[9].Substring(0+1);
		rows[9] = rows[9].Substring(0,18)+"0"+rows[9].Substring(18+1);
		rows[18] = rows[18].Substring(0,9)+"0"+rows[18].Substring(9+1);
		rows[0] = rows[0].Substring(0,1)+"0"+rows[0].Substring(1+1);
		rows[18] = rows[18].Substring(0,17)+"0"+rows[18].Substring(17+1);
	


	}

	public void RemoveLev5(string[] rows)
	{
		// Strings are immutable, so the edited row is written back into the array that makeMaze
		// reads.
		rows[8] = rows[8].Substring(0,8)+"0"+rows[8].Substring(8+1);


	}

}
