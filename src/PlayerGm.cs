/*
 * Controls the player sprite's look: random colours for it and the background at start, a linked
 * colour shift with sound and animation on success, and on Kill a particle burst tinted to the
 * player's colour before the object is deactivated.
 */
using UnityEngine;
using System.Collections;

public class PlayerGm : MonoBehaviour
{
    public GameObject gameManager;
    public TweenColor backgroundTwColor;
    TweenColor twColor;
    UISprite sprite;

    AudioSource successAudio;
    Animator successAnim;

    GameObject particleObj;
    // Use this for initialization
    void Start()
    {
        successAnim = GetComponent<Animator>();
        twColor = GetComponent<TweenColor>();
        sprite = GetComponent<UISprite>();
        AudioSource[] audios = GetComponents<AudioSource>();
        successAudio = audios[0];

        // Red stays between 0.6 and 1 while green and blue are fully random, always at full alpha.
        backgroundTwColor.transform.GetComponent<UISprite>().color = new Color(Random.Range(0.6f, 1), Random.value, Random.value, 1);
        sprite.color = new Color(Random.Range(0.5f, 1), Random.value, Random.value, 1);
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void Kill()
    {
        // The KillEffect prefab comes from the static map _CIGM builds at startup.
        particleObj = NGUITools.AddChild(gameManager, _CIGM.MAPS["KillEffect"]);

        ParticleAnimator pa = particleObj.GetComponentInChildren<ParticleAnimator>();
        // Every colour step of the particle animation is set to the player's colour, and the array
        // is assigned back through the property.
        Color[] cs = pa.colorAnimation;
        for (int i = 0; i < cs.Length; i++)
        {
            cs[i] = sprite.color;
        }
        pa.colorAnimation = cs;
        particleObj.transform.position = transform.position;
        successAnim.SetBool("action", false);
        // The object is left idle and at normal scale before it is deactivated.
        transform.localScale = new Vector3(1, 1, 1);
        gameObject.SetActive(false);
    }
    

    public void ColorChange(TweenColor tw)
    {
        // Starts from the previous target colour so successive changes chain without a jump.
        tw.from = tw.to;
        tw.to = new Color(Random.Range(0.6f, 1), Random.value, Random.value, 1);
        tw.method = UITweener.Method.Linear;
        tw.duration = 0.6f;
        UItweenResetStart(tw); 
    }
    public void SuccesAnim(){
        ColorChange(twColor);
        ColorChange(backgroundTwColor);
        if(MenuManager.soundEffect)
            successAudio.Play();
        successAnim.SetBool("action", true);
        StartCoroutine(SuccessAnimExc());
    }

    IEnumerator SuccessAnimExc()
    {
        // Keeps "action" set for one second of the success animation.
        yield return new WaitForSeconds(1);
        successAnim.SetBool("action", false);
    }

    private void UItweenResetStart(UITweener tw)
    {
        tw.ResetToBeginning();
        tw.enabled = true;
        tw.PlayForward();
    }
}
