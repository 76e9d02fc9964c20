/*
 * Counts hits from vehicles tagged banger, buggy, tractor or garbage. Once a vehicle's hit count
 * is reached, it adds one to the stored score, spawns a copy of the "Boom" object and fires the
 * scene's Exploder at this object's position. Tractor and garbage hits explode at once, and
 * garbage uses a larger radius.
 */
using UnityEngine;

public class menuexplosionator : MonoBehaviour
{
    public GameObject explosion;
    public int buggydamage;
    public int bangerdamage;

    private void Start()
    {
        // The tagged object found here is the template that each explosion instantiates.
        explosion = GameObject.FindWithTag("Boom");
    }

    private void Update()
    {
    }

    private void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.tag == "banger")
        {
            // bangerdamage counts earlier banger hits. Hits one to five raise it from 0 to 5, so
            // the sixth hit passes > 4 and explodes, and then the count restarts at 0.
            if (bangerdamage > 4)
            {
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 1);
                Instantiate(explosion, transform.position, transform.rotation);
                // The Exploder object is looked up by name on each explosion. It is moved here
                // before Explode so the blast is centred on this object.
                ExploderObject exploder = GameObject.Find("Exploder").GetComponent<ExploderObject>();
                exploder.Radius = 8f;
                exploder.gameObject.SetActive(true);
                exploder.transform.position = transform.position;
                exploder.Explode();
                bangerdamage = 0;
            }
            else
            {
                bangerdamage += 1;
            }
        }
        if (collision.gameObject.tag == "buggy")
        {
            // With >= 2, the third buggy hit explodes, because the first two hits raise the count
            // to 2.
            if (buggydamage >= 2)
            {
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 1);
                Instantiate(explosion, transform.position, transform.rotation);
                ExploderObject exploder = GameObject.Find("Exploder").GetComponent<ExploderObject>();
                exploder.Radius = 8f;
                exploder.gameObject.SetActive(true);
                exploder.transform.position = transform.position;
                exploder.Explode();
                buggydamage = 0;
            }
            else
            {
                buggydamage += 1;
            }
        }
        if (collision.gameObject.tag == "tractor")
        {
            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 1);
            Instantiate(explosion, transform.position, transform.rotation);
            ExploderObject exploder = GameObject.Find("Exploder").GetComponent<ExploderObject>();
            exploder.Radius = 8f;
            exploder.gameObject.SetActive(true);
            exploder.transform.position = transform.position;
            exploder.Explode();
        }
        if (collision.gameObject.tag == "garbage")
        {
            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 1);
            Instantiate(explosion, transform.position, transform.rotation);
            ExploderObject exploder = GameObject.Find("Exploder").GetComponent<ExploderObject>();
            exploder.Radius = 20f;
            exploder.gameObject.SetActive(true);
            exploder.transform.position = transform.position;
            exploder.Explode();
        }
    }
}
