/*
 * Pressing P gives the object a random whole-number scale and rewrites the cube's UVs so the
 * texture tiles once per unit on each face instead of stretching. A scale of exactly one puts back
 * the stock cube mesh.
 */
using UnityEngine;

public class ReCalcCubeTexture : MonoBehaviour {

	private bool done=false;
	private Vector3 currentScale = new Vector3();

	void Start () {
		currentScale = transform.localScale;
	}


	void Update () {

		if(Input.GetKeyDown(KeyCode.P)){
			int minValue = 1;
			// Integer Random.Range excludes maxValue, so each axis gets a scale from 1 to 4.
			int maxValue = 5;
			Vector3 newScale = new Vector3(Random.Range (minValue, maxValue), Random.Range(minValue,maxValue), Random.Range(minValue, maxValue));
			transform.localScale = newScale;
			reCalcCubeTexture();
		}
	}


	public void reCalcCubeTexture () {
		if(currentScale != transform.localScale) {
			currentScale = transform.localScale;
			if(currentScale == Vector3.one) {
				GameObject tmpCube = GameObject.CreatePrimitive(PrimitiveType.Cube);
				// Removes the old filter and gives a fresh one the primitive cube's shared mesh,
				// which drops any per-object mesh with rewritten UVs.
				DestroyImmediate(GetComponent<MeshFilter>());
				gameObject.AddComponent<MeshFilter>();
				GetComponent<MeshFilter>().sharedMesh = tmpCube.GetComponent<MeshFilter>().sharedMesh;
				DestroyImmediate(tmpCube);
				return;
			}
			float xT = currentScale.x ;
			float zT = currentScale.z ;
			float yT = currentScale.y ;
			// Reading mesh gives this object its own copy, so the UV edits stay off other cubes
			// that share the mesh.
			Mesh mesh = GetComponent<MeshFilter>().mesh; 
			Vector2[] uvs = mesh.uv;
			// back
			uvs[2] = new Vector2(0, yT); 
			uvs[3] = new Vector2(xT, yT);
			uvs[0] = new Vector2(0, 0);
			uvs[1] = new Vector2(xT, 0);
			// front
			uvs[6] = new Vector2(0, yT);
			uvs[7] = new Vector2(xT, yT);
			uvs[10] = new Vector2(0, 0);
			uvs[11] = new Vector2(xT, 0);
			// right
			uvs[19] = new Vector2(0, yT);
			uvs[17] = new Vector2(zT, yT);
			uvs[16] = new Vector2(0, 0);
			uvs[18] = new Vector2(zT, 0);
			// left
			uvs[23] = new Vector2(0, yT);
			uvs[21] = new Vector2(zT, yT);
			uvs[20] = new Vector2(0, 0);
			uvs[22] = new Vector2(zT, 0);
			// top
			uvs[4] = new Vector2(0, zT);
			uvs[5] = new Vector2(xT, zT);
			uvs[8] = new Vector2(0, 0);
			uvs[9] = new Vector2(xT, 0);
			// bottom
			uvs[15] = new Vector2(0, zT);
			uvs[13] = new Vector2(xT, zT);
			uvs[12] = new Vector2(0, 0);
			uvs[14] = new Vector2(xT, 0);
			mesh.uv = uvs;
			mesh.name="Cube Instance";
			if(GetComponent<Renderer>().sharedMaterial.mainTexture.wrapMode != TextureWrapMode.Repeat) {
				GetComponent<Renderer>().sharedMaterial.mainTexture.wrapMode = TextureWrapMode.Repeat;
			}
		}
	}
}
