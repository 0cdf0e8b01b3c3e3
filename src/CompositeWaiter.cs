/*
 * Runs waits that each start after their own delay counted from StartWait; Update adds smoothed
 * frame time to one shared timer, starts each DelayedWaitable once its delay is reached, and
 * updates every started one.
 */
using UnityEngine;
using System.Collections.Generic;

public class CompositeWaiter : IWaitable {
    private readonly List<DelayedWaitable> _waits;
    private readonly List<IWaitable> _waitingFor;

    private float _timer = 0f;
    private bool _waitStarted = false;

    public CompositeWaiter(List<DelayedWaitable> waits) {
        _waitingFor = new List<IWaitable>();
        _waits = waits;
    }

    public void StartWait() {
        _waitStarted = true;
    }

    public bool IsDone() {
        int waitsDoneCount = 0;
        foreach(IWaitable iw in _waitingFor) {
            if(iw.IsDone() == false) {
                return false;
            }

            waitsDoneCount++;
        }

        // Waits not yet started count as unfinished: with delays 0 and 2, this stays false before
        // 2 seconds even if the first is done; an empty list is done right after StartWait.
        if(waitsDoneCount < _waits.Count || _waitStarted == false) {
            return false;
        } else {
            return true;
        }


    }

    public void Update() {
        if(_waitStarted) {
            _timer += Time.smoothDeltaTime;

            foreach(DelayedWaitable d in _waits) {
                if(_timer >= d.Delay && d.IsStarted == false) {
                    d.Waitable.StartWait();
                    d.IsStarted = true;

                    _waitingFor.Add(d.Waitable);
                }
            }

            foreach(IWaitable iw in _waitingFor) {
                iw.Update();
            }
        }
    }
}
