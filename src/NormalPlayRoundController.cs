/*
 * Decides when a normal round has settled. Pebbles that start rolling join livePebbles. Once one
 * of them slows below speed 1 or leaves view, or a pebble is removed or a monster killed, a timer
 * starts. Each event from the monster handler resets that timer, and when timeLimit seconds pass
 * with none, the round ends through onRoundDone(true). The win and loss states are found in the
 * scene once, at construction. Update must be called each frame by its owner.
 */
using UnityEngine;
using System.Collections.Generic;

public class NormalPlayRoundController : IRoundController
{
    /// <summary>
    /// Seconds of quiet before the round ends; at 60 frames a second that is about 300 Update
    /// calls.
    /// </summary>
    public float timeLimit = 5f;
	
	private TemplateDelegate<bool> _onRoundDone;
	
	private Monster[] _monsters;
	private List<Pebble> _pebbles;
	
	/// <summary>
	/// Pebbles that have started rolling and have not yet been removed.
	/// </summary>
	private List<Pebble> livePebbles;
	private float timeSinceLastEvent;	
    private bool active;
    
    private readonly WinState _winState;
    private readonly IState _lossState;
	
	/// <summary>
	/// onEvent is taken by ref so that subscribing reaches the caller's delegate field instead of a
	/// local copy.
	/// </summary>
	public NormalPlayRoundController(TemplateDelegate<bool> onRoundDone, ref VoidDelegate onEvent, List<Pebble> pebbles, Monster[] monsters)
	{
		_winState = Object.FindObjectOfType(typeof(WinState)) as WinState;
		_lossState = Object.FindObjectOfType(typeof(LossState)) as LossState;
		
		_monsters = monsters;
		_pebbles = pebbles;
		livePebbles = new List<Pebble>();
		
		onEvent += OnEvent;
		// Adding to the null field simply stores onRoundDone, together with any handlers already
		// combined into it.
		_onRoundDone += onRoundDone;
		
		foreach (var pebble in _pebbles)
		{
			// A pebble going inactive and a pebble removed on completion both count as a removal
			// and restart the timer.
			pebble.rollingState.onPebbleInactive += OnPebbleRemove;
			pebble.rollingState.onStart += OnPebbleStart;
            
			pebble.completeState.onRemove += OnPebbleRemove;
		}
		
		foreach (var monster in _monsters)
		{
			monster.onKilled += OnMonsterKilled;
		}
	}
	
	#region Pebble callbacks
	private void OnEvent()
	{
		timeSinceLastEvent = 0f;
	}
	
	private void OnPebbleStart(Pebble p)
	{
		livePebbles.Add(p);
	}
	
	private void OnPebbleRemove(Pebble p)
	{
		// Remove does nothing for a pebble that is not in the list, and the timer still restarts.
		livePebbles.Remove(p);
		StartRound();
	}
	
	/// <summary>
	/// Pebble input is removed when every other monster is Normal, that is when no King or Prince
	/// besides killedMonster is left.
	/// </summary>
	private void OnMonsterKilled(Monster killedMonster)
	{
		bool princeOrKingLeft = false;
		
		foreach (var monster in _monsters)
		{
			// Only type and identity are checked. Any King or Prince in the array other than
			// killedMonster sets the flag, whether or not it was killed earlier.
			if (monster.type != MonsterType.Normal && monster != killedMonster)
			{
				princeOrKingLeft = true;
				break;
			}
		}
		
		if (!princeOrKingLeft)
		{
			//disable further clicks
			removePebbleInput();
		}
		
		// Every kill restarts the quiet timer, whether or not input was removed.
		StartRound();
	}
	#endregion
    #region click handler
    
    private void removePebbleInput()
    {
        foreach (var pebble in _pebbles)
        {
            pebble.RemovePebbleClick();
        }
    }
	#endregion
	/// <summary>
	/// Resets the timer and also arms it, whereas OnEvent only resets it.
	/// </summary>
	private void StartRound()
	{
		timeSinceLastEvent = 0f;
		active = true;
	}
    #region IRoundController
    
    public IState WinState
    {
        get { return _winState; }    
    }

    public IState LossState
    {
        get { return _lossState; }
    }
    
    /// <summary>
    /// The callbacks subscribed in the constructor stay in place, so pebbles and monsters keep
    /// reporting to this controller after a restart.
    /// </summary>
    public void Restart()
    {
        livePebbles.Clear();
        active = false;
    }
            
    public void Update()
	{
		if (active)
		{
			// With a 5 second limit and frames of about 0.0167 s, the round ends around the 300th
			// frame with no event.
			timeSinceLastEvent += Time.smoothDeltaTime;
			if (timeSinceLastEvent >= timeLimit)
			{
				active = false;
				if (_onRoundDone != null)
				{
					_onRoundDone(true);
				}
			}
		}
		else if (livePebbles.Count > 0)
		{
			// Checked only while the timer is idle. The first pebble below speed 1 or off screen
			// arms the timer, and the scan stops for this frame. For example, speeds 4 and 0.5 arm
			// it on the second pebble.
			for(int i = 0; i < livePebbles.Count; i++)
			{
				if (livePebbles[i].rigidbody.velocity.magnitude < 1f || !livePebbles[i].renderer.isVisible)
				{
					StartRound();
					return;
				}
			}
		}
	}

    #endregion
}
