using UnityEngine;
using System.Collections;

public class QuadItem : MonoBehaviour {

	public void KliknutAnimacijaGotova()
	{
		// The click has played out, so the interface takes taps again.
		Parser.isInterfaceBusy = false;
	}
}
