using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The sand: a grid of 181 x 181 vertices, row by row, whose heights (local z) the rake's tines and
/// the stones press. Gardens are read from and saved to plain text files, and StartGraph evaluates
/// the raked patterns.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
public class MeshDeformer : MonoBehaviour {

	public Mesh DaMesh;
	public Vector3[] Vertix;
	public MeshRenderer plane;
	public Material matVertex, matToon;
	public float FLOAT_CLAMP_RADIUS, FORCE_FACTOR, MAX_DEPTH;
	public string gardenFileName;
	public bool readFromFile, writeToFile, makeRandom, stonePresent;
	public int h, v, ne, nw, zeros;

	// 180 steps of STEP a side, centred on the object.
	private const int SIDE = 181, MID = 90;
	private const float STEP = 4f / 180;
	private bool loaded;

	void Awake () {
		Vertix = new Vector3[SIDE * SIDE];
		for (int r = 0; r < SIDE; r++) {
			for (int c = 0; c < SIDE; c++) {
				Vertix [r * SIDE + c] = new Vector3 ((c - MID) * STEP, (r - MID) * STEP, 0);
			}
		}
		DaMesh = new Mesh ();
		DaMesh.name = "Sand";
		DaMesh.vertices = Vertix;
		GetComponent<MeshFilter> ().mesh = DaMesh;
	}

	void Update () {
		// Scripts choose the garden in their Awake or Start, so it is made on the first frame.
		if (!loaded) {
			loaded = true;
			if (readFromFile) {
				ReadGarden ();
			} else if (makeRandom) {
				for (int i = 0; i < Vertix.Length; i++) {
					Vertix [i].z = Random.Range (-MAX_DEPTH, MAX_DEPTH);
				}
				DaMesh.vertices = Vertix;
				DaMesh.RecalculateNormals ();
			}
		}
	}

	/// <summary>
	/// Moves the vertices within radius of the point (world space, measured on the grid) by force:
	/// dir 1 presses them in, -1 heaps them up, never beyond maxDepth either way. A flipped rake
	/// smooths them back toward flat by force instead. The caller updates the mesh.
	/// </summary>
	public void press_sand (Vector3 point, int dir, bool flipped, float radius, float force, float maxDepth) {
		Vector3 local = transform.InverseTransformPoint (point);
		int c0 = Mathf.Clamp ((int)((local.x - radius) / STEP) + MID - 1, 0, SIDE - 1);
		int c1 = Mathf.Clamp ((int)((local.x + radius) / STEP) + MID + 1, 0, SIDE - 1);
		int r0 = Mathf.Clamp ((int)((local.y - radius) / STEP) + MID - 1, 0, SIDE - 1);
		int r1 = Mathf.Clamp ((int)((local.y + radius) / STEP) + MID + 1, 0, SIDE - 1);
		for (int r = r0; r <= r1; r++) {
			for (int c = c0; c <= c1; c++) {
				int i = r * SIDE + c;
				float dx = Vertix [i].x - local.x, dy = Vertix [i].y - local.y;
				if (dx * dx + dy * dy > radius * radius) {
					continue;
				}
				if (flipped) {
					if (Vertix [i].z > 0) {
						Vertix [i].z = Mathf.Max (0, Vertix [i].z - force);
					} else {
						Vertix [i].z = Mathf.Min (0, Vertix [i].z + force);
					}
				} else {
					Vertix [i].z = Mathf.Clamp (Vertix [i].z - dir * force, -maxDepth, maxDepth);
				}
			}
		}
	}

	/// <summary>
	/// Reads gardenFileName from the current folder, else from the garden files that ship with the
	/// game; without either the sand stays as it is. A file holds one line a row: the heights, with
	/// "h*n" for n equal heights in a row.
	/// </summary>
	private void ReadGarden () {
		string path = gardenFileName;
		if (!File.Exists (path)) {
			path = Path.Combine (Application.streamingAssetsPath, gardenFileName);
		}
		if (!File.Exists (path)) {
			return;
		}
		int i = 0;
		foreach (string word in File.ReadAllText (path).Split ((char[])null, System.StringSplitOptions.RemoveEmptyEntries)) {
			string[] run = word.Split ('*');
			float height = float.Parse (run [0], CultureInfo.InvariantCulture);
			int count = run.Length > 1 ? int.Parse (run [1], CultureInfo.InvariantCulture) : 1;
			for (int k = 0; k < count; k++) {
				Vertix [i++].z = height;
			}
		}
		DaMesh.vertices = Vertix;
		DaMesh.RecalculateNormals ();
		Debug.Log ("Garden read from " + path);
	}

	public void SaveGarden2File () {
		if (!writeToFile) {
			return;
		}
		StringBuilder text = new StringBuilder ();
		for (int r = 0; r < SIDE; r++) {
			for (int c = 0; c < SIDE; ) {
				float height = Vertix [r * SIDE + c].z;
				int count = 1;
				while (c + count < SIDE && Vertix [r * SIDE + c + count].z == height) {
					count++;
				}
				text.Append (c == 0 ? "" : " ").Append (height.ToString (CultureInfo.InvariantCulture));
				if (count > 1) {
					text.Append ('*').Append (count);
				}
				c += count;
			}
			text.Append ('\n');
		}
		File.WriteAllText (gardenFileName, text.ToString ());
	}

	/// <summary>
	/// Writes every height, one line a row, to VertexHeights-timeStamp.txt in the current folder.
	/// </summary>
	public void WriteVertexHights (string timeStamp) {
		StringBuilder text = new StringBuilder ();
		for (int i = 0; i < Vertix.Length; i++) {
			text.Append (Vertix [i].z.ToString (CultureInfo.InvariantCulture)).Append (i % SIDE == SIDE - 1 ? '\n' : ' ');
		}
		string file = "VertexHeights-" + timeStamp + ".txt";
		File.WriteAllText (file, text.ToString ());
		Debug.Log ("Mesh heights written to " + file);
	}

	/// <summary>
	/// Splits the heights into raised, lowered and flat regions, traces their contours and scores
	/// their directions: h, v, ne and nw; zeros counts the flat vertices.
	/// </summary>
	public void StartGraph () {
		float[] heights = new float[Vertix.Length];
		for (int i = 0; i < Vertix.Length; i++) {
			heights [i] = Vertix [i].z;
		}
		EvalGraph graph = new EvalGraph (heights, SIDE, SIDE);
		graph.SearchRegions ();
		// Every raised or lowered vertex lies in exactly one surface; the rest are flat.
		zeros = Vertix.Length;
		foreach (EvalSurface surface in graph.surfaces) {
			zeros -= surface.Size ();
		}
		graph.SetSurfaceContours ();
		EvalScore score = new EvalScore (graph);
		score.LevelTwo ();
		h = score.h;
		v = score.v;
		ne = score.ne;
		nw = score.nw;
	}
}
