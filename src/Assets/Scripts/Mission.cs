/*
 * Holds a mission's type, remaining amount and single-run flag, built from typed values or from
 * three strings.
 */
using UnityEngine;

[System.Serializable]
public class Mission {
	public string type;
	public float leftToFinish;
	public bool singleRun;
	public int difficulty;
	
	public Mission(string tip, float left, bool single){
		type = tip;
		leftToFinish = left;
		singleRun = single;	
	}
	
	public Mission(string text1, string text2, string text3){
		type = text1;
		// int.Parse throws a FormatException on decimal text such as "2.5".
		leftToFinish = int.Parse(text2);
		singleRun = bool.Parse(text3);	
	}
}
