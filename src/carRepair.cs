/*
 * Morphs a deformed mesh back to sourceMesh when Repair is pressed. setMesh records the position
 * and normal offsets of every vertex that differs from the source, then starts morphing. morphing
 * adds one hundredth of each offset per pass, so the mesh matches the source after 100 passes.
 * Both coroutines yield every few dozen vertices, and pressing Repair again restarts from the
 * mesh's current state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class cellVar{
	public int index;
	public Vector3 vert;
	public Vector3 norm;
}

[System.Serializable]
public class carRepair : MonoBehaviour {

	private Mesh currentMesh;
	public Mesh sourceMesh;
	
	private int meshLength;
	
	private int progress;
	
	private List<cellVar> deltaMesh = new List<cellVar>();
	
	void Start () {
		currentMesh = GetComponent<MeshFilter>().mesh;
		meshLength = currentMesh.vertexCount;
		// The vertex counts must match, because setMesh indexes both meshes with the same i.
		if(meshLength != sourceMesh.vertexCount) Debug.Log("Are you sure that your mesh filters are ready to morph?");
	}
	

	
	IEnumerator setMesh(){
		deltaMesh.Clear();
		var lastI = 0;
		for(var i=0; i<meshLength; i++){
			if(currentMesh.vertices[i] != sourceMesh.vertices[i]){
				var cell = new cellVar();
				cell.index = i;
				cell.vert = sourceMesh.vertices[i] - currentMesh.vertices[i];
				cell.norm = sourceMesh.normals[i] - currentMesh.normals[i];
				deltaMesh.Add(cell);
			}
			if(i>lastI + 30){
				lastI = i;
				yield return new WaitForEndOfFrame();
			}
		}
		StartCoroutine(morphing(100));
	}
	
	IEnumerator morphing(int incProgress){
		
		progress = 0;
		var tempVerts = currentMesh.vertices;
		var tempNormals = currentMesh.normals;
		
		var lastI = 0;
		while(progress < incProgress){
			for(var i=0; i<deltaMesh.Count; i++){
				var cell = deltaMesh[i];
				tempVerts[cell.index] = tempVerts[cell.index] + (cell.vert / 100);
				tempNormals[cell.index] = tempNormals[cell.index] + (cell.norm / 100);
				if(i>lastI + 30){
					lastI = i;
					yield return new WaitForEndOfFrame();
				}
			}
			currentMesh.vertices = tempVerts;
			currentMesh.normals = tempNormals;
			progress ++;
			yield return new WaitForEndOfFrame();
		
		}
	}
	
	void OnGUI () {
		if(GUI.Button (new Rect (850, 310, 100, 18), "Repair")) { StopAllCoroutines(); StartCoroutine(setMesh()); }
	}
}
