/*
 * Runs a touch chase mini-game. The car stays idle until a touch arrives while Comic is hidden. It
 * then moves each frame toward the first touch at velocity units per second. Once it comes within
 * distance of the touch point, it shows the explosion sprite and stops for two seconds. Reset then
 * puts it back at its start position with the car sprite, waiting for a fresh touch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BestCarGame : MonoBehaviour
{
    public Sprite carSprite;
    public Sprite explosionSprite;

    public Transform car;
    public GameObject Comic;

    public float velocity;
    public float distance;

    bool isOn;

    bool enableMove;
    Vector2 target;
    bool isTouching;

    Vector2 originalPos;
    Image carImage;

    // Start is called before the first frame update
    private void Start()
    {
        originalPos = car.transform.position;
        carImage = car.GetComponent<Image>();

        enableMove = true;
    }

    private void Reset()
    {
        car.transform.position = originalPos;
        carImage.sprite = carSprite;

        // Clearing isOn sends Update back to CheckEnable, so a new touch is needed to start again.
        isOn = false;
        enableMove = true;
    }

    private void CheckEnable()
    {
        // Arms the game only on a frame where Comic is inactive and a finger is down; while Comic
        // is shown, touches are ignored.
        if (!Comic.activeSelf && Input.touchCount > 0) 
        {
            isOn = true;
        }
    }

    private void UpdateTarget()
    {
        // Recomputed every frame, so lifting the finger stops Move at once while target keeps the
        // last touch point.
        isTouching = Input.touchCount > 0;

        if(isTouching)
        {
            target = Input.GetTouch(0).position;
        }
    }

    private void Move()
    {
        // Movement pauses both when no finger is down and while an explosion is playing.
        if(!isTouching || !enableMove)
        {
            return;
        }

        car.transform.position = Vector2.MoveTowards(car.transform.position, target, Time.deltaTime * velocity);

        // StartCoroutine runs Explode up to its first yield immediately, so enableMove is already
        // false on the next frame and only one explosion starts per hit.
        if ( Vector2.Distance(car.transform.position, target) < distance)  
        {
            StartCoroutine(Explode());
        }
    }

    System.Collections.IEnumerator Explode()
    {
        carImage.sprite = explosionSprite;
        enableMove = false;
        yield return new WaitForSeconds(2);

        Reset();
    }

    // Update is called once per frame
    void Update()
    {
        if(isOn)
        {
            UpdateTarget();
            Move();
        }
        else
        {
            CheckEnable();
        }        
    }
}
