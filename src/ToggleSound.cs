/*
 * Responds to a sound toggle only by writing a log message.
 */
using UnityEngine;
using UnityEngine.UI;


public class ToggleSound : MonoBehaviour {
    public void Start()
    {

    }

    public void OnValueChanged()
    {
        Debug.Log("You have clicked the Sound toggle!");
    }
}
