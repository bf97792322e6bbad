/*
 * Receives animation events: a click event is forwarded to the parent's QuadItem, and a hide event
 * turns off this object's renderer and its first child's 0.05 s later.
 */
using UnityEngine;
using System.Collections;

public class Buy : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void KliknutAnimacijaGotova()
	{
		transform.parent.gameObject.GetComponent<QuadItem>().KliknutAnimacijaGotova();
	}
	
	
	public void SklanjaSeAnimacijaGotova()
	{
		StartCoroutine("WaitToDisableRenderers");
	}
	
	IEnumerator WaitToDisableRenderers()
	{
		yield return new WaitForSeconds(0.05f);
		gameObject.renderer.enabled = false;
		transform.GetChild(0).renderer.enabled = false;
	}
}
