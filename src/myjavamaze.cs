/*
 * Generates a random maze by depth-first backtracking and renders it as ASCII text; Start builds a
 * 6 by 6 maze and hands it to display. makemaze fills the shared horiz and verti tables with open
 * passages and returns them with the size in a Hash. display reads that Hash back and uses isSet
 * to treat any missing or non-true entry as a wall.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class myjavamaze : MonoBehaviour {

/// <summary>
/// horiz[x][y] true opens the wall between cells (x, y) and (x, y+1); verti[x][y] opens the wall
/// between (x, y) and (x+1, y).
/// </summary>
public Array horiz;
public Array verti;
public myjavamaze ()
	{
	horiz = new Array();
	verti = new Array();
	}

public void Start ()
{
print ("myjavamaze2");
display(makemaze(6,6));
}

public Boo.Lang.Hash makemaze(object x, object y)
{
    int width = System.Convert.ToInt32(x);
    int height = System.Convert.ToInt32(y);
    // One passage is carved for each newly reached cell, so a width-by-height maze needs this
    // many; a zero dimension gives -1 and returns null.
    var count = width * height - 1;
	
    if (count < 0) {
        print("illegal maze dimensions");
        return null;
    }
	
	for (var i = 0 ; i <= width ; i++) {
		horiz[i] = new Array();
    }
	
	for (var i = 0 ; i <= height ; i++) {
		verti[i] = new Array();
    }
	
	// Start the generation at a random spot
    var here = new Array(Random.Range(0, width), Random.Range(0, height));
	print("here=" + here);
    var stack = new Array(); // array of arrays
    stack.Push(here);
	
	// Here true means not yet visited. The grid is offset by one, so the outer ring, false or
	// absent, stops the walk without bounds checks on the neighbours.
	var visited = new Array();
	for(var i = 0 ; i < width+2 ; i++) {
        visited[i] = new Array();
		for (var j = 0 ; j < height+1; j++) {
			print("unvisited " + i + " = " + visited[i]);
			if (i == 0 || i == width+1 || j == 0 || j == height+1) {
				((Array)visited[i])[j] = false;
				continue;
			}
			if (i == (int)here[0] + 1 && j == (int)here[1] + 1) {
				((Array)visited[i])[j] = false;
				continue;
			}
			((Array)visited[i])[j] = true;
		}   
    }
	    
    while (0 < count) {
        int hx = (int)here[0];
        int hy = (int)here[1];
		var dirs = new Array(new Array(hx + 1, hy), new Array(hx, hy + 1), 
                 new Array(hx - 1, hy), new Array(hx, hy - 1));
        var nexts = new Array();
        
        for (var i = 0; i < 4; i++) {
            var dir = (Array)dirs[i];
            if (isSet(visited, (int)dir[0] + 1, (int)dir[1] + 1)) nexts.Push (dir);
        }
		
        if (nexts.length > 0) { // There are unvisited DIRECTIONS = nexts whose values are 
		                        // arrays of size 2 representing neighbor cell coordinates    
            count--;
            // Marks the chosen neighbour as reached before moving into it; a dead end instead
            // backtracks by popping the stack.
            var next = (Array)nexts[Random.Range(0, nexts.length)];
            int nx = (int)next[0];
            int ny = (int)next[1];
            ((Array)visited[nx + 1])[ny + 1] = false;
            
            // The stored index is the smaller coordinate: moving from (2, 3) to (2, 2) sets
            // horiz[2][2], and moving from (2, 3) to (3, 3) sets verti[2][3].
            if (nx == hx)
                ((Array)horiz[hx])[(hy + ny - 1) / 2] = true;
            else
                ((Array)verti[(hx + nx - 1) / 2])[hy] = true;
                
            here = next;
            stack.Push(here);
        }
        else {
			here = (Array)stack.Pop();
        }
    }
	 
    var maze = new Boo.Lang.Hash();
    maze["x"] = x;
    maze["y"] = y;
    maze["horiz"] = horiz;
    maze["verti"] = verti;
    return maze;
}

private static bool isSet(Array grid, int i, int j)
{
    if (i < 0 || i >= grid.length) return false;
    var row = grid[i] as Array;
    if (row == null || j < 0 || j >= row.length) return false;
    return row[j] is bool && (bool)row[j];
}
 
public void printmaze ()
{
}

public object display(object m)
{
    var maze = (Boo.Lang.Hash)m;
    int mx = (int)maze["x"];
    int my = (int)maze["y"];
    var mhoriz = (Array)maze["horiz"];
    var mverti = (Array)maze["verti"];
    var a = new Array();
    
    // Text rows alternate wall lines and cell lines, 2*x+1 of them, each 4*y+1 characters wide, so
    // a 6 by 6 maze prints 13 lines of 25.
    for (var j = 0; j < mx * 2 + 1; j++) {
        var str = new Array(); // char array
        var mod = j % 2;
        if (mod == 0) {
            for (var k = 0; k < my * 4 + 1; k++) {
                if (k % 4 == 0) {
                    str[k] = "+";
                } else if (j > 0 && isSet(mverti, j / 2 - 1, k / 4)) {
                    str[k] = " ";
                } else {
                    str[k] = "-";
                }
            }
        }
        else {
            for (var k = 0; k < my * 4 + 1; k++) {
                if (k % 4 == 0) {
                    if (k > 0 && isSet(mhoriz, (j - 1) / 2, k / 4 - 1)) {
                        str[k] = " ";
                    } else {
                        str[k] = "|";
                    }
                }
                else {
                    str[k] = " ";
                }
            }
        }    
        // Opens the top edge of the first cell as an entrance; the next line opens the right edge
        // of the last cell as an exit.
        if (j == 0) {
			str[1] = str[2] = str[3] = " ";
		}
        if (j == mx*2-1) str[4*my] = " ";
			
        a.Push(str.Join("") + "\r\n");
        print(a);
    }
	return a.Join("");
}

}
