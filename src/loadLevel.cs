/*
 * Waits five seconds after the scene starts, then loads build index 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class loadLevel : MonoBehaviour {

IEnumerator Start () {
	yield return new WaitForSeconds (5);
	Application.LoadLevel(1);
}

void Update () {

}
}
