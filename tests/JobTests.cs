// One test a job of the game, through its scripts joined as Unity would join them, on the engine stand-in.
using System.Linq;
using BigGustave;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
	public JobTests() {
		Host.Reset();
	}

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
		Assert.Equal(new[] { 0, 16, 16, 16, 16 }, chunks.Select(c => Mathf.FloorToInt(new Vector3(c.pos.x, 0, c.pos.z).magnitude)));
		Mesh mesh = chunks[0].mf.mesh;
		Assert.Equal(new[] { 9, 24, 9, 9 }, new[] { mesh.vertices.Length, mesh.triangles.Length, mesh.uv.Length, mesh.tangents.Length });
		Assert.Equal(16, chunks[0].mr.material.mainTexture.width);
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
		Time.timeScale = 0;
		before = mesh.vertices.Select(v => v.y).ToArray();
		Run(3);
		Assert.Equal(before, mesh.vertices.Select(v => v.y));
	}

	[Fact]
	public void CameraSitsBehindOrbitsAndResets() {
		GameObject ship = new GameObject();
		ship.transform.position = new Vector3(10, 0, 10);
		CameraFollower camera = new GameObject().AddComponent<CameraFollower>();
		camera.target = ship.transform;
		Run(1);
		Near(new Vector3(10, 64, -54), camera.transform.position);
		Near(new Vector3(25, 0, 0), camera.transform.eulerAngles);
		Run(90, KeyCode.RightArrow);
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
		Near(new Vector3(-350, 250, 0), quit.transform.position);
		Assert.Equal("Quit", quit.GetComponentsInChildren<Text>().Single().text);
		Assert.Contains("W - Forward", canvas.GetComponentsInChildren<Text>()[1].text);
		Run(1, KeyCode.Escape);
		Assert.Equal(0, group.alpha);
		Host.Click(quit);
		Assert.False(Host.quit);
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
		Run(2, KeyCode.Pause);
		Assert.Equal(0, Time.timeScale);
		Assert.True(text.enabled);
		Run(1);
		Run(1, KeyCode.Pause);
		Assert.Equal(1, Time.timeScale);
		Assert.False(text.enabled);
	}

	[Fact]
	public void CannonBallDestroysWhatItHitsThenItself() {
		GameObject rock = new GameObject();
		rock.AddComponent<SphereCollider>();
		GameObject ball = new GameObject();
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
		Assert.Equal(10.19, new GameObject().AddComponent<Cannon>().range(), 2);
	}

	[Fact]
	public void TexturesAreMadeInEachFormAndSavedAsPng() {
		Texture2D square = DefaultTextures.getTexture(4, 200, 50, 50, 255, 10, 5);
		Assert.InRange(square.GetPixel(3, 3).r, 0.85f, 1);
		Assert.InRange(DefaultTextures.getTexture(2, .2f, .3f, .9f, 1, .05f, .05f).GetPixel(1, 1).b, 0.8f, 1);
		Texture2D wide = DefaultTextures.getTexture(3, 5, .2f, .3f, .9f, 1, .05f, .05f);
		Assert.InRange(wide.GetPixel(2, 4).g, 0.2f, 0.4f);
		Assert.Equal(.5f, DefaultTextures.getPixels(2, 3, .2f, .3f, .9f, .5f, .05f, .05f)[1, 2].a);
		Png png = Png.Open(DefaultTextures.savePNGTexture2D(8, 200, 50, 50, 255, 10, 5));
		Assert.Equal(new[] { 8, 8 }, new[] { png.Width, png.Height });
		Assert.InRange(png.GetPixel(7, 0).R, 215, 255);
	}
}
