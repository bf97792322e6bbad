using UnityEngine;
using System.Collections.Generic;

public class Parser : MonoBehaviour {

	public static bool isInterfaceBusy = false;
	
	public static List<string> materials = new List<string>();
	
	private static List<string> gifts = new List<string>();
	private static int nextGift;
	
	/// <summary>
	/// Reads the gift list, one item's file name a line, three to a set, and opens the gifts panel
	/// with the first set.
	/// </summary>
	void Start ()
	{
		gifts.Clear();
		nextGift = 0;
		
		foreach(string line in Resources.Load<TextAsset>("Pokloni").text.Split('\n'))
		{
			if(line.Trim() != string.Empty)
			{
				gifts.Add(line.Trim());
			}
		}
		
		SetNextMaterials();
		
		if(materials.Count > 0)
		{
			isInterfaceBusy = true;
			
			GameObject pokloni = GameObject.Find("Pokloni");
			pokloni.GetComponent<Pokloni>().setMaterials();
			pokloni.animation.Play("Inapp izlazi");
		}
	}
	
	/// <summary>
	/// Puts the next set of three in place of the last; with fewer than three left, none.
	/// </summary>
	public static void SetNextMaterials()
	{
		materials.Clear();
		
		if(gifts.Count - nextGift >= 3)
		{
			materials.AddRange(gifts.GetRange(nextGift, 3));
			nextGift += 3;
		}
	}
}
