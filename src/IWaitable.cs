/*
 * Something that starts waiting, is updated repeatedly, and reports when it is done.
 */
using UnityEngine;

public interface IWaitable {
    void StartWait();
    bool IsDone();
    void Update();
}
