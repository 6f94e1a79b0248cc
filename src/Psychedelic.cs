/*
 * Applies temporary texture distortions to a material given through SetMaterial, which must be
 * called before SetPsycho. psychoType picks the mode, and 0 picks randomly among modes 1 to 3.
 * Modes 1 and 5 set psychoAnimate. Update then scrolls the offset in a random direction until
 * psychoTime passes, eases offset and scale back to 0 and 1, and stops. Modes 2 to 4 change the
 * material once.
 */
using UnityEngine;

public class Psychedelic : MonoBehaviour
{
    public static Psychedelic Instance;

    private Material material;

    [Range(0, 5)]
    public int psychoType; //0 - random, 1 - scale, 2 - offset, 3 - color, 4 - grayscale

    private bool psychoAnimate;
    private bool psychoDeactivate;
    private float curTime;
    [Range(0, 0.5f)]
    public float animSpeed;
    private Vector2 animVector;

    private static Texture oldTexture;

    public float psychoTime;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
    }

    public void SetMaterial(Material material)
    {
        this.material = material;
    }

    public void SetPsycho()
    {
        // Captured only once and static, so it is shared by every instance.
        if (oldTexture == null)
        {
            oldTexture = material.mainTexture;
        }
        psychoDeactivate = false;
        // Restarts the timer, so calling again gives a fresh psychoTime.
        curTime = 0;
        switch (psychoType)
        {
            case 1:
                PsychoModeOne();
                break;
            case 2:
                PsychoModeTwo();
                break;
            case 3:
                PsychoModeThree(true);
                break;
            case 4:
                PsychoModeThree(false);
                break;
            case 5:
                PsychoModeFive();
                break;
            default:
                // The integer upper bound is exclusive, so rand is 0, 1 or 2.
                var rand = Random.Range(0, 3);
                if (rand == 0)
                {
                    PsychoModeOne();
                } else if (rand == 1)
                {
                    PsychoModeTwo();
                } else
                {
                    PsychoModeThree(true);
                }
                break;
        }
    }

    private void DisablePhycho()
    {
        psychoDeactivate = true;
    }

    private void PsychoModeOne()
    {
        // Integer tiling of 1 to 3 on each axis.
        var scaleX = Random.Range(1, 4);
        var scaleY = Random.Range(1, 4);
        var offsetX = Random.Range(0f, 1f);
        var offsetY = Random.Range(0f, 1f);
        animVector = Random.insideUnitCircle;

        psychoAnimate = true;
        material.mainTextureScale = new Vector2(scaleX, scaleY);
        material.mainTextureOffset = new Vector2(offsetX, offsetY);
    }

    private void PsychoModeTwo()
    {

        // Offsets are multiples of 1/8, from 0 to 0.875.
        var offsetX = Random.Range(0, 8) * 0.125f;
        var offsetY = Random.Range(0, 8) * 0.125f;

        material.mainTextureScale = Vector2.one;
        material.mainTextureOffset = new Vector2(offsetX, offsetY);
    }

    private void PsychoModeThree(bool randomColor)
    {

        material.mainTextureScale = Vector2.one;
        material.mainTextureOffset = Vector2.zero;
        // Needs a TextureCreator on the same object.
        material.mainTexture = GetComponent<TextureCreator>().MadeTexture(material, randomColor);
    }

    private void PsychoModeFive()
    {
        var scaleX = Random.Range(1, 4);
        var scaleY = Random.Range(1, 4);
        var offsetX = Random.Range(0f, 1f);
        var offsetY = Random.Range(0f, 1f);
        animVector = Random.insideUnitCircle;

        psychoAnimate = true;
        material.mainTexture = GetComponent<TextureCreator>().MadeTexture(material, false);
        material.mainTextureScale = new Vector2(scaleX, scaleY);
        material.mainTextureOffset = new Vector2(offsetX, offsetY);
    }

    public void SetNormal()
    {
    }

    private void OnApplicationQuit()
    {
        SetNormal();
    }

    // Update is called once per frame
    void Update()
    {
        if (psychoAnimate)
        {
            curTime += Time.deltaTime;
            if (curTime > psychoTime)
            {
                psychoDeactivate = true;
            }

            if (psychoDeactivate)
            {
                // Each frame moves a fixed fraction of the remaining distance: animSpeed 0.5 at
                // 0.02 s per frame closes 1%.
                material.mainTextureOffset = Vector2.Lerp(material.mainTextureOffset, Vector2.zero, animSpeed * Time.deltaTime);
                material.mainTextureScale = Vector2.Lerp(material.mainTextureScale, Vector2.one, animSpeed * Time.deltaTime);
                // Finishes when offset is within 0.1 of zero and scale within 0.1 of one (squared
                // distance under 0.01).
                if (material.mainTextureOffset.sqrMagnitude < 0.01f) {
                    if ((material.mainTextureScale - Vector2.one).sqrMagnitude < 0.01f)
                    {
                        psychoAnimate = false;
                        psychoDeactivate = false;
                        SetNormal();
                    }
                }
            } else
            {
                // Before the time runs out, the offset drifts along the random direction.
                material.mainTextureOffset += animSpeed * Time.deltaTime * animVector;
            }
        }
    }
}
