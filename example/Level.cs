// The engine's part: lays out one small level in code, then runs one frame for each line of input.
using System;
using UnityEngine;

public static class Level {
	/// <summary>
	/// Empties the scene and rebuilds it; objects enter GameObject.scene in call order, which sets
	/// the order their scripts run each frame and which object of a name Find returns first.
	/// </summary>
	public static void Load() {
		Engine.Clear();
		Add("Player", 0, 1, 0).AddComponent<PlayerScript>();
		Dino("dino01");
		Dino("dino02");
		Add("Sphere", 0, 0, 0).AddComponent<Renderer>();
		Add("Main Camera", 0, 2, -10).AddComponent<CamScript>();
		Add("Background", 0, 5, -10).AddComponent<ScrollCamScript>();
		GameObject sign = Add("Help", 0, 3, 2);
		sign.AddComponent<Renderer>();
		HelpAnimScript help = sign.AddComponent<HelpAnimScript>();
		help.frame1 = new Texture2D { name = "help1" };
		help.frame2 = new Texture2D { name = "help2" };
		help.frame3 = new Texture2D { name = "help3" };
		help.frame4 = new Texture2D { name = "help4" };
		// Boxes are centred on (x, y), so the ground spans x -10 to 110 with its top at y 0, and
		// the walls close its ends.
		Box("Ground", 0, 50, -0.5f, 120, 1);
		Box("WallLeft", 0, -9.5f, 2.5f, 1, 5);
		Box("WallRight", 0, 109.5f, 2.5f, 1, 5);
		Box("Hazard", 9, -5, 1, 1, 2);
		Box("Checkpoint", 8, 10, 2, 1, 4).AddComponent<CheckpointScript>();
		Box("CheckpointFinal", 8, 100, 2, 1, 4).AddComponent<CheckpointScript>();
	}

	static GameObject Add(string name, float x, float y, float z) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static void Dino(string name) {
		// Only the parent links nest the three; each dino's Cube is reached through its own
		// Armature, though both dinos reuse these names.
		GameObject dino = Add(name, 0, 1, 0), armature = Add("Armature", 0, 1, 0), cube = Add("Cube", 0, 1, 0);
		dino.AddComponent<Animation>();
		armature.transform.parent = dino.transform;
		cube.transform.parent = armature.transform;
		cube.AddComponent<Renderer>();
	}

	static GameObject Box(string name, int layer, float x, float y, float width, float height) {
		GameObject g = Add(name, x, y, 0);
		g.layer = layer;
		g.transform.localScale = new Vector3(width, height, 1);
		g.AddComponent<Collider>();
		g.AddComponent<Renderer>();
		return g;
	}

	static void Main() {
		Load();
		int frame = 0;
		// Each line is one frame's held buttons; reading stops at end of input.
		for (string line; (line = Console.ReadLine()) != null;) {
			Engine.Frame(line);
			Console.WriteLine(++frame + " | " + string.Join(" | ", GUILayout.labels) + " | " + GameObject.Find("Player").transform.position);
		}
		foreach (GameObject g in GameObject.scene) {
			Renderer r = g.renderer;
			// A missing renderer adds no shown/hidden word, and a missing texture or animation
			// prints as nothing.
			Console.WriteLine(g.name + " " + g.transform.position + " " + g.transform.rotation + (r == null ? "" : r.enabled ? " shown " : " hidden ") + r?.material.mainTexture?.name + " " + g.animation?.playing);
		}
	}
}
