using UnityEngine;

public class MeshDeformer : MonoBehaviour
{
	public Mesh DaMesh;
	public Vector3[] Vertix;
	public MeshRenderer plane;
	public Material matVertex, matToon;
	public float FLOAT_CLAMP_RADIUS, FORCE_FACTOR, MAX_DEPTH;
	public string gardenFileName;
	public bool readFromFile, writeToFile, makeRandom, stonePresent;
	public int h, v, ne, nw, zeros;

	public void press_sand(Vector3 point, int dir, bool flipped, float radius, float force, float maxDepth) { }
	public void SaveGarden2File() { }
	public void WriteVertexHights(string timeStamp) { }
	public void StartGraph() { }
}
