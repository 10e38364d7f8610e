/*
 * Drives the level with scripted frames and checks the player, dinos, camera, signs, GUI labels
 * and saved record. xUnit builds a new instance for each test, so the constructor gives every test
 * a fresh scene and no saved record by deleting the prefs file before loading. Play feeds button
 * strings to Engine.Frame, and the small helpers read positions, meshes and labels from the static
 * scene.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One scene for all: the tests of this one class run one after another.
public class GameTests {
	public GameTests() {
		File.Delete("PlayerPrefs.txt");
		Level.Load();
	}

	/// <summary>
	/// Runs times × frames.Length frames; Play(2, "1", "2", "3", "4") is eight.
	/// </summary>
	static void Play(int times, params string[] frames) {
		for (int i = 0; i < times; i++) {
			foreach (string buttons in frames) {
				Engine.Frame(buttons);
			}
		}
	}

	static Transform Find(string name) => GameObject.Find(name).transform;
	static Renderer Mesh(string dino) => Find(dino).Find("Armature").Find("Cube").renderer;
	static Vector3 Player => Find("Player").position;
	static string Labels => string.Join(" | ", GUILayout.labels);

	static void AssertTurned(Quaternion expected, Quaternion actual) {
		// A dot product of ±1 means the same rotation, since q and -q turn alike.
		Assert.Equal(1, Math.Abs(expected.x * actual.x + expected.y * actual.y + expected.z * actual.z + expected.w * actual.w), 3);
	}

	[Theory]
	[InlineData("1", "2", "3", "4", 3.21f)]
	[InlineData("0", "9", "8", "7", -3.21f)]
	public void RollingInTurnRuns(string a, string b, string c, string d, float x) {
		Play(2, a, b, c, d);
		Assert.Equal(x, Player.x, 2);
	}

	[Fact]
	public void PressOutOfTurnAddsNothing() {
		Play(3, "1", "3", "1", "", "1");
		Assert.Equal(0, Player.x);
	}

	[Fact]
	public void JumpAndLand() {
		Play(1, "47");
		Play(10, "");
		Assert.True(Player.y > 4);
		Play(30, "");
		Assert.Equal(1, Player.y);
	}

	[Fact]
	public void JumpBoostsOnlyInFirstSixFrames() {
		// All three runs last 20 frames, so only how long the button is held differs.
		Play(6, "47");
		Play(14, "");
		float y = Player.y;
		Level.Load();
		Play(20, "47");
		Assert.Equal(y, Player.y);
		Level.Load();
		Play(5, "47");
		Play(15, "");
		Assert.NotEqual(y, Player.y);
	}

	[Fact]
	public void WallStopsAndBouncesBack() {
		float most = 0;
		for (int i = 0; i < 30; i++) {
			Play(1, "1", "2", "3", "4");
			most = Math.Max(most, Player.x);
		}
		Play(30, "");
		// The right wall's inner face is at x 109.
		Assert.InRange(most, 107.5f, 108.5f);
		Assert.True(Player.x < most - 0.1f);
	}

	[Fact]
	public void CheckpointMovesMarker() {
		Play(4, "1", "2", "3", "4");
		Assert.Equal(new Vector3(10, 0, 0), Find("Sphere").position);
	}

	[Fact]
	public void HazardKillsThenRespawnsAtMarker() {
		Play(3, "0", "9", "8", "7");
		Assert.True(Mesh("dino02").enabled);
		Assert.False(Mesh("dino01").enabled);
		Assert.Equal("die", GameObject.Find("dino02").animation.playing);
		Play(36, "");
		Assert.Equal(-8, Player.x, 2);
		Play(1, "");
		Assert.Equal(new Vector3(0, 1, 0), Player);
		Assert.True(Mesh("dino01").enabled);
	}

	[Fact]
	public void KeysDoNothingWhileDead() {
		Play(3, "0", "9", "8", "7");
		// These 20 frames end 32 frames in, before the respawn at frame 49 seen in the test above,
		// so all this input falls in the dead time.
		Play(4, "1", "2", "3", "4", "47");
		Assert.Equal(-8, Player.x, 2);
		Assert.Equal(1, Player.y);
	}

	[Fact]
	public void TimerCountsFromFirstStep() {
		Play(100, "");
		Assert.StartsWith("Time: 0:00", Labels);
		Play(1, "1", "2");
		// The clock starts with the two steps; with them the 3112 frames make about 62 s, shown as
		// 1:02.
		Play(3110, "");
		Assert.StartsWith("Time: 1:02", Labels);
	}

	[Fact]
	public void FinishSavesRecord() {
		Play(20, "1", "2", "3", "4");
		Assert.Equal("Time: 0:01 | Record: 0:01 | Hold 1 + 0 to restart", Labels);
		Level.Load();
		Play(1, "");
		// Level.Load leaves PlayerPrefs.txt alone, so the record survives while the clock
		// restarts.
		Assert.Equal("Time: 0:00 | Record: 0:01", Labels);
	}

	[Fact]
	public void BetterFinishAloneBecomesRecord() {
		// The run with no wait sets the best time; the last run, 2 + 150 + 80 frames or 4.64 s,
		// reads 0:04 and must not replace it.
		foreach (int wait in new[] { 150, 0, 150 }) {
			Level.Load();
			Play(1, "1", "2");
			Play(wait, "");
			Play(20, "1", "2", "3", "4");
		}
		Assert.Equal("Time: 0:04 | Record: 0:01 | Hold 1 + 0 to restart", Labels);
	}

	[Fact]
	public void RestartAfterFinish() {
		Play(20, "1", "2", "3", "4");
		Play(50, "");
		Play(1, "10");
		Assert.Equal(0, Player.x, 1);
		Assert.Equal("Time: 0:00 | Record: 0:01", Labels);
		// Dying after the restart must respawn at x 0, not at a checkpoint from the finished run.
		Play(3, "0", "9", "8", "7");
		Play(40, "");
		Assert.Equal(0, Player.x, 1);
	}

	[Fact]
	public void RestartBeforeFinishDoesNothing() {
		Play(1, "1", "2");
		Play(50, "10");
		Assert.True(Player.x > 1);
	}

	[Fact]
	public void DinoAnimates() {
		Animation dino = GameObject.Find("dino01").animation;
		Play(2, "1", "2", "3", "4");
		Assert.Equal("run", dino.playing);
		Play(12, "");
		Assert.Equal("idle", dino.playing);
		AssertTurned(Quaternion.Euler(0, 90, 0), Find("dino01").rotation);
		Play(1, "47");
		Assert.Equal("rise", dino.playing);
		Play(24, "");
		Assert.Equal("fall", dino.playing);
		Play(2, "0", "9", "8", "7");
		Play(20, "");
		AssertTurned(Quaternion.Euler(0, -90, 0), Find("dino01").rotation);
	}

	[Fact]
	public void CameraFollowsAndBackgroundKeepsHeight() {
		Transform cam = Find("Main Camera"), background = Find("Background");
		Play(4, "1", "2", "3", "4");
		Assert.True(cam.position.z < -11);
		Play(300, "");
		Assert.Equal(Player.x, cam.position.x, 2);
		Assert.Equal(2, cam.position.y, 2);
		Assert.Equal(-10, cam.position.z, 2);
		AssertTurned(Quaternion.LookRotation(Player + Vector3.up * 0.25f - cam.position, Vector3.up), cam.rotation);
		Assert.Equal(new Vector3(cam.position.x, 5, cam.position.z), background.position);
		Assert.Equal(cam.rotation, background.rotation);
	}

	[Fact]
	public void CheckpointsHidden() {
		Play(1, "");
		Assert.False(GameObject.Find("Checkpoint").renderer.enabled);
		Assert.False(GameObject.Find("CheckpointFinal").renderer.enabled);
	}

	[Fact]
	public void HelpSignCycles() {
		Material sign = GameObject.Find("Help").renderer.material;
		// The texture changes every 21 frames, from none through help1 to help4 and back to help1;
		// each pair of checks straddles one change.
		string[] names = { null, "help1", "help2", "help3", "help4", "help1" };
		for (int i = 1; i < names.Length; i++) {
			Play(20, "");
			Assert.Equal(names[i - 1], sign.mainTexture?.name);
			Play(1, "");
			Assert.Equal(names[i], sign.mainTexture?.name);
		}
	}
}
