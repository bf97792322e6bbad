using UnityEngine;
using System.Collections;

public class ResetDugmici : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void DisableResetButton()
	{
		// Acts only on the reverse (closing) play, and deactivates 0.01 s later rather than inside
		// the event call.
		if(animation["Reset idugmici izlaze"].speed==-1)
		{
			StartCoroutine("WaitToDisable");
		}
	}
	
	IEnumerator WaitToDisable()
	{
		yield return new WaitForSeconds(0.01f);
		gameObject.SetActive(false);
    }
}
