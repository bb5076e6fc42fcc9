// One test a job of the game, through its scripts joined as the start joins them, on the engine stand-in.
using System.Linq;
using BigGustave;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
	/// <summary>
	/// xUnit makes a new instance per test, so each starts on an empty scene at time scale 1;
	/// Host's state is static, so the tests also run one at a time.
	/// </summary>
	public JobTests() {
		Host.Reset();
	}

	/// <summary>
	/// The keys stay held through every frame, so GetKeyDown finds a press only in the first, and
	/// only if the run before did not hold them too.
	/// </summary>
	static void Run(int frames, params KeyCode[] keys) {
		for(int i = 0; i < frames; i++) {
			Host.Frame(keys);
		}
	}

	static void Near(Vector3 expected, Vector3 actual) {
		Assert.True((expected - actual).magnitude < 0.01f, $"expected {expected}, was {actual}");
	}

	// A small water world: a circle of radius 1 of 16 x 16 chunks, 3 x 3 vertices each.
	static TerrainLoader Water(GameObject on) {
		TerrainLoader loader = on.AddComponent<TerrainLoader>();
		loader.loadDist = 1;
		loader.xSize = loader.zSize = 16;
		loader.ySize = 8;
		return loader;
	}

	[Fact]
	public void WaterLoadsAroundTheLoaderNearestFirstAndDropsFarChunks() {
		GameObject ship = new GameObject();
		Water(ship);
		Run(1);
		TerrainSection[] chunks = Object.FindObjectsOfType<TerrainSection>();
		// Each chunk's flat distance from the origin, floored: the chunk at the loader first, then
		// its four neighbours one chunk width (16) away.
		Assert.Equal(new[] { 0, 16, 16, 16, 16 }, chunks.Select(c => Mathf.FloorToInt(new Vector3(c.pos.x, 0, c.pos.z).magnitude)));
		Mesh mesh = chunks[0].mf.mesh;
		// A 3 x 3 grid has 9 vertices and 4 squares, each two triangles of 3 indices: 24.
		Assert.Equal(new[] { 9, 24, 9, 9 }, new[] { mesh.vertices.Length, mesh.triangles.Length, mesh.uv.Length, mesh.tangents.Length });
		Assert.Equal(16, chunks[0].mr.material.mainTexture.width);
		// A collider with no mesh yet, then one already sharing the rendered mesh, takes it whole.
		MeshCollider collider = chunks[0].gameObject.AddComponent<MeshCollider>();
		chunks[0].setMeshCollider();
		chunks[0].setMeshCollider();
		Assert.Equal(9, collider.sharedMesh.vertices.Length);
		// 96 is 6 x 16, the last multiple of 16 up to 100. A frame on, five new chunks join the
		// old five; after 750 more, only the five near x 96 are left.
		ship.transform.position = new Vector3(100, 0, 0);
		Run(1);
		Assert.Equal(10, Object.FindObjectsOfType<TerrainSection>().Length);
		Run(750);
		Assert.All(Object.FindObjectsOfType<TerrainSection>(), c => Assert.Equal(96, c.pos.x, 16f));
		Assert.Equal(5, Object.FindObjectsOfType<TerrainSection>().Length);
	}

	[Fact]
	public void WavesMoveEachFrameButNotWhilePaused() {
		Water(new GameObject());
		Run(2);
		Mesh mesh = Object.FindObjectsOfType<TerrainSection>()[0].mf.mesh;
		float[] before = mesh.vertices.Select(v => v.y).ToArray();
		Run(1);
		Assert.NotEqual(before, mesh.vertices.Select(v => v.y));
		// With time scale 0, deltaTime is 0 and no fixed step runs in a frame.
		Time.timeScale = 0;
		before = mesh.vertices.Select(v => v.y).ToArray();
		Run(3);
		Assert.Equal(before, mesh.vertices.Select(v => v.y));
	}

	[Fact]
	public void BodiesFloatOnTheSurfaceTheChunksShow() {
		TerrainLoader loader = Water(new GameObject());
		loader.increment = 0;
		Run(1);
		// Vertex 4 of the chunk at the origin stands at x 8, z 8.
		float surface = Object.FindObjectsOfType<TerrainSection>()[0].mf.mesh.vertices[4].y;
		// One body 0.2 below that height and one 0.2 above, both over that vertex at x 8, z 8.
		Rigidbody under = Floater(loader, surface - 0.2f), above = Floater(loader, surface + 0.2f);
		Run(2);
		Assert.True(under.velocity.y > 0);
		Assert.True(above.velocity.y < 0);
	}

	static Rigidbody Floater(TerrainLoader loader, float height) {
		GameObject body = new GameObject();
		body.transform.position = new Vector3(8, height, 8);
		body.AddComponent<MeshFilter>().mesh.vertices = new[] { Vector3.zero };
		Rigidbody rb = body.AddComponent<Rigidbody>();
		rb.useGravity = false;
		loader.things.Add(body.AddComponent<PointForce>());
		return rb;
	}

	[Fact]
	public void OnlyThePlayerShipObeysTheKeys() {
		Ammo ammo = Scene.CannonBall();
		// The other ship is 50 away on x, well clear of the player's sphere of radius 1.5, so no
		// collision disturbs either.
		GameObject player = Scene.Ship("Player", Vector3.zero, 0, ammo), other = Scene.Ship("Untagged", new Vector3(50, 0, 0), 0, ammo);
		Run(25, KeyCode.W);
		Assert.True(player.transform.position.z > 0.5f);
		Assert.Equal(0, other.transform.position.z);
		Run(25, KeyCode.D);
		// Twenty-five frames of D must leave the yaw between 5 and 90 degrees, a turn toward +x,
		// the ship's right.
		Assert.InRange(player.transform.eulerAngles.y, 5, 90);
		Run(1, KeyCode.Z);
		Assert.Equal(RigidbodyConstraints.None, player.GetComponent<Rigidbody>().constraints);
	}

	[Fact]
	public void TiltsPastFifteenDegreesArePushedBack() {
		// Run(1) gives the ship its Start before its constraints are lifted; then it is tilted 30
		// degrees nose-down and 30 degrees in roll.
		GameObject ship = Scene.Ship("Untagged", Vector3.zero, 0, null);
		Run(1);
		ship.GetComponent<PropelledShip>().disableConstraints();
		ship.transform.eulerAngles = new Vector3(30, 0, -30);
		Run(1);
		Vector3 spin = ship.GetComponent<Rigidbody>().angularVelocity;
		Assert.True(spin.x < 0 && spin.z > 0, $"spin {spin}");
	}

	[Fact]
	public void CameraSitsBehindOrbitsAndResets() {
		GameObject ship = new GameObject();
		ship.transform.position = new Vector3(10, 0, 10);
		CameraFollower camera = new GameObject().AddComponent<CameraFollower>();
		camera.target = ship.transform;
		Run(1);
		// Ship at (10, 0, 10): the camera sits 64 above and 64 behind it, pitched down 25 degrees.
		Near(new Vector3(10, 64, -54), camera.transform.position);
		Near(new Vector3(25, 0, 0), camera.transform.eulerAngles);
		Run(90, KeyCode.RightArrow);
		// Ninety frames of RightArrow turn the offset (0, 64, -64) into (-64, 64, 0), a quarter
		// turn about the ship.
		Near(new Vector3(-54, 64, 10), camera.transform.position);
		Run(45, KeyCode.LeftArrow);
		Run(1, KeyCode.R);
		Near(new Vector3(10, 64, -54), camera.transform.position);
		Near(new Vector3(25, 0, 0), camera.transform.eulerAngles);
	}

	[Fact]
	public void MenuShowsQuitAndInstructionsHidesOnEscapeAndQuits() {
		GameObject canvas = new GameObject("Canvas");
		((RectTransform) canvas.transform).rect = new Rect(-400, -300, 800, 600);
		canvas.AddComponent<Canvas>();
		CanvasGroup group = canvas.AddComponent<CanvasGroup>();
		canvas.AddComponent<Menu>();
		Run(1);
		Button quit = canvas.GetComponentsInChildren<Button>().Single();
		// The canvas spans -400..400 by -300..300, so the button sits 50 in from the left edge and
		// 50 down from the top.
		Near(new Vector3(-350, 250, 0), quit.transform.position);
		Assert.Equal("Quit", quit.GetComponentsInChildren<Text>().Single().text);
		Assert.Contains("W - Forward", canvas.GetComponentsInChildren<Text>()[1].text);
		Run(1, KeyCode.Escape);
		Assert.Equal(0, group.alpha);
		Host.Click(quit);
		Assert.False(Host.quit);
		// A keyless frame lets the next Escape count as a new press, so the click that follows
		// quits.
		Run(1);
		Run(1, KeyCode.Escape);
		Host.Click(quit);
		Assert.True(Host.quit);
		Host.quit = false;
		Run(1, KeyCode.End);
		Assert.True(Host.quit);
	}

	[Fact]
	public void PauseKeyStopsTimeAndShowsTheText() {
		GameObject label = new GameObject();
		Text text = label.AddComponent<Text>();
		text.enabled = false;
		label.AddComponent<PauseManager>();
		// Two frames of Pause held are one press; the keyless frame after lets the second Pause be
		// a new press.
		Run(2, KeyCode.Pause);
		Assert.Equal(0, Time.timeScale);
		Assert.True(text.enabled);
		Run(1);
		Run(1, KeyCode.Pause);
		Assert.Equal(1, Time.timeScale);
		Assert.False(text.enabled);
	}

	[Fact]
	public void ShipsFireAtTargetsInRangeOfWhereTheyAreUntilDefeated() {
		Ammo ammo = Scene.CannonBall();
		GameObject player = Scene.Ship("Player", new Vector3(0, 0, -50), 0, ammo), enemy = Scene.Ship("Untagged", new Vector3(0, 0, 9), 180, ammo);
		player.GetComponent<Targeting>().targets.Add(enemy);
		Health health = enemy.GetComponent<Health>();
		health.health = 20;
		// Start runs with the player 59 from the enemy; it is then put 9 away, so shots must
		// follow where it is now.
		Run(1);
		// The player sails up to the enemy, far from where it started.
		player.transform.position = Vector3.zero;
		Run(100);
		Assert.Equal(10, health.health);
		Run(300);
		Assert.Equal(0, health.health);
		Assert.False(enemy.GetComponent<PropelledShip>().isValid);
		Assert.Equal(RigidbodyConstraints.None, enemy.GetComponent<Rigidbody>().constraints);
	}

	[Fact]
	public void CannonBallDestroysWhatItHitsThenItself() {
		GameObject rock = new GameObject();
		rock.AddComponent<SphereCollider>();
		GameObject ball = new GameObject();
		// The two radius 0.5 spheres touch once under 1 apart, about 32 fixed steps of falling
		// from y 3; the rock needs no Rigidbody, since the ball has one.
		ball.transform.position = new Vector3(0, 3, 0);
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<CannonBall>();
		Run(50);
		Assert.False(rock);
		Assert.False(ball);
	}

	[Fact]
	public void CannonRangeAtSpeedTen() {
		// 10.19 is 10 squared over 9.81.
		Assert.Equal(10.19, new GameObject().AddComponent<Cannon>().range(), 2);
	}

	[Fact]
	public void EnemiesArriveAroundThePlayerEverySpawnTime() {
		GameObject player = Scene.Ship("Player", new Vector3(5000, 0, 5000), 0, null);
		GameObject enemy = Scene.Ship("Untagged", Vector3.zero, 0, null);
		new GameObject().AddComponent<UnitMapper>().enemy_1 = enemy;
		// 501 frames are 10.02 seconds of game time at 0.02 each; the three Health objects are the
		// two ships and one new arrival, listed last.
		Run(501);
		Vector3 offset = Object.FindObjectsOfType<Health>().Last().transform.position - player.transform.position;
		Assert.Equal(3, Object.FindObjectsOfType<Health>().Length);
		Assert.InRange(offset.x, 100, 999);
		Assert.InRange(offset.z, 100, 999);
	}

	[Fact]
	public void TexturesAreMadeInEachFormAndSavedAsPng() {
		Texture2D square = DefaultTextures.getTexture(4, 200, 50, 50, 255, 10, 5);
		Assert.InRange(square.GetPixel(3, 3).r, 0.72f, 0.85f);
		Assert.InRange(DefaultTextures.getTexture(2, .2f, .3f, .9f, 1, .05f, .05f).GetPixel(1, 1).b, 0.8f, 1);
		Texture2D wide = DefaultTextures.getTexture(3, 5, .2f, .3f, .9f, 1, .05f, .05f);
		Assert.InRange(wide.GetPixel(2, 4).g, 0.2f, 0.4f);
		Assert.Equal(.5f, DefaultTextures.getPixels(2, 3, .2f, .3f, .9f, .5f, .05f, .05f)[1, 2].a);
		// Row 0 of the PNG is the texture's top row, as EncodeToPNG flips the rows.
		Png png = Png.Open(DefaultTextures.savePNGTexture2D(8, 200, 50, 50, 255, 10, 5));
		Assert.Equal(new[] { 8, 8 }, new[] { png.Width, png.Height });
		Assert.InRange(png.GetPixel(7, 0).R, 185, 215);
	}
}
