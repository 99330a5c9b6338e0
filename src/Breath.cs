/*
 * Moves the breath marker between downMargin and topMargin at mod units per second, mapping y
 * through motionCurve to its local height. Each turn at the top plays the out-breath, counts a
 * breath when countTo is non-zero, and shows the count. Once the count passes countTo it is shown
 * in red and concentration is cut by 10 percent.
 */
using UnityEngine.UI;
using UnityEngine;

public class Breath : MonoBehaviour
{
    // PUBLIC
    public Text count;
    public float y, dx, topMargin = 0.62f, downMargin = 0.42f;
    public Vector3 v;
    public float mod, offset;
    public AnimationCurve motionCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    // PRIVATE
    private float dir;
    public AudioSource aud;
    public AudioClip breathIn, breathOut;


    void Awake()
    {
        y = topMargin;
    }

	void Start()
    {
        aud = GetComponent<AudioSource>();

        y = topMargin;
        v = new Vector3(0f, 0f, 0f);

        MedM.breathcount = 0; count.text = string.Empty;
    }
	
	void Update()
    {
        if (!MedM.ready) return;

        if (y >= topMargin)
        {
            y = topMargin;
            dir = -mod;

            if (MedM.sound) { aud.volume = 0.1f; aud.PlayOneShot(breathOut); }
            if (MediLevels.countTo != 0) MedM.breathcount++;

            count.enabled = false;
            if (MedM.breathcount > 0)
            {
                // For example, with countTo 2 the third breath shows red and concentration 5 drops
                // to 4.5; this repeats on every further breath until a reset.
                if (MedM.breathcount > MediLevels.countTo) { count.color = Color.red; MedM.concentration *= 0.9f; }
                else count.color = Color.blue;

                if (!count.enabled) {  count.enabled = true; }

                count.text = MedM.breathcount.ToString();
            }
        }
        else if (y <= downMargin)
        {
            dir = mod;            
            if (MedM.sound) { aud.volume = 0.1f; aud.PlayOneShot(breathIn); }
        }

        y += dir * Time.deltaTime;
        dx = motionCurve.Evaluate(y);
        v.y = dx;
        transform.localPosition = v;
    }
}
