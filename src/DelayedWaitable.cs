/*
 * Pairs a wait with its start delay, plus a flag CompositeWaiter sets so it starts only once.
 */
using UnityEngine;

public class DelayedWaitable {
    private readonly IWaitable _waitable;
    private readonly float _delay;

    public DelayedWaitable(IWaitable waitable, float delay) {
        _waitable = waitable;
        _delay = delay;
    }
    public IWaitable Waitable { get { return _waitable; } }
    public float Delay { get { return _delay; } }
    public bool IsStarted { get; set; }
}
