using UnityEngine;
using System.Collections.Generic;

//Represents a set of vectors. It will be used to keep track of the chunks in the game.
//Used in place of vectors because they are readable and only allow integers. (Vector3 lets you put floats).
public struct PosStruct {
	public int x;
	public int y;
	public int z;
	
	public PosStruct(int x, int y, int z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}
	
	/// <summary>
	/// List.Contains and List.Remove on world and toLoad compare positions through this override.
	/// </summary>
	public override bool Equals( System.Object that ) {
		if( !(that is PosStruct) )
			return false;
		
		PosStruct t = (PosStruct) that;
		if( t.x != x || t.y != y || t.z != z)
			return false;
		
		return true; //Will only arrive here if the above if statement is skipped.
	}
	
	public override int GetHashCode() {
		int hash = 97; //random prime number
		// With the default unchecked arithmetic, overflow wraps silently instead of throwing.
		hash = hash*227 + x.GetHashCode();
		hash = hash*227 + y.GetHashCode();
		hash = hash*227 + z.GetHashCode();
		
		return hash;
	}
}

//Inherits from MonoBehavior to get access to a Game Loop and all of the UnityEngine methods.
public class TerrainLoader : MonoBehaviour {
	//Hold a list of all the chunks in the game.
	private List<GameObject> thisLand = new List<GameObject>();
	private List<TerrainSection> terrain = new List<TerrainSection>(); //Effectively the same as thisLand, except it allows us to acces the methods of the script.
	/// <summary>
	/// This array is static and shared by every loader, so loadWorld must run before loadTerrain
	/// reads it.
	/// </summary>
	private static PosStruct[] positions; //This stores a list of the positions around the player, basically this is how many chunk will exist around the player.
	
	//These can be changed within Unity's Inspector.
	public int counter = 0;
	public float timer, timerWater, timerDelete;
	public List <PointForce> things = new List<PointForce>();
	private List<PosStruct> world = new List<PosStruct>();
	private List<PosStruct> toLoad = new List<PosStruct>();
	public int xSize = 128;
	public int zSize = 128;
	public int ySize = 64;
	public int xRes = 16;
	public int yRes = 16;
	public int zRes = 16;
	public int loadDist = 8; //The value that will be used by loadWorld()
	public int xDeviation = 8; //used by setMeshData
	public int zDeviation = 8;
	public int increment = 1; //speed of the waves
	public int offset = 100000;
	
	//Called by Unity after the GameObject has been initialized and all the components have been added.
	public void Start() {
		timer = 0f;
		timerDelete = 0f;
		//create a default terrain under the player
		GameObject terrain = new GameObject();
		thisLand.Add(terrain);
		loadWorld();
		loadTerrain();
	}
	
	//Called by Unity on every frame just before the scene is rendered.
	public void Update() {
		// Time.deltaTime is already scaled, so the timers stand still while paused.
		timer += Time.deltaTime;
		timerDelete += Time.deltaTime;
		//update the terrain's waves
		foreach(TerrainSection t in terrain) {
			if(t.mf != null && Time.timeScale != 0) {
				// The whole vertex array is read and written back every frame. counter is the
				// shared wave phase.
				t.mf.mesh.vertices = WaterWaves.animateWavesPerlin(t.mf.mesh.vertices, t.pos, xSize, zSize, ySize, xDeviation, zDeviation, t.offset, counter);
			}
		}
		//update all the things in the game's waves effetc on its buoyancy
		foreach(PointForce thing in things) {
			if(thing != null) {
				// Both the chunks and the floating objects get the same offset from this loader,
				// so they sample the same noise.
				thing.step(xSize, zSize, ySize, xDeviation, zDeviation, offset, counter);
			}
		}

		//delete terrain chunks not around player
		if(timerDelete >= 15) {
			List<TerrainSection> targetTerrain = new List<TerrainSection>();
			foreach(TerrainSection t in terrain) {
				// The cutoff is loadDist * (xSize + ySize), which is 8 * 192 = 1536 units with the
				// defaults, measured from the chunk corner.
				if((new Vector3(t.pos.x, t.pos.y, t.pos.z) - this.transform.position).magnitude >= loadDist * xSize + loadDist * ySize) {
					targetTerrain.Add(t);
				}
			}
			foreach(TerrainSection t in targetTerrain) {
				destroyTerrain(t);
			}
			timerDelete = 0;
		}
		loadTerrain(); //assigns new chunks

		//controls the speed of the water
		timerWater += Time.deltaTime;
		// The timer resets to zero, so counter rises at most once per frame and wave speed follows
		// the frame rate.
		if(timerWater >= .01) {
			counter += increment;
			timerWater = 0f;
		}
	}
	//Makes a circle of positions around the player with a pre-determined radius, nearest first.
	public void loadWorld() {
		List<PosStruct> targets = new List<PosStruct>();
		for(int x = -loadDist; x <= loadDist; x++) {
			for(int z = -loadDist; z <= loadDist; z++) {
				// Keeps grid offsets inside a circle whose radius is loadDist chunks.
				if(x*x + z*z <= loadDist * loadDist) {
					bool inserted = false;
					int index = 0;
					foreach(PosStruct p in targets) {
						// Inserts before the first entry that is at least as far away, keeping the
						// list sorted from nearest to farthest.
						if(x*x + z*z <= p.x*p.x + p.z*p.z && !inserted) {
							inserted = true;
						}
						if(!inserted) {
							index++;
						}
					}
					targets.Insert(index, new PosStruct(x,0,z));
				}
			}
		}
		positions = targets.ToArray();
	}
	
	public void loadTerrain() {
		
		// FloorToInt snaps to the chunk grid for negative positions too: x = -1 gives -128.
		PosStruct localPos = new PosStruct(Mathf.FloorToInt(this.transform.position.x/xSize)*xSize, 0, Mathf.FloorToInt(this.transform.position.z/zSize)*zSize);
		// buildTerrain removes each position from toLoad before the loop moves on, so the queue is
		// empty again by the end of a pass.
		if(toLoad.Count == 0) {
			for(int i = 0; i < positions.Length; i++) {
				PosStruct target = new PosStruct(positions[i].x*xSize + localPos.x, 0, positions[i].z * zSize + localPos.z);
				// world holds every built chunk position and prevents a second chunk at the same
				// spot.
				if(!world.Contains(target) && !toLoad.Contains(target)) {
					toLoad.Add(target);
					world.Add(target);
					GameObject o = new GameObject();
					thisLand.Add(o);
					o.transform.position = new Vector3(target.x, target.y, target.z);
					
					o.AddComponent<MeshFilter>();
					o.AddComponent<MeshRenderer>();
					TerrainSection terrainSection = o.AddComponent<TerrainSection>();
					buildTerrain(terrainSection, target);
				}
			}
		}
	}
	//marks a terrainsection as built and removes its position from the load queue.
	public void renderTerrain(TerrainSection t, PosStruct pos) {
		toLoad.Remove(pos);
		t.built = true;
	}
	
	public void buildTerrain(TerrainSection t, PosStruct pos) {
		t.pos = pos;
		terrain.Add(t);
		// setDimensions has to come before setMeshData, which reads these sizes.
		t.setDimensions(xSize, ySize, zSize, xRes, yRes, zRes, xDeviation, zDeviation, offset);
		t.setMeshData();
		t.renderMesh();
		renderTerrain(t, pos);
	}
	
	public void destroyTerrain(TerrainSection o) {
		// A section that is not built stays in every list.
		if(o.built) {
			world.Remove(o.pos);
			thisLand.Remove(o.gameObject);
			terrain.Remove(o);
			Destroy(o.gameObject);
		}
		// Frees the per-chunk meshes, materials and textures once their objects are gone.
		Resources.UnloadUnusedAssets();
	}
}
