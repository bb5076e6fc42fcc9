using UnityEngine;
using System.Collections.Generic;

public class PointForce : MonoBehaviour
{
	Vector3[] vertices;
	Rigidbody rb;
	int[] underWVerts;
	
	float pressurePerMeter = 10.06635f;
	
	public void Start() {
		makeVerts();
	}
	//apply force
	public void step(int xSize, int zSize, int ySize, int xDeviation, int zDeviation, int offset, int counter) { //Used with game loop
		// If Start has not run yet, the first call only builds vertices and applies no force.
		// Without a MeshFilter, vertices stays null and every call lands here.
		if (vertices == null) {
			makeVerts();
		}
		else {
			applyForces(waterPressure(xSize, zSize, ySize, xDeviation, zDeviation, offset, counter));
		}
		
		
	}
	//Uses the Rigidbody's AddForceAtPosition method to apply force at the specified Vector3 'impact', in the direction of 'direction', with a push of 'force'
	public void pointForce(Rigidbody rb, Vector3 impact, Vector3 direction, float force) {
		// The direction is normalized so only force sets the magnitude.
		rb.AddForceAtPosition(direction.normalized * force, impact);
	}
	
	public void makeVerts()
	{
		//If this script is attached to a GameObject with a MeshFilter component,
		//vertices is MeshFilter.Mesh.vertices
		//Otherwise, nothing is set
		if (this.gameObject.GetComponent<MeshFilter>() != null) {
			if(this.gameObject.GetComponent<Rigidbody>()) {
				rb = this.gameObject.GetComponent<Rigidbody>();
			}
			else {
				rb = this.gameObject.GetComponentInParent<Rigidbody>();
			}
			vertices = this.gameObject.GetComponent<MeshFilter>().mesh.vertices;
			
			//underWVerts is a list of the ** lowest ** vertices in vertices
			List<int> underWVertsList = new List<int>();
			// Exact float equality is used, so only vertices sharing the very lowest y go into
			// underWVerts.
			float lowest = vertices[0].y;
			for (int i = 0; i < vertices.Length; i++) {
				if (lowest > vertices[i].y) {
					lowest = vertices[i].y;
				}
			}
			
			for (int j = 0; j < vertices.Length; j++) {
				if (vertices[j].y == lowest) {
					underWVertsList.Add(j);
				}
			}
			
			underWVerts = underWVertsList.ToArray();
			
		}
	}
	
	//Applies forces to the Rigidbody
	public void applyForces(float[] forces) {
		for(int i = 0; i < forces.Length; i++) {
			if(forces[i] > 0) {
				// The push is proportional to depth: 2 units under gives 2 / 10 * 10.07, about
				// 2.0.
				pointForce(rb, vertices[i] + this.transform.position, new Vector3(0, 1, 0), forces[i] / 10 * pressurePerMeter);
			}
			else {
				// Every vertex at or above the surface gets the same downward push, about 1.0.
				pointForce(rb, vertices[i] + this.transform.position, new Vector3(0, -1, 0), .1f * pressurePerMeter); // This applies a small downward force to vertices above the water
			}
		}
	}
	
	//Returns array of float that represents the distance between the unit's vertices and the water
	public float[] waterPressure(int xSize, int zSize, int ySize, int xDeviation, int zDeviation, int offset, int counter) {
		float[] waterLvl = new float[vertices.Length];
		
		for(int i = 0; i < vertices.Length; i++) {
			Vector2 vertices2D = new Vector2(this.transform.position.x + vertices[i].x, this.transform.position.z + vertices[i].z);
			// A positive value means the vertex is below the sampled surface. Vertex offsets are
			// added to the position without the object's rotation or scale.
			waterLvl[i] = (Mathf.PerlinNoise((vertices2D.x + counter) / xSize + offset, (vertices2D.y + counter) / zSize + offset) * ySize) - (vertices[i].y + this.transform.position.y);
		}
		return waterLvl;
	}
}
