using UnityEngine;

public class M : MonoBehaviour
{
    // PUBLIC
    /// <summary>
    /// What the player's figure does: raking, moving stones, sweeping or walking; the scene scripts
    /// set and compare it.
    /// </summary>
    public static int state;
    public const int RAKE = 0, STONE = 1, SWEEP = 2, WALK = 3;
    /// <summary>
    /// 0 normal control (wheel and arrow keys turn the rake), 1 simple control (the rake turns
    /// toward the pointer).
    /// </summary>
    public static int rakeMove;
    /// <summary>
    /// Camera preset 0 to 2; the rig starts in preset 1.
    /// </summary>
    public static int camRotation = 1;
    /// <summary>
    /// Held camera buttons: -1, 0 or 1 each; camUIActive keeps the rake from pressing meanwhile.
    /// </summary>
    public static int camRotDir, camRotHeight, camRotAngle;
    public static bool camUIActive;
    public static bool footsteps;
}
