using UnityEngine;

// Attachable from any scene (even from another scene)
// But the scene that will be loaded must be in the Build Settings File.

// call from any other script with
// Initiate.Fade("HorsesForCourses", Color.black, 2);

public static class Initiate {
	/// <summary>
	/// Each call adds its own Fader GameObject. Damp, scene and color are assigned before start is
	/// set.
	/// </summary>
	public static void Fade (string scene, Color col, float damp) {
		GameObject init = new GameObject();
		init.name = "Fader";
		init.AddComponent<Fader>();
		Fader fadeScene = init.GetComponent<Fader>();
		fadeScene.fadeDamp = damp; 
		fadeScene.fadeScene = scene; 
		fadeScene.fadeColor = col;
		fadeScene.start = true;
	}
}
