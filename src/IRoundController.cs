/*
 * Controls a round through per-frame update and restart, exposing win and loss states.
 */
using UnityEngine;

public interface IRoundController {

    void Update();

    IState WinState { get; }
    IState LossState { get; }

    void Restart();

}
