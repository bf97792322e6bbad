/*
 * Drives the photo-mode view of a doll. A single-pointer drag that starts on the "DevojkaHolder"
 * collider spins the doll, and a quick double tap resets the view. In photo mode, two touches are
 * classed as either a pinch that changes the camera's field of view or a drag that slides the doll
 * within fixed bounds. Setting Target restarts Movement, which eases the camera holder toward a
 * point and moves the background holder on Y in proportion.
 */
using UnityEngine;
using System.Collections;

public class RotateGirl : MonoBehaviour {
	
	
	
	public Camera thisCamera;
	
	float pressed, end;
	float speed;
	
	/// <summary>
	/// True only while a press that began on the doll is held; releases and two-touch frames clear
	/// it.
	/// </summary>
	public static bool isRotateDoll = false;
	
	public GameObject go_doll;
	private GameObject go_holder,go_pozadine;
	
	private Vector3 startPosition,startPositionDoll;
	
	private bool isDoubleTouch;
	private System.DateTime startTimeTap,startTimeDouble;	

	public Camera selectedCamera;

    private Vector3 target;

    public Vector3 Target
    {
        get { return target; }

        // Stops any running Movement by name before starting the new one, so only one coroutine
        // moves the holder at a time.
        set
        {
            target = value;
            StopCoroutine("Movement");
            StartCoroutine("Movement", target);
        }
    }
	
	private float touchDelta;
	private Vector2 prevDist = new Vector2(0,0);
	private Vector2 curDist = new Vector2(0,0);
	
	private Vector2 startPosition0 = Vector2.zero;
	private Vector2 startPosition1 = Vector2.zero;
	
	private float speedTouch0;
	private float speedTouch1;
	private float speedZoom = 1300f;
	
	private bool isDrag, isZoom;
	
	
	private float koeficijentPomeraj;
	

    /// <summary>
    /// Eases the holder toward target until it is within 0.05 units; a target already that close
    /// ends the loop at once. While the holder is farther than 30% of the starting distance, the
    /// lerp rate starts at 0.2 and grows by a factor of 1 + 3·deltaTime each frame until it reaches
    /// smoothing. Near the end it uses smoothing directly: at 60 fps with smoothing 0.5, each frame
    /// covers about 0.8% of the remaining gap.
    /// </summary>
    IEnumerator Movement(Vector3 target)
    {
		Debug.Log("Movement");
        float currentSmoothing = 0.2f;
        float startDistance = (Vector3.Distance(go_holder.transform.position, target));

        while (Vector3.Distance(go_holder.transform.position, target) > 0.05f)
        {
            if (Vector3.Distance(go_holder.transform.position, target) > 0.3f * startDistance)
            {
                go_holder.transform.position = Vector3.Lerp(go_holder.transform.position, target, currentSmoothing * Time.deltaTime);
				
				
				// Maps holder Y linearly onto the background: at kameraHolderOff (26.9478) the
				// result is pozadinaHolderOff (27.19028), and at kameraHolderOn (26.36067) it is
				// 27.19028 − 0.58713/3.068 ≈ 26.99893, which is pozadinaHolderOn.
				float pomeraj = pozadinaHolderOff - (kameraHolderOff - go_holder.transform.position.y)/koeficijentPomeraj;
				
				go_pozadine.transform.position = new Vector3(go_pozadine.transform.position.x, pomeraj, go_pozadine.transform.position.z);
				
				
				
                if (currentSmoothing < smoothing)
                {
                    currentSmoothing *= 1 + 3.0f * Time.deltaTime;
                }
            }
            else
            {
                go_holder.transform.position = Vector3.Lerp(go_holder.transform.position, target, smoothing * Time.deltaTime);
				
				
				
				float pomeraj = pozadinaHolderOff - (kameraHolderOff - go_holder.transform.position.y)/koeficijentPomeraj;
				
				go_pozadine.transform.position = new Vector3(go_pozadine.transform.position.x, pomeraj, go_pozadine.transform.position.z);
            }

            yield return new WaitForEndOfFrame();
        }
    }
	
	IEnumerator MyWaitFunction(float delay)
	{
	    float timer = Time.time + delay;
	    while (Time.time < timer)
		{
	        yield return null;
	    }
	}
	
	private float kameraHolderOff  = 26.9478f;
	private float kameraHolderOn  = 26.36067f;
	
	private float pozadinaHolderOff  = 27.19028f;
	private float pozadinaHolderOn  = 26.99893f;
	
	private void Awake ()
	{
		// (26.9478 − 26.36067) / (27.19028 − 26.99893) = 0.58713 / 0.19135 ≈ 3.068 units of camera
		// travel per unit of background travel.
		koeficijentPomeraj = (kameraHolderOff-kameraHolderOn)/(pozadinaHolderOff-pozadinaHolderOn);
		
		go_doll = GameObject.Find("Postolje");
		go_holder = GameObject.Find("holder kamere");
		go_pozadine = GameObject.Find("HolderPozadine");
		
		startPosition = go_holder.transform.position;
		startPositionDoll = go_doll.transform.position;
	}
	
	
	
	/// <summary>
	/// The camera holder glides back through Movement, while the doll jumps to its stored position
	/// and the field of view returns to 18.
	/// </summary>
	public void RestartToStartValue()
	{
		Target=startPosition;
		go_doll.transform.position = startPositionDoll;
		
		thisCamera.fieldOfView = 18f;
	}
	
	// Use this for initialization
	
	
	void Start ()
	{
		
	}
	
	public float MINSCALE = 2f;
	public float MAXSCALE = 5f;
	public float minPinchSpeed = 5.0f;
	public float varianceInDistances = 5.0f;
	
	public float smoothing = 0.5f;
	
	
	
	/// <summary>
	/// Sentinel: an x of 1000 means there is no midpoint from a previous drag frame; it is restored
	/// when the gesture ends.
	/// </summary>
	Vector3 lastTargetDrag = new Vector3(1000,1000,1000);
	
	
	
	void LateUpdate () 
	{
		// Once isDrag or isZoom is chosen, it stays set until the two-touch condition ends.
		if (Input.touchCount == 2 && MyPlayer.isInPhotoMode)
		{
			if(Input.touches[0].phase == TouchPhase.Began || Input.touches[1].phase == TouchPhase.Began)
			{
				if(!isDrag && !isZoom)
				{
					startPosition0 = Input.touches[0].position;
					startPosition1 = Input.touches[1].position;
				}
			}
			else if(Input.touches[0].phase == TouchPhase.Moved && Input.touches[1].phase == TouchPhase.Moved)
			{			
				if(isZoom)
				{	
					curDist = Input.touches[0].position - Input.touches[1].position;
					prevDist = (Input.touches[0].position - Input.touches[0].deltaPosition) - (Input.touches[1].position - Input.touches[1].deltaPosition);
					
					touchDelta = curDist.magnitude - prevDist.magnitude;
					
					speedTouch0 = Input.touches[0].deltaPosition.magnitude / Input.touches[0].deltaTime;
					speedTouch1 = Input.touches[1].deltaPosition.magnitude / Input.touches[1].deltaTime;
					
					try
					{
						Debug.Log("------------------------------------------------------------");
						Debug.Log("touchDelta: "+touchDelta);
						Debug.Log("touchDeltaSaSpeed: "+(touchDelta/(speedTouch0+speedTouch1)));
						Debug.Log("touchDeltaSaSpeedDelatTime: "+(touchDelta/(speedTouch0+speedTouch1)*Time.deltaTime*speedZoom));
						Debug.Log("curDist: "+curDist+" prevDist: "+prevDist);
						Debug.Log("speedTouch0: "+speedTouch0+" speedTouch1: "+speedTouch1);
						
						// The step is the separation change divided by the summed finger speeds,
						// times deltaTime and 1300. Spreading the fingers gives a positive
						// touchDelta and lowers the field of view: for example, touchDelta 20,
						// speeds 400 + 400 and deltaTime 0.016 give 20/800 × 0.016 × 1300 = 0.52,
						// so 18 becomes 17.48.
						float fov = Mathf.Clamp(thisCamera.fieldOfView - touchDelta/(speedTouch0+speedTouch1)*Time.deltaTime*speedZoom, 10, 21);
						
						// A result clamped to exactly 10 or 21 fails this strict test, so at the
						// limits the field of view stays unchanged.
						if(10<fov && fov<21)
						{
							thisCamera.fieldOfView = fov;
						}
						
						Debug.Log("if(isZoom)"+fov);
					}
					catch
					{
						Debug.Log("Error  ");
					}
				}
				else if(isDrag)
				{            
					Debug.Log("!!!!!!!!!!!!!!!!!!______________________Sada je u drag modu============ "+Time.deltaTime+" \t"+Input.touches[0].deltaTime);
					
					Vector3 target = Vector3.Lerp(Camera.main.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y,0)),
											Camera.main.ScreenToWorldPoint(new Vector3(Input.touches[1].position.x, Input.touches[1].position.y,0)), 0.5f);
					
					target.z = go_doll.transform.position.z;
					
					Debug.Log("!!!!!!!-START TARGET-!!!!!!!!!!!______________________"+target.x+" : "+target.y+" : "+target.z);
						
					if(lastTargetDrag.x==1000)
					{
						lastTargetDrag = Vector3.Lerp(Camera.main.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x - Input.touches[0].deltaPosition.x, Input.touches[0].position.y - Input.touches[0].deltaPosition.y,0)),
											Camera.main.ScreenToWorldPoint(new Vector3(Input.touches[1].position.x - Input.touches[1].deltaPosition.x, Input.touches[1].position.y - Input.touches[1].deltaPosition.y,0)), 0.5f);
					}
					
					lastTargetDrag.z = go_doll.transform.position.z;
						
					Debug.Log("!!!!!!!-LAST TARGET-!!!!!!!!!!!______________________"+lastTargetDrag.x+" : "+lastTargetDrag.y+" : "+lastTargetDrag.z);
											
					// The doll moves by the midpoint's change scaled by fieldOfView / 21; at a
					// field of view of 10.5 it moves half as far as at 21.
					target = go_doll.transform.position + (target - lastTargetDrag) * (thisCamera.fieldOfView / 21);
					
					Debug.Log("!!!!!!!!!!!!!!!!!!______________________"+(target-lastTargetDrag).x+" : "+(target-lastTargetDrag).y+" : "+(target-lastTargetDrag).z);
						
					Debug.Log("!!!!!!!TARGET!!!!!!!!!!!______________________"+target.x+" : "+target.y+" : "+target.z);

					// If both coordinates are in range the doll moves; if only X or only Y is in
					// range, the other axis keeps its current value; if neither is, the doll
					// stays.
					if(-7.3f < target.x && target.x < -5.7f && 25.8f < target.y &&  target.y < 26.3f)
					{
						go_doll.transform.position = target;
					}
					else if(-7.3f < target.x && target.x < -5.7f)
					{
						target.y = go_doll.transform.position.y;
						go_doll.transform.position = target;
					}
					else if(25.8f < target.y &&  target.y < 26.3f)
					{
						target.x = go_doll.transform.position.x;
						go_doll.transform.position = target;
					}
					else
					{
						Debug.Log("!!!!!!!ERORE!!!!!!!!!!!______________________"+target.x+" : "+target.y+" : "+target.z);
					}
					
					
					
					lastTargetDrag = Vector3.Lerp(Camera.main.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y,0)),
											Camera.main.ScreenToWorldPoint(new Vector3(Input.touches[1].position.x, Input.touches[1].position.y,0)), 0.5f);
                }
				else if(Vector2.Distance(startPosition0,startPosition1)>500)
				{
					// Fingers that started more than 500 px apart are always treated as a zoom.
					isZoom = true;
				}
				else if(Vector2.Distance(startPosition0,Input.touches[0].position)>(Vector2.Distance(startPosition0,startPosition1)*(0.5)) || Vector2.Distance(startPosition1,Input.touches[1].position)>(Vector2.Distance(startPosition0,startPosition1)*(0.5)))
				{
					Debug.Log("PROVERA ZA DRAG trenutna distanca: "+Vector2.Distance(Input.touches[0].position,Input.touches[1].position)+" startna distanca: "+Vector2.Distance(startPosition0,startPosition1));
					
					// Reached once either finger has moved more than half the starting separation:
					// a current separation between 0.6 and 1.4 times the start means drag,
					// otherwise zoom. For example, start 300 px, a finger moved 160 px and a
					// separation now of 320 px (between 180 and 420) gives drag.
					if(Vector2.Distance(Input.touches[0].position,Input.touches[1].position)<(Vector2.Distance(startPosition0,startPosition1)*(1.4)) && Vector2.Distance(Input.touches[0].position,Input.touches[1].position)>(Vector2.Distance(startPosition0,startPosition1)*(0.6)))
					{
						isDrag = true;
					}
					else
					{
						isZoom = true;
					}
				}
				else if(Vector2.Distance(startPosition0,Input.touches[0].position)>(Vector2.Distance(startPosition0,startPosition1)*(0.25)) || Vector2.Distance(startPosition1,Input.touches[1].position)>(Vector2.Distance(startPosition0,startPosition1)*(0.25)))
				{
					// Past a quarter of the starting separation, only a separation below 0.7 times
					// the start commits to zoom; otherwise the gesture stays undecided.
					if(Vector2.Distance(Input.touches[0].position,Input.touches[1].position)<(Vector2.Distance(startPosition0,startPosition1)*(0.7)))
					{
						isZoom = true;
					}
					else
					{
						Debug.Log("Usao sam u manje od 0.3 ali distanca ne valja "+Vector2.Distance(startPosition0,Input.touches[0].position)+" pocetna "+Vector2.Distance(startPosition0,startPosition1));
					}
				}
				else
				{
					Debug.Log("ERROR ZA DRAG trenutna distanca: "+Vector2.Distance(Input.touches[0].position,Input.touches[1].position)+" startna distanca: "+Vector2.Distance(startPosition0,startPosition1));
				}
			}
			
			isRotateDoll = false;
		}
		else if(isDrag || isZoom)
		{
			// The first frame after a gesture only clears it, so mouse input is not read on that
			// frame.
			isDrag = false;
			isZoom = false;
			
			lastTargetDrag = new Vector3(1000,1000,1000);
		}
		else if(Input.GetMouseButtonDown(0))
		{
			// Only a press on "DevojkaHolder" starts rotation and updates startTimeTap.
			string objName = RaycastFunction(Input.mousePosition);
			
			if(objName == "DevojkaHolder")
			{
				isRotateDoll = true;
				
				pressed = end = Input.mousePosition.x;
					
				startTimeTap = System.DateTime.Now;
								
				if(!isDoubleTouch)
				{
					startTimeDouble = System.DateTime.Now;
				}
			}
		}
		else if(Input.GetMouseButton(0))
		{
			end = Input.mousePosition.x;
			// Speed is the horizontal pixel change since the last frame divided by the camera
			// aspect; pressed then moves up so the next frame measures only new movement.
			speed = (end - pressed)/thisCamera.aspect;
			pressed = end;
			
			if(isRotateDoll)
			{		
				// Quaternion.Euler(0, −90, 0).y is sin(−45°) ≈ −0.7071, so the doll turns about
				// −0.53 degrees per unit of speed; for example, 10 px at aspect 1.5 gives about
				// −3.5 degrees.
				float minusY = Quaternion.Euler (0, -90, 0).y;
				
				go_doll.transform.Rotate(new Vector3(0f,0f,1f), (speed)*minusY * 0.75f, Space.Self);
				speed = speed*0.92f;
			}
				
		}
		else if (Input.GetMouseButtonUp(0))
		{
			pressed = end = 0;
			
			isRotateDoll = false;
			
			if(isDoubleTouch)
			{
				isDoubleTouch = false;
				
				// Elapsed ms is the span's whole length, minutes included. A second
				// release within 500 ms of the first tap's press resets the view. Otherwise that
				// press becomes the new reference and the check stays armed.
				if((System.DateTime.Now - startTimeDouble).TotalMilliseconds < 500)
				{
					RestartToStartValue();	
				}
				else
				{
					startTimeDouble = startTimeTap;
					isDoubleTouch = true;
				}
			}
			else if((System.DateTime.Now - startTimeTap).TotalMilliseconds < 150)
			{
				isDoubleTouch = true;
			}
			else
			{
				isDoubleTouch = false;
			}
		}
	}
	
		
	/// <summary>
	/// Returns the name of the first collider hit by a ray from thisCamera through the screen
	/// point, or an empty string if nothing is hit.
	/// </summary>
	private string RaycastFunction(Vector3 vector)
	{
		Ray ray = thisCamera.ScreenPointToRay(vector);
		RaycastHit raycastHit;
		
		if (Physics.Raycast(ray, out raycastHit))
		{	
			return raycastHit.collider.name;
		}
		
		return string.Empty;
	}
}
