/*
 * A stack of states in which only the top one is updated. Pushing suspends the current top and
 * enters the new state. Popping exits the top and resumes the one below it. SetState exits
 * everything before it pushes. Once a pop empties the stack, IsActive becomes false and nothing
 * here sets it back.
 */
using System.Collections.Generic;

public class StateMachine
{

	private readonly Stack<IState> _states;

	public StateMachine()
	{
		this._states		= new Stack<IState>();
		this.IsActive		= true;
	}

	public bool IsActive{ get; private set; }

	public void PushState(IState newState)
	{
		if (_states.Count > 0)
		{
			IState tmpState = _states.Peek();
			if (tmpState != null)
				tmpState.OnSuspend();
		}

		// OnEnter runs before the push, so during it the old state is still on top.
		newState.OnEnter();
		_states.Push(newState);
	}

	public void SetState(IState newState)
	{
		while (_states.Count > 0)
		{
			IState tmpState		= _states.Pop();

			// If the new state is already on the stack, it is removed without OnExit and then
			// entered again by PushState.
			if( tmpState == newState )
				continue;

			if (tmpState != null)
				tmpState.OnExit();
			tmpState			= null;
		}
		PushState(newState);
	}

	public void PopState()
	{
		if (_states.Count > 0)
		{
			IState tmpState		= _states.Pop();
			if (tmpState != null)
				tmpState.OnExit();
			tmpState			= null;
		}

		if (_states.Count > 0)
		{
			IState tmpState		= _states.Peek();
			if (tmpState != null)
				tmpState.OnResume();
		}
		else
			this.IsActive		= false;
	}

	public void Update()
	{
		if (_states.Count > 0)
		{
			IState tmpState = _states.Peek();
			if (tmpState != null)
				tmpState.OnUpdate();
		}
	}

	public void FixedUpdate()
	{
		if (_states.Count > 0)
		{
			IState tmpState = _states.Peek();
			if (tmpState != null)
				tmpState.OnFixedUpdate();
		}
	}

	public bool HaveState()
	{
		return _states.Count > 0;
	}

	public IState GetCurrentState()
	{
		// Peek throws on an empty stack, so check HaveState first.
		return _states.Peek();
	}

}
