/*
 * Requires a game to expose its StateMachine through a read-only property.
 */
using UnityEngine;

public interface IGame 
{
	StateMachine stateMachine { get; }
}
