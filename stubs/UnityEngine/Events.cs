// Stand-in for Unity's events: listeners called in the order they were added.
using System;

namespace UnityEngine.Events;

public delegate void UnityAction ();

public delegate void UnityAction<T0> (T0 arg0);

public class UnityEvent {
    private UnityAction listeners = () => { };

    public void AddListener (UnityAction call) => listeners += call;
    public void Invoke () => listeners();
}

public class UnityEvent<T0> {
    private UnityAction<T0> listeners = (T0 arg0) => { };

    public void AddListener (UnityAction<T0> call) => listeners += call;
    public void Invoke (T0 arg0) => listeners(arg0);
}
