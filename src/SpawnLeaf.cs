using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one leaf object, a blank placeholder under this object, for each whole leaf in
/// MTG.stats[MTG.LEAVES].
/// </summary>
public class SpawnLeaf : MonoBehaviour
{
    List<GameObject> leaves = new List<GameObject>();

    public void UpdateLeaves()
    {
        int count = (int)MTG.stats[MTG.LEAVES];
        while (leaves.Count < count)
        {
            GameObject leaf = new GameObject("leaf");
            leaf.transform.SetParent(transform, false);
            leaves.Add(leaf);
        }
        while (leaves.Count > count && leaves.Count > 0)
        {
            Destroy(leaves[leaves.Count - 1]);
            leaves.RemoveAt(leaves.Count - 1);
        }
    }
}
