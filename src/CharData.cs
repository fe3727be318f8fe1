/*
 * Serializable record of one character: its id, name, ownership and special or achievement flags,
 * plus a part count alongside the parts obtained.
 */
using UnityEngine;

[System.Serializable]
public class CharData
{

	public int id;
	public string name;
	public bool isGot;
	public bool isSpecial;
	public int charPart;
	public int charPartGot;
	public bool isAchievement;

	public CharData()
	{
		id = -1;
		name = string.Empty;
		isGot = false;
		isSpecial = false;
		charPart = 0;
		charPartGot = 0;
		isAchievement = false;
	}
	
	/// <summary>
	/// One shared placeholder with id -1 and every other field empty, zero or false, the same
	/// values the parameterless constructor gives.
	/// </summary>
	public static CharData empty = new CharData(-1,string.Empty,  false , false , 0 , 0 , false);

	public CharData(int id, string name , bool isGot , bool isSpecial, int charPart , int charPartGot ,  bool isAchievement)
	{
		this.id = id;
		this.name = name;
		this.isGot = isGot;
		this.isSpecial = isSpecial;
		this.charPart = charPart;
		this.charPartGot = charPartGot;
		this.isAchievement = isAchievement;
	}
}
