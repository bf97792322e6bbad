/*
 * Shows a three-item gift panel whose slide animation is "Inapp izlazi". ClosePokloni plays that
 * clip backwards, and OpenEvent acts only while it is set to run backwards. If the "Kartica
 * pokloni_0" object is hidden, OpenEvent asks Parser for the next material names; if any come
 * back, it puts thumbnails on the three items, shows that object with a "more items coming"
 * caption and plays the panel forward. If the object is already visible, OpenEvent only clears
 * Parser.isInterfaceBusy. Start must run first to find the named children.
 */
using UnityEngine;
using System.Collections.Generic;


public class Pokloni : MonoBehaviour {
	
	
	private GameObject item1;
	private GameObject item2;
	private GameObject item3;
	private GameObject sat;
	private GameObject textGore;
	private GameObject textDole;
	
	/// <summary>
	/// Shared across instances: each Start appends three children, and setMaterials uses only
	/// indices 0 to 2.
	/// </summary>
	public static List<GameObject> listItem = new List<GameObject>();
	
	

	// Use this for initialization
	void Start ()
	{
		item1 = gameObject.transform.FindChild("Item1").gameObject;
		item2 = gameObject.transform.FindChild("Item2").gameObject;
		item3 = gameObject.transform.FindChild("Item3").gameObject;
		sat = gameObject.transform.FindChild("Kartica pokloni_0").gameObject;
		
		textGore = gameObject.transform.FindChild("textGore").gameObject;
		textDole = gameObject.transform.FindChild("textDole").gameObject;
		
		listItem.Add(item1);
		listItem.Add(item2);
		listItem.Add(item3);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void OpenEvent()
	{
		if(animation["Inapp izlazi"].speed==-1 && !sat.renderer.enabled)
		{
			if(setNextMaterials())
			{
				SoundManager.PlayPopout();
				
				animation.Stop("Inapp izlazi");
				animation["Inapp izlazi"].normalizedTime = 0.0f;
				animation["Inapp izlazi"].speed = 1.0f;			
				animation.Play("Inapp izlazi");
			}
		}
		else if(animation["Inapp izlazi"].speed==-1 && sat.renderer.enabled)
		{
			Parser.isInterfaceBusy = false;
		}
	}
	

	public void CloseEvent()
	{}
	
	public void ClosePokloni()
	{
		SoundManager.PlayClick();
		
		// Starting at 0.99999 with speed −1 plays the clip backwards from its end.
		animation["Inapp izlazi"].normalizedTime = 0.99999f;
		animation["Inapp izlazi"].speed = -1.0f;	
		animation.Play("Inapp izlazi");
	}
	
	public void setFont(Font font)
	{
		textGore.TextMesh().font = font;
		textGore.renderer.material = font.material;
		
		textDole.TextMesh().font = font;
		textDole.renderer.material = font.material;
	}

	public void setMaterials()
	{
		sat.renderer.enabled = false;
		
		textGore.GetComponent<TextMesh>().text = LanguageManager.greatNewItems;
		textDole.GetComponent<TextMesh>().text = string.Empty;
		
		textGore.TextMesh().characterSize = 0.01f;
		textGore.TextMesh().AdjustFontSize(true, true);
		textDole.TextMesh().characterSize = 0.01f;
		textDole.TextMesh().AdjustFontSize(true, true);
		
		Debug.Log("setMaterials()    : " + Parser.materials.Count);
		for(int i=0; i<3; i++)
		{
			string matName = Parser.materials[i];
			
			// Parser.materials needs at least three entries. The last four characters are stripped
			// from each name before it is loaded from Resources/ThumbMaterial; for example,
			// "shoe.png" becomes "shoe".
			Material mat = Resources.Load<Material>("ThumbMaterial/"+matName.Substring(0,matName.Length-4));
			
			listItem[i].renderer.material = mat;
		}
	}
	
	public bool setNextMaterials()
	{
		Parser.SetNextMaterials();
		if(Parser.materials.Count>0)
		{
			// setMaterials hides the object and writes its own caption, but the lines below
			// overwrite both, so after a true return the object is visible and shows moreItems and
			// coming.
			setMaterials();
		}
		else
		{
			Debug.Log("11111111111111111111111   if(Parser.materials.Count = "+Parser.materials.Count); return false;
		}
		
		sat.renderer.enabled = true;
		
		textGore.GetComponent<TextMesh>().text = LanguageManager.moreItems;
		textDole.GetComponent<TextMesh>().text = LanguageManager.coming + " ....";
		
		textGore.TextMesh().characterSize = 0.01f;
		textGore.TextMesh().AdjustFontSize(true, true);
		textDole.TextMesh().characterSize = 0.01f;
		textDole.TextMesh().AdjustFontSize(true, true);
		
		return true;
	}
}
