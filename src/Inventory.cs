/*
 * Keeps the player's crafting inventory and draws it with immediate-mode GUI. Start fills a list
 * of eight items in a fixed order that OnGUI reads by position: indices 0 to 4 are the gathered
 * resources and 5, 6 and 7 are the fire, bridge and slingshot, all starting at zero. Pressing C
 * calls ToggleInv, which pauses time and disables the camera's MouseClick, and the same press
 * records where a fire will be placed. While the panel is open, the fire, bridge and sling flags
 * pick one recipe view at a time, and each view spends resources to craft its item or to use it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Inventory : MonoBehaviour {

	/// <summary>
	/// True while the crafting panel is open. OnGUI draws the tabs and recipe views only then, but
	/// it draws the resource counts at the bottom either way.
	/// </summary>
	public bool showInv;
	/// <summary>
	/// OnGUI uses the position in this list, not the item ID, so Start's add order must match the
	/// indices used there.
	/// </summary>
	public List<Item> inv = new List<Item>();
	private int _selectedIndex;
	public Item selectedItem;
	/// <summary>
	/// Set on each C press to the player's x and z, with y fixed at 0.01. The fire's Use button
	/// spawns the fire here, not where the player stands when it is clicked.
	/// </summary>
	public Vector3 playerPos;
	public GameObject plankMesh;
	public GameObject fireMesh;
	public Texture2D grey;
	/// <summary>
	/// At most one of these three flags is true at a time, because every button that sets one
	/// clears the other two. When all three are false, the panel shows only the three tab buttons.
	/// </summary>
	public bool fire = false;
	public bool bridge = false;
	public bool sling = false;
	/// <summary>
	/// The bridge Use button switches on this object's Bridge component. The button appears only
	/// while this field is set, and using it clears the field.
	/// </summary>
	public	GameObject targetBridge;

	// Use this for initialization
	void Start () {
		//gen items
		inv.Add(ItemGen.CreateItem(0));
		inv.Add(ItemGen.CreateItem(1));
		inv.Add(ItemGen.CreateItem(2));
		inv.Add(ItemGen.CreateItem(3));
		inv.Add(ItemGen.CreateItem(4));
		inv.Add(ItemGen.CreateItem(100));
		inv.Add(ItemGen.CreateItem(101));
		inv.Add(ItemGen.CreateItem(102));

		// ItemGen gives resource items an Amount of 1, so every count is zeroed here and the
		// player starts with nothing.
		for(int i = 0; i < inv.Count; i++)
		{
			inv[i].Amount = 0;
		}

		// Builds the path "Prefab/Fire" from the fire item's mesh name. The fire's Use button
		// clones this prefab.
		fireMesh = Resources.Load("Prefab/" + inv[5].MeshName) as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
		// Update still runs while Time.timeScale is 0, so the same key can close the panel after
		// ToggleInv has paused time.
		if(Input.GetKeyDown(KeyCode.C))
		{
			ToggleInv();
			playerPos = new Vector3(transform.position.x, 0.01f, transform.position.z);
		}
	}

	/// <summary>
	/// Returns the new visibility. Closing clears the three view flags, so the next opening starts
	/// on the tab list, and it restores time and camera clicks. Both paths look up an object named
	/// "Camera" and need a MouseClick component on it.
	/// </summary>
	public bool ToggleInv()
	{
		if(showInv == true)
		{
			showInv = false;
			GameObject.Find("Camera").GetComponent<MouseClick>().enabled = true;
			fire = false;
			bridge = false;
			sling = false;
			Time.timeScale = 1;
			return false;
		}

		else
		{
			showInv = true;
			GameObject.Find("Camera").GetComponent<MouseClick>().enabled = false;
			Time.timeScale = 0;
			return true;
		}
	}

	void OnGUI()
	{
		// Screen.width and Screen.height are ints, so the division truncates before the result
		// becomes a float. At 1366x768, hInt and vInt are both 85. Every rect below is laid out in
		// these 16x9 grid units.
		float hInt = Screen.width/16;
		float vInt = Screen.height/9;

		if(showInv == true)
		{
			// This tab list is a separate if from the chain below, so a tab clicked here switches
			// to its view within the same OnGUI pass.
			if(fire == false && bridge == false && sling == false)
			{
				//fire button
				if(GUI.Button(new Rect(0.5f * hInt, 5 * vInt, 0.75f * hInt, 0.75f * vInt), inv[5].Icon))
				{
					fire = true;
					bridge = false;
					sling = false;
				}

				//bridge button
				if(GUI.Button(new Rect(0.5f * hInt, 6 * vInt, 0.75f * hInt, 0.75f * vInt), inv[6].Icon))
				{
					fire = false;
					bridge = true;
					sling = false;
				}

				//slingshot button
				if(inv[7].Amount == 1)
				{
					// When exactly one slingshot is held, its tab is drawn as a plain texture
					// instead of a button, so the sling view cannot be opened from here.
					GUI.DrawTexture(new Rect(0.5f * hInt, 7 * vInt, 0.75f * hInt, 0.75f * vInt), inv[7].Icon);
				}

				else
				{
					if(GUI.Button(new Rect(0.5f * hInt, 7 * vInt, 0.75f * hInt, 0.75f * vInt), inv[7].Icon))
					{
					fire = false;
					bridge = false;
					sling = true;
				}
				}
			}

			// Fire view: the fire icon appears as the selected tab and as the product, and the
			// recipe is 3 sticks, 2 rocks and 1 grass, with each cost boxed over its icon.
			if(fire == true && bridge == false && sling == false)
			{
				//boxes
				GUI.DrawTexture(new Rect(0.5f * hInt, 5 * vInt, 4.75f * hInt, 2.75f * vInt), grey);
				GUI.DrawTexture(new Rect(0.5f * hInt, 5 * vInt, 0.75f * hInt, 0.75f * vInt), inv[5].Icon);

				GUI.DrawTexture(new Rect(2.875f * hInt,5.25f * vInt, 0.75f * hInt, 0.75f * vInt), inv[5].Icon);

				GUI.DrawTexture(new Rect(1.78f * hInt, 6.75f * vInt, 0.75f * hInt, 0.75f * vInt), inv[0].Icon);
				GUI.DrawTexture(new Rect(2.875f * hInt, 6.75f * vInt, 0.75f * hInt, 0.75f * vInt), inv[2].Icon);
				GUI.DrawTexture(new Rect(3.92f * hInt, 6.75f * vInt, 0.75f * hInt, 0.75f * vInt), inv[4].Icon);

				GUI.Box(new Rect(1.78f*hInt, 6.75f * vInt, 0.75f * hInt, 0.75f * vInt), "3");
				GUI.Box(new Rect(2.875f*hInt, 6.75f * vInt, 0.75f * hInt, 0.75f * vInt), "2");
				GUI.Box(new Rect(3.92f*hInt, 6.75f * vInt, 0.75f * hInt, 0.75f * vInt), "1");

				//use item
				if(inv[5].Amount > 0)
				{
					// Use appears only while a fire is held. Clicking it clones the fire prefab at
					// playerPos and spends one fire.
					if(GUI.Button(new Rect(3.92f * hInt, 5.25f * vInt, 1 * hInt, 0.5f * vInt), "Use"))
					{
						Instantiate(fireMesh, playerPos, Quaternion.identity);
						inv[5].Amount -= 1;
					}
				}

				//create item
				if(inv[0].Amount >= 3 && inv[2].Amount >= 2 && inv[4].Amount >= 1)
				{
					// Create appears only when all three costs are covered, so no count drops
					// below zero here. For example, 4 sticks, 2 rocks and 1 grass become 1, 0 and
					// 0, plus one fire.
					if(GUI.Button(new Rect(3.92f * hInt, 6 * vInt, 1 * hInt, 0.5f * vInt), "Create"))
					{
						inv[0].Amount -= 3;
						inv[2].Amount -= 2;
						inv[4].Amount -= 1;

						inv[5].Amount += 1;
					}
				}

				//bridge button
				if(GUI.Button(new Rect(0.5f * hInt, 6 * vInt, 0.75f * hInt, 0.75f * vInt), inv[6].Icon))
				{
					fire = false;
					bridge = true;
					sling = false;
				}

				//slingshot button
				if(inv[7].Amount == 1)
				{
					GUI.DrawTexture(new Rect(0.5f * hInt, 7 * vInt, 0.75f * hInt, 0.75f * vInt), inv[7].Icon);
				}

				else
				{
					if(GUI.Button(new Rect(0.5f * hInt, 7 * vInt, 0.75f * hInt, 0.75f * vInt), inv[7].Icon))
					{
						fire = false;
						bridge = false;
						sling = true;
					}
				}
			}

			else if(bridge == true && fire == false && sling == false)
			{
				//box
				GUI.DrawTexture(new Rect(0.5f * hInt, 5 * vInt, 4.75f * hInt, 2.75f * vInt), grey);
				// The bridge recipe costs 4 vines, 5 rocks and 2 logs, which matches the labels
				// and the create step below.
				GUI.Box(new Rect(2.875f*hInt,5.25f * vInt, 0.75f * hInt, 0.75f * vInt), inv[6].Icon);

				GUI.DrawTexture(new Rect(1.78f * hInt, 6.75f * vInt, 0.75f * hInt, 0.75f * vInt), inv[1].Icon);
				GUI.DrawTexture(new Rect(2.875f * hInt, 6.75f * vInt, 0.75f * hInt, 0.75f * vInt), inv[2].Icon);
				GUI.DrawTexture(new Rect(3.92f * hInt, 6.75f * vInt, 0.75f * hInt, 0.75f * vInt), inv[3].Icon);

				GUI.Box(new Rect(1.78f*hInt, 6.75f * vInt, 0.75f * hInt, 0.75f * vInt), "4");
				GUI.Box(new Rect(2.875f*hInt, 6.75f * vInt, 0.75f * hInt, 0.75f * vInt), "5");
				GUI.Box(new Rect(3.92f*hInt, 6.75f * vInt, 0.75f * hInt, 0.75f * vInt), "2");

				//use item
				if(inv[6].Amount > 0)
				{
					// Use needs both a bridge in hand and a targetBridge. It sets that object's
					// Bridge.bridge flag, clears the target so one item serves one target, and
					// spends one bridge.
					if(targetBridge != null)
					{
						if(GUI.Button(new Rect(3.92f * hInt, 5.25f * vInt, 1 * hInt, 0.5f * vInt), "Use"))
						{
						targetBridge.GetComponent<Bridge>().bridge = true;
						targetBridge = null;
						inv[6].Amount -= 1;
						}
					}
				}

				//create item
				if(inv[1].Amount >= 4 && inv[2].Amount >= 5 && inv[3].Amount >= 2)
				{
					// Worked example: 6 vines, 5 rocks and 3 logs leave 2, 0 and 1, plus one
					// bridge.
					if(GUI.Button(new Rect(3.92f * hInt, 6 * vInt, 1 * hInt, 0.5f * vInt), "Create"))
					{
						inv[1].Amount -= 4;
						inv[2].Amount -= 5;
						inv[3].Amount -= 2;

						inv[6].Amount += 1;
					}
				}

				//fire button
				if(GUI.Button(new Rect(0.5f * hInt, 5 * vInt, 0.75f * hInt, 0.75f * vInt), inv[5].Icon))
				{
					fire = true;
					bridge = false;
					sling = false;
				}

				//icon
				GUI.DrawTexture(new Rect(0.5f * hInt, 6 * vInt, 0.75f * hInt, 0.75f * vInt), inv[6].Icon);

				//slingshot button
				if(inv[7].Amount == 1)
				{
					GUI.DrawTexture(new Rect(0.5f * hInt, 7 * vInt, 0.75f * hInt, 0.75f * vInt), inv[7].Icon);
				}

				else
				{
					if(GUI.Button(new Rect(0.5f * hInt, 7 * vInt, 0.75f * hInt, 0.75f * vInt), inv[7].Icon))
					{
						fire = false;
						bridge = false;
						sling = true;
					}
				}
			}

			else if(sling == true && fire == false && bridge == false)
			{
				//box
				GUI.DrawTexture(new Rect(0.5f * hInt, 5 * vInt, 4.75f * hInt, 2.75f * vInt), grey);
				// In the sling view, Create is offered only while no slingshot is held, so this
				// panel crafts at most one.
				GUI.DrawTexture(new Rect(2.875f*hInt,5.25f * vInt, 0.75f * hInt, 0.75f * vInt), inv[7].Icon);

				//items for sling
				GUI.DrawTexture(new Rect(1.78f * hInt, 6.75f * vInt, 0.75f * hInt, 0.75f * vInt), inv[0].Icon);
				GUI.DrawTexture(new Rect(2.875f * hInt, 6.75f * vInt, 0.75f * hInt, 0.75f * vInt), inv[1].Icon);
				GUI.DrawTexture(new Rect(3.92f * hInt, 6.75f * vInt, 0.75f * hInt, 0.75f * vInt), inv[2].Icon);

				// These labels show the recipe cost: 3 sticks, 2 vines and 1 rock, matching the
				// create step below.
				GUI.Box(new Rect(1.78f*hInt, 6.75f * vInt, 0.75f * hInt, 0.75f * vInt), "3");
				GUI.Box(new Rect(2.875f*hInt, 6.75f * vInt, 0.75f * hInt, 0.75f * vInt), "2");
				GUI.Box(new Rect(3.92f*hInt, 6.75f * vInt, 0.75f * hInt, 0.75f * vInt), "1");

				//use item
				if(inv[7].Amount > 0 && inv[0].Amount >= 1)
				{
					// This area appears only when a slingshot and at least one stick are held. Its
					// hint text points the player to left clicking in the game.
					bool show = false;
					if(GUI.Button(new Rect(3.92f * hInt, 5.25f * vInt, 1 * hInt, 0.5f * vInt), "Use"))
					{
						show = true;
					}
					show = true;
					if(show)
						GUI.Box(new Rect(0.5f * hInt, 4 * vInt, 4.75f * hInt, 0.75f * vInt), "Left Click to Use in Game");

					if(sling == false)
					{
						show = false;
					}
				}

				//create item
				if(inv[7].Amount <= 0 && inv[0].Amount >= 3 && inv[1].Amount >= 2 && inv[2].Amount >= 1)
				{
					// Worked example: 3 sticks, 2 vines and 1 rock become 0, 0 and 0, plus one
					// slingshot.
					if(GUI.Button(new Rect(3.92f * hInt, 6 * vInt, 1 * hInt, 0.5f * vInt), "Create"))
					{
						inv[0].Amount -= 3;
						inv[1].Amount -= 2;
						inv[2].Amount -= 1;
						inv[7].Amount += 1;
					}
				}

				//fire button
				if(GUI.Button(new Rect(0.5f * hInt, 5 * vInt, 0.75f * hInt, 0.75f * vInt), inv[5].Icon))
				{
					fire = true;
					bridge = false;
					sling = false;
				}

				//bridge button
				if(GUI.Button(new Rect(0.5f * hInt, 6 * vInt, 0.75f * hInt, 0.75f * vInt), inv[6].Icon))
				{
					fire = false;
					bridge = true;
					sling = false;
				}

				//icon
				GUI.DrawTexture(new Rect(0.5f * hInt, 7 * vInt, 0.75f * hInt, 0.75f * vInt), inv[7].Icon);
			}
		}

		//bottom row create
		GUI.DrawTexture(new Rect(0.5f * hInt, 8 * vInt, 0.75f * hInt, 0.75f * vInt), inv[0].Icon);
		// The bottom row sits outside the showInv check, so the five resource icons stay on screen
		// when the panel is closed.
		GUI.DrawTexture(new Rect(1.5f * hInt, 8 * vInt, 0.75f * hInt, 0.75f * vInt), inv[1].Icon);
		GUI.DrawTexture(new Rect(2.5f * hInt, 8 * vInt, 0.75f * hInt, 0.75f * vInt), inv[2].Icon);
		GUI.DrawTexture(new Rect(3.5f * hInt, 8 * vInt, 0.75f * hInt, 0.75f * vInt), inv[3].Icon);
		GUI.DrawTexture(new Rect(4.5f * hInt, 8 * vInt, 0.75f * hInt, 0.75f * vInt), inv[4].Icon);

		// Each count is boxed over its own icon, one grid unit apart, in list order 0 to 4.
		GUI.Box(new Rect(0.5f*hInt, 8 * vInt, 0.75f * hInt, 0.75f * vInt), inv[0].Amount.ToString());
		GUI.Box(new Rect(1.5f*hInt, 8 * vInt, 0.75f * hInt, 0.75f * vInt), inv[1].Amount.ToString());
		GUI.Box(new Rect(2.5f*hInt, 8 * vInt, 0.75f * hInt, 0.75f * vInt), inv[2].Amount.ToString());
		GUI.Box(new Rect(3.5f*hInt, 8 * vInt, 0.75f * hInt, 0.75f * vInt), inv[3].Amount.ToString());
		GUI.Box(new Rect(4.5f*hInt, 8 * vInt, 0.75f * hInt, 0.75f * vInt), inv[4].Amount.ToString());
	}
}
