// Stand-in for the game engine (UnityEngine): coroutines and the yield instructions they wait on.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour _owner;
		internal readonly IEnumerator _routine;
		internal string _name;
		internal bool _done;
		internal float _resumeAt;
		internal CoroutineRunner.Phase _phase = CoroutineRunner.Phase.Update;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			_owner = owner;
			_name = name;
			_routine = routine;
		}
	}

	internal class CoroutineRunner
	{
		internal enum Phase
		{
			FixedUpdate,
			Update,
			EndOfFrame
		}

		private readonly List<Coroutine> _running = new List<Coroutine>();

		internal void Clear() { _running.Clear(); }

		internal Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine(owner, routine, name);
			if (routine == null)
			{
				co._done = true;
				return co;
			}
			_running.Add(co);
			Advance(co);
			return co;
		}

		internal void Stop(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in _running.ToArray())
			{
				if (co._owner == (Object)owner || ReferenceEquals(co._owner, owner))
				{
					if (name == null || co._name == name)
					{
						co._done = true;
						_running.Remove(co);
					}
				}
			}
		}

		internal void Step(Phase phase)
		{
			foreach (Coroutine co in _running.ToArray())
			{
				if (co._done || co._phase != phase) continue;
				if (Time.time + 1e-5f < co._resumeAt) continue;
				Advance(co);
			}
		}

		private void Advance(Coroutine co)
		{
			co._resumeAt = 0f;
			co._phase = Phase.Update;
			if (!co._routine.MoveNext())
			{
				Finish(co);
				return;
			}
			// Anything else yielded (null, or a WWW, which is done at once here) resumes next frame.
			object current = co._routine.Current;
			// A yielded Coroutine also resumes next frame here, whereas Unity holds the caller
			// until that coroutine has finished.
			if (current is WaitForSeconds) co._resumeAt = Time.time + ((WaitForSeconds)current)._seconds;
			else if (current is WaitForEndOfFrame) co._phase = Phase.EndOfFrame;
			else if (current is WaitForFixedUpdate) co._phase = Phase.FixedUpdate;
		}

		private void Finish(Coroutine co)
		{
			co._done = true;
			_running.Remove(co);
		}
	}
}
