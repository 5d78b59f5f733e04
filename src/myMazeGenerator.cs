using UnityEngine;

[System.Serializable]
public class myMazeGenerator : myjavamaze {

	public int width = 19;
	public int height = 19;
	public string MazeString;

	// Ready before michmaze's Start: every second character of each row that display() draws becomes
	// one cell, "0" where it is blank and "X" where it is a wall.
	public void Awake ()
	{
		string[] rows = ((string)display(makemaze((width-1)/2, (height-1)/2))).Split(new string[] {"\r\n"}, System.StringSplitOptions.RemoveEmptyEntries);
		string[] grid = new string[rows.Length];
		for (int i = 0; i < rows.Length; i++)
		{
			for (int j = 0; j < rows[i].Length; j += 2)
				grid[i] += rows[i][j] == ' ' ? "0" : "X";
		}
		MazeString = string.Join("\n", grid);
	}
}
