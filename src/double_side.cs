/*
 * Makes the mesh visible from both sides at Start: it appends a copy of every vertex with flipped
 * normals, and a copy of every triangle with reversed winding that points at those copies.
 */
using UnityEngine;

public class double_side : MonoBehaviour {

	void Start () {

		Mesh origMesh = gameObject.GetComponent<MeshFilter>().mesh;
		Vector3[] origVertices = origMesh.vertices;
		Vector2[] origUvs = origMesh.uv;
		Vector3[] origNormals = origMesh.normals;
		
		int numOrigVertices = origVertices.Length;
		
		Vector3[] verts = new Vector3[numOrigVertices * 2];
		Vector2[] uvs = new Vector2[numOrigVertices * 2];
		Vector3[] normals = new Vector3[numOrigVertices * 2];
		
		int j = 0;
		for (j=0; j<numOrigVertices; j++) {
			// Each copy sits at j + numOrigVertices, so with 4 vertices, vertex 1 is duplicated at
			// index 5.
			verts[j] = verts[j + numOrigVertices] = origVertices[j];
			uvs[j] = uvs[j + numOrigVertices] = origUvs[j];
			normals[j] = origNormals[j];
			normals[j + numOrigVertices] = origNormals[j] * -1f;
		}
		
		int[] origTris = origMesh.triangles;
		int numOrigTris = origTris.Length;
		int[] tris = new int[numOrigTris * 2];
		
		int k;
		for (k=0; k<numOrigTris; k+=3) {
			tris[k] = origTris[k];
			tris[k + 1] = origTris[k + 1];
			tris[k + 2] = origTris[k + 2];
			
			var m = k + numOrigTris;
			tris[m] = origTris[k] + numOrigVertices;
			// Swapping the second and third indices reverses the winding, so the copied face
			// points the other way and is not culled.
			tris[m + 2] = origTris[k + 1] + numOrigVertices;
			tris[m + 1] = origTris[k + 2] + numOrigVertices;
		}
		
		// Assign properties to the mesh
		origMesh.vertices = verts;
		origMesh.uv = uvs;
		origMesh.normals = normals;
		origMesh.triangles = tris;

	}

}
