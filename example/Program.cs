// The start: builds the scene that Unity would load, then runs it frame by frame from typed key lines,
// each naming the keys held and an optional count of frames ("W 50"), or "click NAME" for a button.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

Scene.Build();
// Counts frames run so far: the opening one is 1, and a line "W 50" then brings it to 51.
int frame = 1;
// One keyless frame, so every enabled script has had Start before the menu's texts are listed.
Host.Frame();
foreach(Text text in Scene.menu.GetComponentsInChildren<Text>()) {
	Console.WriteLine($"menu text at {text.transform.position}: {text.text}");
}
Status();
// Stops at end of input or once a script has called Application.Quit.
for(string line; !Host.quit && (line = Console.ReadLine()) != null;) {
	try {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.FirstOrDefault() == "click") {
			// The name is the rest of the line, so "click Quit" presses the in-scene button named
			// Quit; no match makes First throw, and that is caught below.
			Host.Click(Object.FindObjectsOfType<Button>().First(b => b.gameObject.name == string.Join(" ", words.Skip(1))));
		}
		else {
			// The last word, if a number, is the count, else 1: "W 50" gives 50, "W D" gives 1,
			// and 0 or less runs no frame.
			int count = words.Length > 0 && int.TryParse(words[^1], out int n) ? n : 1;
			// Numeric words are never keys, wherever they stand; names match in any case, and an
			// unknown one throws ArgumentException.
			KeyCode[] keys = words.Where(w => !int.TryParse(w, out _)).Select(w => Enum.Parse<KeyCode>(w, true)).ToArray();
			for(int i = 0; i < count && !Host.quit; i++, frame++) {
				Host.Frame(keys);
			}
		}
	}
	catch(Exception e) when(e is ArgumentException || e is InvalidOperationException) {
		Console.WriteLine("not understood: " + line);
	}
	Status();
}
Console.WriteLine(Host.quit ? "The game quit." : "End of input.");

// The heading is the ship's yaw in whole degrees, 0..360; the ship and chunk counts search the
// scene each time, so they take in objects made since Build.
void Status() {
	GameObject ship = Scene.player;
	Console.WriteLine($"frame {frame} | time x{Time.timeScale} | pause text {(Scene.pauseText.enabled ? "shown" : "hidden")}"
		+ $" | menu {(Scene.menu.alpha > 0 ? "shown" : "hidden")} | ship at {ship.transform.position} heading {ship.transform.eulerAngles.y:F0}"
		+ $" X/Z {(ship.GetComponent<PropelledShip>().lockXZ ? "locked" : "free")} | health {ship.GetComponent<Health>().health} vs {Scene.enemy.GetComponent<Health>().health}"
		+ $" | ships {Object.FindObjectsOfType<PropelledShip>().Length} | chunks {Object.FindObjectsOfType<TerrainSection>().Length}"
		+ $" | camera at {Object.FindObjectsOfType<CameraFollower>()[0].transform.position}");
}

// The scene as Unity would hold it.
public static class Scene {
	public static GameObject player, enemy;
	public static CanvasGroup menu;
	public static Text pauseText;

	/// <summary>
	/// Both ships' guns share the one Ammo template, and each ship is put in the other's targets;
	/// the enemy starts 9 ahead of the player, turned 180 degrees to face it.
	/// </summary>
	public static void Build() {
		Ammo ammo = CannonBall();
		player = Ship("Player", new Vector3(0, 32, 0), 0, ammo);
		player.AddComponent<TerrainLoader>().things.Add(player.GetComponent<PointForce>());
		enemy = Ship("Untagged", new Vector3(0, 32, 9), 180, ammo);
		player.GetComponent<Targeting>().targets.Add(enemy);
		enemy.GetComponent<Targeting>().targets.Add(player);
		new GameObject("Camera").AddComponent<CameraFollower>().target = player.transform;
		GameObject canvas = new GameObject("Canvas");
		((RectTransform) canvas.transform).rect = new Rect(-400, -300, 800, 600);
		canvas.AddComponent<Canvas>();
		menu = canvas.AddComponent<CanvasGroup>();
		canvas.AddComponent<Menu>().font = new Font();
		GameObject pause = new GameObject("Pause Text");
		pauseText = pause.AddComponent<Text>();
		pauseText.text = "Paused";
		pauseText.enabled = false;
		pause.AddComponent<PauseManager>();
		new GameObject("Units").AddComponent<UnitMapper>().enemy_1 = enemy;
	}

	// A ship on the water, locked as PropelledShip locks it, with a small box hull and a gun on its right, outside its collider.
	public static GameObject Ship(string tag, Vector3 position, float heading, Ammo ammo) {
		GameObject ship = new GameObject(tag == "Player" ? "Ship" : "Enemy");
		ship.tag = tag;
		ship.transform.position = position;
		ship.transform.rotation = Quaternion.AngleAxis(heading, Vector3.up);
		// Frozen Y position and X/Z rotation leave the ship moving on the water's plane and
		// turning only about y.
		ship.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		// The eight corners of a box 2 wide, 1 high and 3 long, from the three pairs of half
		// sizes.
		ship.AddComponent<MeshFilter>().mesh.vertices = (from x in new[] { -1f, 1f } from y in new[] { -.5f, .5f } from z in new[] { -1.5f, 1.5f } select new Vector3(x, y, z)).ToArray();
		ship.AddComponent<SphereCollider>().radius = 1.5f;
		ship.AddComponent<Health>();
		ship.AddComponent<PropelledShip>();
		ship.AddComponent<PointForce>();
		ship.AddComponent<Targeting>();
		GameObject gun = new GameObject("Gun");
		gun.transform.SetParent(ship.transform);
		gun.transform.localPosition = new Vector3(2, 0, 0);
		gun.AddComponent<Gun>().ammo = ammo;
		return ship;
	}

	// The prefab that guns fire, kept out of the scene.
	public static Ammo CannonBall() {
		GameObject ball = new GameObject("Cannon Ball");
		Host.Template(ball);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>().radius = 0.25f;
		return ball.AddComponent<Ammo>();
	}
}
