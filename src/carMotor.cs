/*
 * Drives a wheeled car with WheelColliders. Start lowers the rigidbody's centre of mass and counts
 * the drive wheels. While the disable and fail PlayerPrefs values are both 0, FixedUpdate sets
 * torque, steering, braking and friction on each wheel from the Vertical and Horizontal axes, and
 * shifts gears from the average drive-wheel rpm; otherwise it freezes the body's position. Update
 * places and spins the visible wheels and lays skidmarks. The slip value Update stores feeds the
 * friction stiffness in the next FixedUpdate. OnGUI adds a button that returns the car to its
 * start pose.
 */
using UnityEngine;

using System;

[System.Serializable]
public class Wheels {
public WheelCollider collider;
public Transform wheelPref;
public bool driveWheel;
public bool steerWheel;
public bool rearWheel;
/// <summary>
/// A value of -1 means no earlier segment. Otherwise it holds the index returned by AddSkidMark,
/// which is passed back so the next mark joins the last one.
/// </summary>
public int lastSkidmark = -1;
public float rotationValue;
}

[System.Serializable]
internal class Wheels2 {
public WheelCollider collider;
public Transform wheelPref;
public bool driveWheel;
public bool steerWheel;
public bool rearWheel;
public int lastSkidmark = -1;
public float rotationValue;
}

[System.Serializable]
public class carMotor : MonoBehaviour
{
public GUIStyle gplayButton;
public GUIStyle blnkbutton;
    public float vert;
public float hori;
public int activ;
public bool fbuttonDown = false;
public bool bbuttonDown = false;
public bool lbuttonDown = false;
public bool rbuttonDown = false;
public Texture fButt;
public Texture bButt;
public Texture lButt;
public Texture rButt;
	
	private Transform tr;
	public Vector3 origpos = new Vector3();
	public Wheels[] wheels;
    public float maxWheelAngle = 25.0f;
    private float currentWheelAngle = 0.0f;
    public float velocity = 0.0f;
	public float power = 600.0f;
	public float enginePower = 0.0f;
	public float maxPower = 1000.0f;
	public float minPower = 600.0f;
	public float breakPower = 1000.0f;
	private float currentRPM = 0.0f;
	/// <summary>
	/// These are the ratios per gear; each multiplies both the motor torque and the rpm-based
	/// engine power.
	/// </summary>
	public float[] gears;
	public int currentGear = 0;
	private int driveWheels = 0;


	
	private Skidmarks skid;
	/// <summary>
	/// Update writes this value and FixedUpdate reads it, so the friction always lags one frame
	/// behind the skid state.
	/// </summary>
	private float slip = 1.0f;
	
	void Start() 
    {
        origpos = gameObject.transform.position;
        skid = (Skidmarks) FindObjectOfType(typeof(Skidmarks));
		tr = transform;
		Vector3 centerOfMass = rigidbody.centerOfMass;
		// A centre of mass 1.2 below and 0.2 ahead of the origin makes the body harder to tip
		// over.
		centerOfMass.y = -1.2f;
		centerOfMass.z = 0.2f;
		rigidbody.centerOfMass = centerOfMass;
		for(int i=0; i<wheels.Length; i++)
			if(wheels[i].driveWheel) driveWheels++;
	}
	
	void FixedUpdate() 
	{
	// These values move toward zero by 0.05 per physics step, so a value of 1 reaches zero after
	// 20 steps.
	if(hori < 0) hori += 0.05f;
	if(hori > 0) hori -= 0.05f;
	if(vert > 0) vert -= 0.05f;
	if(vert < 0) vert += 0.05f;
	
	// Gears above 3 keep the pitch of the last gear set.
	if(currentGear == 0) audio.pitch = 0.75f;
	if(currentGear == 1) audio.pitch = 0.80f;
	if(currentGear == 2) audio.pitch = 0.90f;
	if(currentGear == 3) audio.pitch = 1.075f;
	
	if(PlayerPrefs.GetInt("disable") == 0 && PlayerPrefs.GetInt("fail") == 0)
	{
            var speed = rigidbody.velocity.magnitude;
            float verticalInput = Input.GetAxis("Vertical");
            float horiInput = Input.GetAxis("Horizontal");

            if (horiInput != 0)
                currentWheelAngle = Mathf.SmoothDamp(currentWheelAngle, (maxWheelAngle - (maxWheelAngle * speed / 100)) * horiInput, ref velocity, 0.2f * Time.timeScale);
            else
            {
                currentWheelAngle = Mathf.SmoothDamp(currentWheelAngle, 0, ref velocity, 0.1f * Time.timeScale);
                // Snapping below 3 degrees stops the slow SmoothDamp tail from leaving a slight
                // steer.
                if (Mathf.Abs(currentWheelAngle) < 3) currentWheelAngle = 0;

            }
            currentRPM = 0;
            float wfriction = speed / 100;
            for (var i = 0; i < wheels.Length; i++)
            {
                if (wheels[i].driveWheel)
                {
                    wheels[i].collider.motorTorque = power * gears[currentGear] * verticalInput;
                    currentRPM += wheels[i].collider.rpm;
                }
                if (wheels[i].steerWheel)
                {
                    wheels[i].collider.steerAngle = currentWheelAngle;
                }

                // This brakes when the input's sign opposes the wheel's spin, for example an input
                // of −1 against 200 rpm. If either value is 0, the division gives NaN, the
                // comparison is false, and the brake is released.
                if (verticalInput / Mathf.Abs(verticalInput) == -wheels[i].collider.rpm / Mathf.Abs(wheels[i].collider.rpm))
                    wheels[i].collider.brakeTorque = breakPower;
                else
                    wheels[i].collider.brakeTorque = 0;

                // The handbrake gives the rear wheels 2300 brake torque and forward stiffness 0.2;
                // the other wheels get 0.73, compared with 0.93 when the handbrake is off.
                if (Input.GetKey(KeyCode.Space))
                    if (wheels[i].rearWheel)
                    {
                        wheels[i].collider.brakeTorque = 2300;
                        var sidewaysFriction = wheels[i].collider.sidewaysFriction;
                        sidewaysFriction.stiffness = (0.027f - (wfriction * 0.15f)) * (1 - slip) * Time.timeScale;
                        wheels[i].collider.sidewaysFriction = sidewaysFriction;
                        var forwardFriction = wheels[i].collider.forwardFriction;
                        forwardFriction.stiffness = 0.2f * (1 - (slip / 2)) * Time.timeScale;
                        wheels[i].collider.forwardFriction = forwardFriction;
                    }
                    else
                    {
                        var sidewaysFriction = wheels[i].collider.sidewaysFriction;
                        sidewaysFriction.stiffness = (0.027f - (wfriction * 0.15f)) * (1 - slip) * Time.timeScale;
                        wheels[i].collider.sidewaysFriction = sidewaysFriction;
                        var forwardFriction = wheels[i].collider.forwardFriction;
                        forwardFriction.stiffness = 0.73f * (1 - (slip / 2)) * Time.timeScale;
                        wheels[i].collider.forwardFriction = forwardFriction;
                    }
                else
                {
                    var sidewaysFriction = wheels[i].collider.sidewaysFriction;
                    // Sideways grip drops with speed and slip. At speed 10 and slip 0, the
                    // stiffness is 0.024 − 0.005 = 0.019.
                    sidewaysFriction.stiffness = (0.024f - (wfriction * 0.05f)) * (1 - slip) * Time.timeScale;
                    wheels[i].collider.sidewaysFriction = sidewaysFriction;
                    var forwardFriction = wheels[i].collider.forwardFriction;
                    forwardFriction.stiffness = 0.93f * (1 - (slip / 2)) * Time.timeScale;
                    wheels[i].collider.forwardFriction = forwardFriction;
                }

            }
            // This averages the summed rpm over the drive-wheel count found in Start.
            currentRPM /= driveWheels;
            enginePower = Mathf.Abs(currentRPM * gears[currentGear]);
            // For example, ratio 2 at 600 rpm gives 1200, so the car upshifts. Values between
            // minPower and maxPower hold the gear, which stops it shifting back and forth.
            if (enginePower > maxPower && currentGear < gears.Length - 1)
                currentGear++;
            if (enginePower < minPower && currentGear > 0)
                currentGear--;
	}
	else rigidbody.constraints = RigidbodyConstraints.FreezePosition;
	
	}
     void OnGUI()
     {
     	GUI.skin.button.fontSize = Screen.height/9;
     		if(GUI.Button(new Rect((Screen.width/6)*5, 0, Screen.width/6, (Screen.height/10)*1), "reset", blnkbutton)) 
     		{
     			transform.position = origpos;
     			transform.rotation = Quaternion.Euler(0, 90, 0);
     			rigidbody.velocity = Vector3.zero;
     			rigidbody.angularVelocity = Vector3.zero;
     		}
     }
	void Update() 
	{
		for(var i=0; i<wheels.Length; i++) 
        {
			RaycastHit hit;
			Transform wheelTransform = wheels[i].wheelPref;
			var wheelPos = wheels[i].collider.transform.TransformPoint(wheels[i].collider.center);
			// The ray reaches full suspension plus the wheel radius. On a hit, the wheel centre
			// sits one radius above the contact point; otherwise the wheel hangs at full
			// extension.
			if (Physics.Raycast (wheelPos, -wheels[i].collider.transform.up, out hit, wheels[i].collider.suspensionDistance + wheels[i].collider.radius)) {
					wheelTransform.position = hit.point + (wheels[i].collider.transform.up * wheels[i].collider.radius);
			}
			else {
					wheelTransform.position = wheelPos - (wheels[i].collider.transform.up * wheels[i].collider.suspensionDistance);
			}
			wheelTransform.rotation = wheels[i].collider.transform.rotation * Quaternion.Euler(wheels[i].rotationValue, wheels[i].collider.steerAngle, 0);
     		// Rpm × 6 converts revolutions per minute into degrees per second, because 360 / 60 =
     		// 6.
     		wheels[i].rotationValue += wheels[i].collider.rpm * 6 * Time.deltaTime;
     		
     		
			WheelHit groundHit;
			wheels[i].collider.GetGroundHit(out groundHit);
			if ((Mathf.Abs(groundHit.sidewaysSlip) > 8.0f * Time.timeScale || Mathf.Abs(groundHit.forwardSlip) > 0.3f * Time.timeScale) && skid && wheels[i].collider.isGrounded)
			{
					wheels[i].lastSkidmark = skid.AddSkidMark(hit.point, hit.normal,1,wheels[i].lastSkidmark);
					// Every wheel overwrites slip, so the last wheel in the array decides the
					// value. A sideways slip of 14 gives 0.2.
					slip = Mathf.Abs(groundHit.sidewaysSlip)/70;
			}
			else {
					wheels[i].lastSkidmark = -1;
					slip = 0;
        }
        }
    }
}
