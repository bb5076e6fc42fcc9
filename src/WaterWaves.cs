using UnityEngine;

public static class WaterWaves {
	/// <summary>
	/// Rewrites the vertex heights in place, in the same x-outer, z-inner grid order that
	/// TerrainSection.setMeshData uses. Adding counter to x and z slides the noise diagonally, so
	/// the waves move as counter grows.
	/// </summary>
	public static Vector3[] animateWavesPerlin(Vector3[] vertices, PosStruct pos, int xSize, int zSize, int ySize, int xDeviation, int zDeviation, int offset, int counter) {
		int x=0, i=0;
		while (x <= xSize) {
			for (int z=0; z <= zSize; z += zDeviation) {
				vertices[i] = new Vector3(x, Mathf.PerlinNoise(((float) pos.x + (x+counter)) / xSize + offset, ((float) pos.z + (z+counter)) / zSize + offset) * ySize, z);
				i++;
			}
			x += xDeviation;
		}
		return vertices;
	}
}
