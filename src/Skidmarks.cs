using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the last skid marks in a ring. A mark that continues another is joined to it by a quad in
/// this object's mesh, so a strip grows while a wheel slides and -1 starts a new one.
/// </summary>
public class Skidmarks : MonoBehaviour
{
	private class markSection {
	public Vector3 pos;
	public Vector3 normal;
	public Vector3 posl;
	public Vector3 posr;
	public float intensity;
	public int lastIndex;
	}

	private const int maxMarks = 1024;
	// Width of a mark across the direction of travel, and its lift along the normal.
	private const float markWidth = 0.3f;
	private const float groundOffset = 0.02f;

	private markSection[] skidmarks = new markSection[maxMarks];
	private int markIndex = 0;

	public int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, int lastIndex)
	{
		markSection curr = new markSection();
		curr.pos = pos + normal * groundOffset;
		curr.normal = normal;
		curr.intensity = intensity;
		curr.lastIndex = lastIndex;
		if (lastIndex != -1)
		{
			markSection last = skidmarks[lastIndex];
			Vector3 across = Vector3.Cross(curr.pos - last.pos, normal).normalized * (markWidth / 2);
			curr.posl = curr.pos + across;
			curr.posr = curr.pos - across;
			// The first mark of a strip gets its edges once the direction is known.
			if (last.lastIndex == -1)
			{
				last.posl = last.pos + across;
				last.posr = last.pos - across;
			}
		}
		int index = markIndex;
		skidmarks[index] = curr;
		markIndex = (markIndex + 1) % maxMarks;
		UpdateMesh();
		return index;
	}

	void UpdateMesh()
	{
		List<Vector3> vertices = new List<Vector3>();
		List<int> triangles = new List<int>();
		foreach (markSection mark in skidmarks)
		{
			if (mark == null || mark.lastIndex == -1) continue;
			markSection last = skidmarks[mark.lastIndex];
			int v = vertices.Count;
			vertices.AddRange(new[] { last.posl, last.posr, mark.posl, mark.posr });
			triangles.AddRange(new[] { v, v + 1, v + 2, v + 2, v + 1, v + 3 });
		}
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		mesh.vertices = vertices.ToArray();
		mesh.triangles = triangles.ToArray();
	}
}
