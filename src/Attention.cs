/*
 * Moves an attention marker up and down toward the breath marker and turns time spent aligned with
 * it into concentration and a rank. While the shared press flag is set, speed grows by delta each
 * frame, and every frame it is multiplied by brake, so motion coasts and dies out. Direction is
 * only re-aimed at the breath marker once speed falls below 0.3, so a fast marker can overshoot.
 * Within 0.05 units of the breath marker, concentration rises, sound and particles play, and
 * LevelCount turns concentration plus correct resets into MedM.level, which LevelNaming and
 * LevelColoring translate for display.
 */
using UnityEngine;

public class Attention : MonoBehaviour
{
    // PUBLIC
    public float delta = 0.1f, brake = 0.91f;
    public Transform breath;
    public float dir, speed;
    public ParticleSystem partics;
    public Transform particsObj;
    public ParticleSystem concentr;
    public Transform attentionParticles;
    private int levelTemp;
    public GameObject monkHead;
    public ParticleSystem fireball;
    private Breath breathing;
    public AudioSource aud;
    public AudioClip[] chakra;
    

    // Use this for initialization
    void Start()
    {
        partics = GetComponent<ParticleSystem>();
        concentr = particsObj.GetComponent<ParticleSystem>();
        aud = GetComponent<AudioSource>();
        attentionParticles.gameObject.SetActive(true);
        attentionParticles.position = transform.position;
        breathing = breath.GetComponent<Breath>();
        levelTemp = 0;        
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing moves until MedM.ready is set at the end of the sitting sequence in
        // MediMovement.
        if (!MedM.ready) return;

        // R and E held down zero the concentration and the count of correct resets.
        if (Input.GetKey(KeyCode.R))    MedM.concentration = 0;
        if (Input.GetKey(KeyCode.E))    MedM.countcorrect = 0;

        if (speed < 0.3f) { if (transform.localPosition.y > breath.transform.localPosition.y) dir = -1; else dir = 1; }

        // CONDITIONS CORRECT KEYPRESS
        if (Mathf.Abs(transform.localPosition.y - breath.transform.localPosition.y) < 0.05f)
        {            
            // Rises by 0.1 per second of alignment, so the first rank threshold of 4 takes 40
            // seconds without any correct resets.
            MedM.concentration += 0.1f*Time.deltaTime; // INCREASE CONCENTRATION
            Debug.Log("conc: " + MedM.concentration);
            // A clip only starts when nothing is already playing on this source, so clips do not
            // stack.
            if (MedM.sound && aud.isPlaying == false) { aud.volume = 0.1f; aud.PlayOneShot(chakra[Random.Range(0, chakra.Length)]); }
            particsObj.transform.localPosition = transform.localPosition;
            if (concentr.isPlaying == false) concentr.Play();
            // The shared MedM.level is overwritten whenever the computed rank differs, whether up
            // or down.
            levelTemp = LevelCount();
            if (levelTemp != MedM.level) { if (MedM.sound && MedM.level < levelTemp) aud.volume = 1f; else if (MedM.sound && MedM.level > levelTemp) aud.volume = 1f; MedM.level = levelTemp; }
            
        }
        else if (concentr.isPlaying == true) concentr.Stop();

        if (MedM.isPressed)
        {
            speed += delta;           
        }

        transform.Translate(0f, speed * dir * Time.deltaTime, 0f);
        attentionParticles.position = transform.position;
        speed *= brake;

        // Above the top margin plus 0.4 while moving up, or below the bottom margin while moving
        // down, speed loses an extra 1 percent per frame.
        if (transform.localPosition.y > breathing.topMargin + 0.4f && dir == 1) speed *= 0.99f;
        if (transform.localPosition.y < breathing.downMargin && dir == -1) speed *= 0.99f;

    }

    /// <summary>
    /// Returns the first band whose upper bound exceeds concentration plus countcorrect; for
    /// example 7.5 + 3 = 10.5 is not under 10 but is under 20, giving 2. A sum of 100000 or more
    /// gives 23.
    /// </summary>
    int LevelCount() {
        if (MedM.concentration + MedM.countcorrect < 4f) return 0;
        else  if (MedM.concentration+MedM.countcorrect < 10f) return 1;
        else if (MedM.concentration + MedM.countcorrect < 20f) return 2;
        else if (MedM.concentration + MedM.countcorrect < 35f) return 3;
        else if (MedM.concentration + MedM.countcorrect < 60f) return 4;
        else if (MedM.concentration + MedM.countcorrect < 80f) return 5;
        else if (MedM.concentration + MedM.countcorrect < 120f) return 6;
        else if (MedM.concentration + MedM.countcorrect < 200f) return 7;
        else if (MedM.concentration + MedM.countcorrect < 300f) return 8;
        else if (MedM.concentration + MedM.countcorrect < 420f) return 9;
        else if (MedM.concentration + MedM.countcorrect < 550f) return 10;
        else if (MedM.concentration + MedM.countcorrect < 700f) return 11;
        else if (MedM.concentration + MedM.countcorrect < 830f) return 12;
        else if (MedM.concentration + MedM.countcorrect < 1000f) return 13;
        else if (MedM.concentration + MedM.countcorrect < 1200f) return 14;
        else if (MedM.concentration + MedM.countcorrect < 1400f) return 15;
        else if (MedM.concentration + MedM.countcorrect < 1450f) return 16;
        else if (MedM.concentration + MedM.countcorrect < 1500f) return 17;
        else if (MedM.concentration + MedM.countcorrect < 1800f) return 18;
        else if (MedM.concentration + MedM.countcorrect < 2300f) return 19;
        else if (MedM.concentration + MedM.countcorrect < 5000f) return 20;
        else if (MedM.concentration + MedM.countcorrect < 10000f) return 21;
        else if (MedM.concentration + MedM.countcorrect < 100000f) return 22;

        return 23;
    }

    /// <summary>
    /// Maps levels 0 to 22 to titles; any other level, including 23 from LevelCount, gives
    /// "Nobody".
    /// </summary>
    public string LevelNaming () {

        if (MedM.level == 0) return "Candidate";
        else if (MedM.level == 1) return "Apprentice"; 
        else if (MedM.level == 2) return "Novice";
        else if (MedM.level == 3) return "Seeker";
        else if (MedM.level == 4) return "Finder"; 
        else if (MedM.level == 5) return "Disciple";
        else if (MedM.level == 6) return "Kitchen Ancillary";
        else if (MedM.level == 7) return "Chef";
        else if (MedM.level == 8) return "Maitre d'";
        else if (MedM.level == 9) return "Magician";
        else if (MedM.level == 10) return "Warrior of Light";
        else if (MedM.level == 11) return "Jedi";
        else if (MedM.level == 12) return "Temple Head";
        else if (MedM.level == 13) return "Lama";
        else if (MedM.level == 14) return "Guru";
        else if (MedM.level == 15) return "National Champion";
        else if (MedM.level == 16) return "Jedi Master";
        else if (MedM.level == 17) return "Ascended Master";
        else if (MedM.level == 18) return "Supreme Master";
        else if (MedM.level == 19) return "Arhat";
        else if (MedM.level == 20) return "Bodhisattva";
        else if (MedM.level == 21) return "Buddha";
        else if (MedM.level == 22) return "Devi";

        return "Nobody";
    }

    /// <summary>
    /// Levels above 8 or below 0 share white with level 8.
    /// </summary>
    public Color LevelColoring() {
        if (MedM.level == 0) return Color.black; 
        else if (MedM.level == 1) return Color.gray;
        else if (MedM.level == 2) return Color.red;
        else if (MedM.level == 3) return Color.cyan;
        else if (MedM.level == 4) return Color.yellow;
        else if (MedM.level == 5) return Color.green;
        else if (MedM.level == 6) return Color.blue;
        else if (MedM.level == 7) return Color.magenta;
        else if (MedM.level == 8) return Color.white;
        return Color.white;
    }
}
