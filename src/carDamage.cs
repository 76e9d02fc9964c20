/*
 * Dents the vehicle's meshes on impact. OnCollisionEnter turns each contact into a force from 0 to
 * 1, based on the relative speed and how squarely the contact normal points at the body's centre.
 * OnMeshForce then pushes every vertex within destroyRange of the contact point, pushing harder
 * the closer the vertex is. The Vector4 overload packs the point and the force into a single
 * argument.
 */
using UnityEngine;

public class carDamage : MonoBehaviour
{
public float maxDamage = 0.6f;
public float maxCollPower = 50;
public float destroyRange = 0.7f;
public float dirManipulator = 0.95f;
public MeshFilter[] meshes;
 
private float sqrDestRange;
 
	void Start()
	{
     	// The range is kept squared so the vertex test can compare against sqrMagnitude without a
     	// square root.
     	sqrDestRange = destroyRange * destroyRange;
    }
   
    void OnCollisionEnter(Collision coll)
   	{
     	if(coll.contacts.Length > 0 )
     	{
         	for(int i = 0; i < coll.contacts.Length; i++)
         	{
             	Vector3 contactPoint = coll.contacts[i].point;
             	Vector3 colVelo = coll.relativeVelocity;
             	Vector3 dirToCenter = transform.position - contactPoint;
 
             	// For example, a speed of 25 with a dot product of 0.8 gives 20, and 20 / 50 gives
             	// a force of 0.4.
             	float normCollPower = colVelo.magnitude * Vector3.Dot(coll.contacts[i].normal,dirToCenter.normalized);
            	OnMeshForce(contactPoint,Mathf.Clamp01(normCollPower / maxCollPower));
         	}
     	}
    }
  
	void OnMeshForce(Vector4 originPosAndForce)
	{
     	Vector3 originPos = new Vector3(originPosAndForce.x,originPosAndForce.y,originPosAndForce.z);
     	OnMeshForce(originPos,originPosAndForce.w);
    }
   
	void OnMeshForce(Vector3 originPos, float force)
	{
		force = Mathf.Clamp01(force);
		for(int m = 0; m < meshes.Length; m++)
		{
         	Vector3[] verts = meshes[m].mesh.vertices;
         	for(int v = 0; v < verts.Length; v++)
         	{
             	Vector3 scaledVert = Vector3.Scale(verts[v],transform.localScale);
             	Vector3 vertPos = meshes[m].transform.position + meshes[m].transform.rotation * scaledVert;
             	Vector3 dirToCenter = vertPos - originPos;
            	Vector3 dirToForcedCenter = transform.position - vertPos;
            	dirToForcedCenter.y = 0;
            	if(dirToCenter.sqrMagnitude < sqrDestRange)
            	{
                	// For a vertex at half the range, the squared ratio is 0.25. With force 0.4,
                	// it moves 0.4 × 0.75 × 0.6 = 0.18.
                	float distance = Mathf.Clamp01(dirToCenter.sqrMagnitude / sqrDestRange);
                	float actualForce = (force * (1-distance)) * maxDamage;
                	// With a factor of 0.95, the push points mostly toward the body's centre,
                	// flattened onto the ground plane.
                	Vector3 manipulatedDir = Vector3.Slerp(dirToCenter,dirToForcedCenter,dirManipulator).normalized * actualForce;
                	// The inverse rotation turns the world-space push back into the mesh's local
                	// vertex space.
                	verts[v]+= Quaternion.Inverse(transform.rotation) * manipulatedDir;
             	}
         	}
         	// The vertices property returns a copy, so the dent only appears when the array is
         	// assigned back.
         	meshes[m].mesh.vertices = verts;
         	meshes[m].mesh.RecalculateBounds();
     	}
	}
}
