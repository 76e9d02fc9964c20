using UnityEngine;

public class stoprot : MonoBehaviour {

	public Vector3 curr;
	public int zrotationlimit = 40;
	// Use this for initialization
	void Start (){}
	// Update is called once per frame
	void Update ()
	{
		curr.z = transform.eulerAngles.z;
		curr.x = transform.eulerAngles.x;
		curr.y = transform.eulerAngles.y;
		if(transform.rotation.eulerAngles.z > zrotationlimit)
		{
			if(transform.rotation.eulerAngles.z < 310){
				curr.z = 20f;
				transform.eulerAngles = curr;
			}
		}
	}
}
