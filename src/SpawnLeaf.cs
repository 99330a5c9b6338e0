using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one leaf object for each leaf in MTG.stats[MTG.LEAVES], scattered around this object.
/// </summary>
public class SpawnLeaf : MonoBehaviour
{
    public Transform leaf;
    public float radius = 2f;
    public List<Transform> leaves = new List<Transform>();

    public void UpdateLeaves()
    {
        int count = (int)MTG.stats[MTG.LEAVES];
        while (leaves.Count < count)
        {
            Vector3 pos = transform.position + new Vector3(Random.Range(-radius, radius), 0f, Random.Range(-radius, radius));
            leaves.Add(Instantiate(leaf, pos, Quaternion.Euler(0f, Random.Range(0f, 360f), 0f)));
        }
        while (leaves.Count > count)
        {
            Destroy(leaves[leaves.Count - 1].gameObject);
            leaves.RemoveAt(leaves.Count - 1);
        }
    }
}
