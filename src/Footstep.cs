/*
 * An empty MonoBehaviour with no fields and no messages.
 */
using UnityEngine;

public class Footstep : MonoBehaviour
{
}
