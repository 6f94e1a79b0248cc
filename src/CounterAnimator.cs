/*
 * Counts a number up on a TextMeshPro label along an animation curve over the globally configured
 * time, then calls any registered finish callbacks. StopAnimation jumps straight to the target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class CounterAnimator : MonoBehaviour
{
    public AnimationCurve animationCurve;
    public TextMeshProUGUI textMesh;

    private float animateTime;
    private int curValue;
    private int targetValue;
    private Coroutine coroutine;
    private Action onFinish;

    void Awake()
    {
        animateTime = GlobalSettings.Instance.counterAnimateTime;
        curValue = 0;
    }

    public void RegisterOnFinish(Action fun)
    {
        onFinish += fun;
    }

    public void Animate(int count)
    {
        targetValue = count;
        // The coroutine handle is kept so StopAnimation can end this run.
        coroutine = StartCoroutine(AnimateCounter());
    }

    public void StopAnimation()
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            // Snaps to the target without calling onFinish.
            SetNewValue(targetValue);
        }
    }

    private IEnumerator AnimateCounter()
    {
        var t = 0f;
        // Example: a target of 100 over 2 seconds gives a factor of 50, so a curve value of 1.5
        // shows 75, rounded up.
        var timeToValueCoeff = targetValue / animateTime;
        // A fixed 0.2 second pause comes before counting starts; it is not part of animateTime.
        yield return new WaitForSeconds(0.2f);
        while (t <= animateTime)
        {
            var newValue = Mathf.CeilToInt(animationCurve.Evaluate(t) * timeToValueCoeff);
            SetNewValue(newValue);
            t += Time.deltaTime;
            yield return null;
        }
        yield return null;
        // The exact target is set after the loop, whatever the curve's last sample was.
        SetNewValue(targetValue);

        onFinish?.Invoke();
    }


    private void SetNewValue(int newVal)
    {
        // Skips the text write when the shown value would not change.
        if (curValue == newVal) return;

        textMesh.text = newVal.ToString();
        curValue = newVal;
    }
}
