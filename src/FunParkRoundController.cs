/*
 * Runs a round timer for the flower park. A pebble starting arms it, each flower pick resets it,
 * and picking all flowers jumps it to one second before the timeout. When the timer expires or the
 * pebble leaves view, Update either marks the pebble complete and waits a further delay, or ends
 * the round. Ending the round reports success and returns camera control.
 */
using UnityEngine;
using System.Collections.Generic;

public class FunParkRoundController : IRoundController
{
	readonly TemplateDelegate<bool> _onRoundDone;

	private float timeout = 8;
	private float timeoutTimer;


	private float gameEndedTime = 1;
	private float delayTime;

	private bool active;
	private bool gameEnded;
	private bool delayingFinish;

	private Pebble rollingPebble;
	private SmoothFollow _smoothFollowCam;
	private WinFlowerPark _winState;

	public FunParkRoundController(TemplateDelegate<bool> onRoundDone, FlowerManager flowerManager, List<Pebble> pebbles  )
	{
		_winState = Object.FindObjectOfType(typeof(WinFlowerPark)) as WinFlowerPark;
		_smoothFollowCam = Object.FindObjectOfType(typeof (SmoothFollow)) as SmoothFollow;
		_onRoundDone = onRoundDone;

		flowerManager.onFlowerPicked += OnFlowerPicked;
		flowerManager.onAllFlowersPicked += OnAllPicked;
		
		foreach(var p in pebbles)
		{
			p.InitializeCallbacks(OnPebbleStarted);
		}
	}

	public void Restart()
	{
		active = false;
		gameEnded = false;
		delayingFinish = false;
	}
	
	private void OnPebbleStarted(Pebble p)
	{
		if(!gameEnded)
		{
			rollingPebble = p;
			active = true;
			timeoutTimer = 0;
		}
	}
	
	private void OnFlowerPicked()
	{
		if(!gameEnded)
		{
			timeoutTimer = 0;
		}
	}
	
	private void OnAllPicked()
	{
		gameEnded = true;
		// Example: with timeout 8 and gameEndedTime 1 the timer becomes 7, so an active round
		// reaches its timeout about one second later.
		timeoutTimer = timeout - gameEndedTime;
	}
	
	public void Update()
	{
		if(active)
		{
			timeoutTimer += Time.smoothDeltaTime;
			
			if(!delayingFinish)
			{
				if(!rollingPebble.renderer.isVisible)
				{
					// An invisible pebble sets the timer to 7.5 with a 0.5 delay, so RoundDone
					// runs once the timer passes 8, roughly half a second later.
					timeoutTimer = timeout - 0.5f;
					delayingFinish = true;
					delayTime = 0.5f;
				}
				
				if(timeoutTimer >= timeout)
				{
					if(rollingPebble.renderer.isVisible)
					{
						rollingPebble.SetComplete();
						delayingFinish = true;
						delayTime = 2;
					}
					else
					{
						RoundDone();
					}
				}
			}
			else
			{
				if(timeoutTimer > timeout + delayTime)
				{
					RoundDone();
				}
			}
		}
	}
	
	private void RoundDone()
	{
		active = false;
		
		if(_onRoundDone != null)
		{
			_onRoundDone(true);
		}

		_smoothFollowCam.ReturnControl();	
	}

	public IState WinState
	{
		get { return _winState; }
	}

	public IState LossState
	{
		get { return _winState; }
	}
}
