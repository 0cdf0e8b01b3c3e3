/*
 * Round controller for levels with no rules: both states are null, and Update and Restart do
 * nothing.
 */
using UnityEngine;

public class NoWinRoundController : IRoundController
{
    public NoWinRoundController()
    {
        
    }
    
    public void Update()
    {
        
    }
    
    #region IRoundController

    public IState WinState
    {
        get { return null; }
    }

    public IState LossState
    {
        get { return null; }
    }

    public void Restart()
    {

    }

    #endregion
}
