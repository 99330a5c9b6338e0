using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Made by Initiate.Fade: once start is set it fades in toward fadeColor at fadeDamp per second,
/// loads fadeScene when fully faded in, fades out again and destroys itself. It is kept over the
/// load. Only one Fader fades in at a time, and one to the scene another Fader has loaded is
/// dropped while that one fades out.
/// </summary>
public class Fader : MonoBehaviour
{
	public bool start = false;
	public float fadeDamp = 0.0f;
	public string fadeScene;
	public float alpha = 0.0f;
	public Color fadeColor;
	public bool isFadeIn = false;

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
	}

	void Start ()
	{
		foreach (Fader other in FindObjectsOfType<Fader> ()) {
			if (other != this && other.start && (!other.isFadeIn && other.alpha > 0 || other.fadeScene == fadeScene)) {
				Destroy (gameObject);
				start = false;
				return;
			}
		}
	}

	void Update ()
	{
		if (!start)
			return;
		if (!isFadeIn) {
			alpha += fadeDamp * Time.deltaTime;
			if (alpha >= 1.0f) {
				alpha = 1.0f;
				isFadeIn = true;
				SceneManager.LoadScene (fadeScene);
			}
		} else {
			alpha -= fadeDamp * Time.deltaTime;
			if (alpha <= 0.0f) {
				alpha = 0.0f;
				start = false;
				Destroy (gameObject);
			}
		}
		fadeColor.a = alpha;
	}
}
