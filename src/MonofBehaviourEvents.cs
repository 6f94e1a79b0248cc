/*
 * Pairs UnityEvents with handlers so a component can subscribe while enabled and unsubscribe while
 * disabled. EventManager wraps AddListener and RemoveListener. KGEvent and KGEvent<T> each store
 * one event-handler pair behind the common KGBase interface. MonoBehaviourEvent starts every
 * registered pair in OnEnable and stops it in OnDisable.
 */
using UnityEngine;
using UnityEngine.Events;

public class UnityEventT<T> : UnityEvent<T>
{
}

public class EventManager
{
    /// <summary>
    /// Accepts only UnityEventT&lt;T&gt;, while StopListening&lt;T&gt; takes any
    /// UnityEvent&lt;T&gt;.
    /// </summary>
    public static void StartListening<T>(UnityEventT<T> uevent, UnityAction<T> function)
    {
        uevent.AddListener(function);
    }

    public static void StopListening<T>(UnityEvent<T> uevent, UnityAction<T> function)
    {
        uevent.RemoveListener(function);
    }

    public static void StartListening(UnityEvent uevent, UnityAction function)
    {
        uevent.AddListener(function);
    }

    public static void StopListening(UnityEvent uevent, UnityAction function)
    {
        uevent.RemoveListener(function);
    }
}

public abstract class KGBase
{
    public abstract void StartListening();
    public abstract void StopListening();
}

public class KGEvent<T> : KGBase
{
    private UnityAction<T> function;
    /// <summary>
    /// Event and handler are kept together so StopListening removes the exact delegate that
    /// StartListening added.
    /// </summary>
    private UnityEventT<T> uevent;

    public KGEvent(UnityEventT<T> uevent, UnityAction<T> function)
    {
        this.uevent = uevent;
        this.function = function;
    }

    public override void StartListening()
    {
        EventManager.StartListening(uevent, function);
    }

    public override void StopListening()
    {
        EventManager.StopListening(uevent, function);
    }
}

public class KGEvent : KGBase
{
    private UnityAction function;
    private UnityEvent uevent;

    public KGEvent(UnityEvent uevent, UnityAction function)
    {
        this.uevent = uevent;
        this.function = function;
    }

    public override void StartListening()
    {
        EventManager.StartListening(uevent, function);
    }

    public override void StopListening()
    {
        EventManager.StopListening(uevent, function);
    }
}

public class MonoBehaviourEvent : MonoBehaviour
{
    KGBase[] eventsArr;

    /// <summary>
    /// Must be called before OnEnable runs, for example in a subclass Awake, since OnEnable loops
    /// over eventsArr without a null check.
    /// </summary>
    public void RegisterEvents(params KGBase[] events)
    {
        eventsArr = events;
    }

    /// <summary>
    /// Virtual so subclasses can add to it; an override must call the base version or no events are
    /// subscribed.
    /// </summary>
    virtual protected void OnEnable()
    {
        for (int i = 0; i < eventsArr.Length; i++)
        {
            eventsArr[i].StartListening();
        }

        Debug.Log("OnEnable", this);
    }

    /// <summary>
    /// Unsubscribes the same pairs, keeping listeners off events while the object is inactive.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < eventsArr.Length; i++)
        {
            eventsArr[i].StopListening();
        }
    }
}
