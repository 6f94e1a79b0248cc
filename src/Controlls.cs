/*
 * Two steering input schemes for CarUserControl. Each reads a pair of hold buttons and returns -1,
 * 0 or +1 scaled by the sensitivity passed to Enable; left wins when both are pressed, and with
 * sensitivity 1.5 and right held, Process returns 1.5. ClassicControlls also shows its button
 * holder on Enable and hides it on Disable, while ArrowControlls leaves visibility alone.
 */
using UnityEngine;

public class ArrowControlls : MonoBehaviour, IPlayerControlls
{
    public HoldButton leftButton;
    public HoldButton rightButton;

    float h;    
    float sensitivity;

    public void Enable(float s)
    {
        sensitivity = s;
    }
    public void Disable()
    {
        
    }

    public float Process()
    {
        bool left = leftButton.IsPressed;
        bool right = rightButton.IsPressed;
        h = 0;

        if (left)
        {
            h = -1f * sensitivity;
        }
        else if (right)
        {
            h = 1f * sensitivity;
        }

        return h;
    }
}

public class ClassicControlls : MonoBehaviour, IPlayerControlls
{
    public HoldButton leftButton;
    public HoldButton rightButton;
    public GameObject buttonHolder;

    float h;

    float sensitivity;

    public void Enable(float s)
    {
        sensitivity = s;
        buttonHolder.SetActive(true);
    }

    public void Disable()
    {
        buttonHolder.SetActive(false);
    }



    public float Process()
    {
        bool left = leftButton.IsPressed;
        bool right = rightButton.IsPressed;
        h = 0;

        if (left)
        {
            h = -1f * sensitivity;
        }
        else if (right)
        {
            h = 1f * sensitivity;
        }

        return h;
    }
}
