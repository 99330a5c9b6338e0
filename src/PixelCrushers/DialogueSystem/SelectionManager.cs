using UnityEngine;
using PixelCrushers.DialogueSystem;

namespace PixelCrushers.DialogueSystem
{
    /// <summary>
    /// Called when a usable object is deselected.
    /// </summary>
    public delegate void DeselectedUsableObjectDelegate(Usable usable);

    /// <summary>
    /// Called when a usable object is selected.
    /// </summary>
    public delegate void SelectedUsableObjectDelegate(Usable usable);


}
