using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Exploder.MeshCutter;

/// <summary>
/// Breaks the objects tagged "Exploder" around it into pieces that fly away from the explosion.
/// </summary>
public class ExploderObject : MonoBehaviour
{
	/// <summary>
	/// Objects whose position lies within this distance of the exploder are broken
	/// </summary>
	public float Radius = 10.0f;

	/// <summary>
	/// Speed of the pieces away from the explosion
	/// </summary>
	private const float Force = 10.0f;

	/// <summary>
	/// Breaks every active object tagged "Exploder" within Radius and deactivates it
	/// </summary>
	public void Explode()
	{
		foreach (GameObject target in GameObject.FindGameObjectsWithTag("Exploder"))
		{
			if ((target.transform.position - transform.position).magnitude > Radius)
			{
				continue;
			}
			foreach (CutterMesh piece in Cut(target.GetComponent<MeshFilter>().mesh))
			{
				GameObject part = new GameObject(target.name + "_piece");
				part.transform.position = target.transform.position;
				part.transform.rotation = target.transform.rotation;
				part.transform.localScale = target.transform.localScale;
				part.AddComponent<MeshFilter>().mesh = piece.mesh;
				part.AddComponent<Rigidbody>().velocity = (part.transform.TransformPoint(piece.centroid) - transform.position).normalized * Force;
			}
			target.SetActive(false);
		}
	}

	/// <summary>
	/// Cuts the mesh by the three axis planes through its centroid; each triangle goes to the piece of its own centroid
	/// </summary>
	private static List<CutterMesh> Cut(Mesh mesh)
	{
		Vector3[] vertices = mesh.vertices;
		int[] triangles = mesh.triangles;
		Vector3 centroid = Centroid(vertices);
		var sides = new SortedDictionary<int, List<Vector3>>();
		for (int i = 0; i < triangles.Length; i += 3)
		{
			Vector3[] corners = { vertices[triangles[i]], vertices[triangles[i + 1]], vertices[triangles[i + 2]] };
			Vector3 offset = Centroid(corners) - centroid;
			int side = (offset.x < 0 ? 1 : 0) + (offset.y < 0 ? 2 : 0) + (offset.z < 0 ? 4 : 0);
			if (!sides.ContainsKey(side))
			{
				sides[side] = new List<Vector3>();
			}
			sides[side].AddRange(corners);
		}

		var pieces = new List<CutterMesh>();
		foreach (List<Vector3> corners in sides.Values)
		{
			var piece = new CutterMesh();
			piece.mesh = new Mesh();
			piece.mesh.vertices = corners.ToArray();
			piece.mesh.triangles = Enumerable.Range(0, corners.Count).ToArray();
			piece.centroid = Centroid(piece.mesh.vertices);
			pieces.Add(piece);
		}
		return pieces;
	}

	private static Vector3 Centroid(Vector3[] points)
	{
		Vector3 sum = Vector3.zero;
		foreach (Vector3 point in points)
		{
			sum += point;
		}
		return sum / points.Length;
	}
}
