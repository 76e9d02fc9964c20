/*
 * Makes this object a breakable target: when a vehicle-tagged object hits it, it spawns a copy of
 * the explosion effect and fires the scene's shared ExploderObject at its own position. Hits by
 * banger, buggy, tractor or garbage also add one to "score" in PlayerPrefs, while menucube hits
 * explode without scoring.
 */
using UnityEngine;
using Exploder.MeshCutter;

public class smallexplosionator : MonoBehaviour {

	public GameObject explosion;
	public int buggydamage;
	public int bangerdamage;
		void Start () {
		// Template for the visual effect, looked up once by the Boom tag; every hit clones it at
		// this object's position and rotation.
		explosion = GameObject.FindWithTag("Boom");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "banger") 
		{
			// GetInt returns 0 for a missing key, so the first scored hit stores 1.
			PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 1);
			Instantiate (explosion, transform.position, transform.rotation);
			// Found by name on every hit, so one Exploder instance serves every target.
			GameObject exploderGO = GameObject.Find("Exploder");
			ExploderObject exploder = exploderGO.GetComponent<ExploderObject>();
			// The banger gets radius 8; every other tag uses 9.
			exploder.Radius = 8f;
			exploderGO.SetActive(true);
			// Position is set before Explode so the blast centres on this target.
			exploderGO.transform.position = transform.position;
			exploder.Explode();

		}
		if (collision.gameObject.tag == "buggy") 
		{
			PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 1);
			Instantiate (explosion, transform.position, transform.rotation);
			GameObject exploderGO = GameObject.Find("Exploder");
			ExploderObject exploder = exploderGO.GetComponent<ExploderObject>();
			exploder.Radius = 9f;
			exploderGO.SetActive(true);
			exploderGO.transform.position = transform.position;
			exploder.Explode();
		}
		if (collision.gameObject.tag == "tractor") 
		{
			PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 1);
			Instantiate (explosion, transform.position, transform.rotation);
			GameObject exploderGO = GameObject.Find("Exploder");
			ExploderObject exploder = exploderGO.GetComponent<ExploderObject>();
			exploder.Radius = 9f;
			exploderGO.SetActive(true);
			exploderGO.transform.position = transform.position;
			exploder.Explode();
		}
		if (collision.gameObject.tag == "garbage") 
		{
			PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 1);
			Instantiate (explosion, transform.position, transform.rotation);
			GameObject exploderGO = GameObject.Find("Exploder");
			ExploderObject exploder = exploderGO.GetComponent<ExploderObject>();
			exploder.Radius = 9f;
			exploderGO.SetActive(true);
			exploderGO.transform.position = transform.position;
			exploder.Explode();
		}
		if (collision.gameObject.tag == "menucube") 
		{

			Instantiate (explosion, transform.position, transform.rotation);
			GameObject exploderGO = GameObject.Find("Exploder");
			ExploderObject exploder = exploderGO.GetComponent<ExploderObject>();
			exploder.Radius = 9f;
			exploderGO.SetActive(true);
			exploderGO.transform.position = transform.position;
			exploder.Explode();
		}
	}
}
