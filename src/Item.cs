/*
 * Plain data for one inventory entry; Game.Describe prints its Name and Amount.
 */
using UnityEngine;

public class Item {

	public string Name;
	public int ID;
	public int Amount;
	public Texture2D Icon;
	public string MeshName;
}
