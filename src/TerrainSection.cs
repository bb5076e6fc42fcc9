using UnityEngine;
using System.Collections.Generic;

public class TerrainSection : MonoBehaviour
{
	//these variables will be set by the TerrainLoader's method.
	public bool built;
	public int xSize, ySize, zSize;
	public int xRes, yRes, zRes;
	public int xDeviation, zDeviation;
	public PosStruct pos;
	public List<Vector3> vertices = new List<Vector3>();
	List<int> triangles = new List<int>();
	List<Vector4> tangents = new List<Vector4>();
	List<Vector2> uv = new List<Vector2>();
	public MeshFilter mf;
	public MeshRenderer mr;
	public int offset = 100000;
	public int counter;
	
	//Called by TerrainLoader.buildTerrain
	public void setDimensions(int x = 64, int y = 64, int z = 64, int xR = 1, int yR = 1, int zR = 1, int xD = 1, int zD = 1, int oS = 100000) {
		xSize = x;
		ySize = y;
		zSize = z;
		xRes = xR;
		yRes = yR;
		zRes = zR;
		xDeviation = xD;
		zDeviation = zD;
		offset = oS;
	}
	
	//Sets vertices, triangles, tangents and uv.
	public virtual void setMeshData() {
		int x, z;
		//Populates vertices array.
		for(x = 0; x <= xSize; x += xDeviation) {
			for(z = 0; z <= zSize; z += zDeviation) {
				// Sampling at the world position divided by the chunk size lets neighbouring chunk
				// edges meet.
				vertices.Add(new Vector3(x, Mathf.PerlinNoise(((float) pos.x + x) / xSize + offset, ((float) pos.z + z) / zSize + offset) * ySize, z));
				tangents.Add(new Vector4(1.0f, 0.0f, 0.0f, -1.0f));
				uv.Add(new Vector2((float) x / (float) xSize, (float) z / (float) zSize));
			}
		}
		
		//Populates triangles array.
		int index = 0;
		// Each cell gets two triangles. A column holds zSize / zDeviation + 1 vertices, which is
		// 17, so that is the step to the next column.
		for(x = 0; x < xSize; x += xDeviation) {
			for(z = 0; z < zSize; z += zDeviation) {
				triangles.Add(index+1);
				triangles.Add(index+zSize/zDeviation+1);
				triangles.Add(index);
				triangles.Add(index+zSize/zDeviation+2);
				triangles.Add(index+zSize/zDeviation+1);
				triangles.Add(index+1);
				index++;
			}
			// Skips the last vertex of the column so index starts the next column.
			index++;
		}
	}
	
	//Takes previous methods then renders the mesh and applies it to the gameObject the script has been attached to.
	public void renderMesh() {
		this.mf = this.gameObject.GetComponent<MeshFilter>();
		this.mr = this.gameObject.GetComponent<MeshRenderer>();
		
		// The lists are appended to, never reset, so calling setMeshData twice would duplicate the
		// data.
		this.mf.mesh.Clear();
		this.mf.mesh.vertices = this.vertices.ToArray();
		this.mf.mesh.triangles = this.triangles.ToArray();
		this.mf.mesh.uv = this.uv.ToArray();
		this.mf.mesh.RecalculateNormals();
		// Tangents are assigned after RecalculateNormals.
		this.mf.mesh.tangents = this.tangents.ToArray();
		this.mf.mesh.Optimize();
		
		//generates a pseudo texture with random variation around a blue base color
		float defaultRed = .2f;
		float defaultBlue = .95f;
		float defaultGreen = .3f;
		
		float redVariance = .05f;
		float greenVariance = .1f;
		
		// An xRes by zRes texture, 16 by 16 by default, is stretched over the whole chunk. Red
		// ranges from 0.05 to 0.35 after the shadow shift.
		Texture2D defaultTexture = DefaultTextures.getTexture (xRes, zRes, defaultRed, defaultGreen, defaultBlue, 0.5f, redVariance, greenVariance);
		
		Material m = new Material (Shader.Find ("Standard"));
		this.mr.material = m;
		
		defaultTexture.filterMode = FilterMode.Trilinear;
		defaultTexture.wrapMode = TextureWrapMode.Clamp;
		defaultTexture.Apply ();
		this.mr.material.mainTexture = defaultTexture;
		
	}
	
	public void setMeshCollider() {
		if(this.gameObject.GetComponent<MeshCollider>() != null) {
			MeshCollider mc = this.gameObject.GetComponent<MeshCollider>();
			// Clears the collider's old mesh only when it is another mesh than the one rendered.
			if(mc.sharedMesh != null && mc.sharedMesh != this.mf.mesh)
				mc.sharedMesh.Clear();
			mc.sharedMesh = this.mf.mesh;
		}
	}
	
	public void destroy() {
		
	}
}
