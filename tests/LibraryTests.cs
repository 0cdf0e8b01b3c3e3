// Job 22: the library calls that no scene holds, each through its own code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Library classes are tested here by calling them directly, each on the fresh engine and temporary
/// preferences that the GameTest constructor sets up.
/// </summary>
public class LibraryTests : GameTest
{
	[Fact]
	public void PlayerPrefsSerializerSavesAndLoadsAnObject()
	{
		// The list goes into preferences under "SCORES" and must come back equal, in the same
		// order. A key that was never saved must load as null rather than throw.
		PlayerPrefsSerializer.Save("SCORES", new List<int> { 3, 1, 2 });
		Assert.Equal(new List<int> { 3, 1, 2 }, (List<int>)PlayerPrefsSerializer.Load<List<int>>("SCORES"));
		Assert.Null(PlayerPrefsSerializer.Load<List<int>>("MISSING"));
	}

	[Fact]
	public void MD5HashesAsLowerHex()
	{
		// The expected digest is 32 lowercase hex digits, so a change to the case or padding of
		// the hex output fails here. The time-based hash must have the same length.
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5.CreateMD5Hash("abc"));
		Assert.Equal(32, MD5.CreateMD5HashFromTime().Length);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AssetDownloadAnswersThroughTheConnection(bool exists)
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, "bundle");
		if (!exists) File.Delete(path);
		ConnectionComponent connection = new GameObject("Connection").AddComponent<ConnectionComponent>();
		AssetBundle received = null;
		connection.BeginQuery(new AssetDownload("file://" + path), bundle => received = bundle);
		// Two engine steps are enough for the query to answer. The callback must get a bundle
		// named after the file when the file exists, and null when it does not.
		EngineHost.Step(2);
		Assert.Equal(exists, received != null);
		if (exists) Assert.Equal(Path.GetFileName(path), received.name);
		File.Delete(path);
	}

	[Fact]
	public void AssetDownload_APlainNameHasNoPlaceOnAPhone_AndIsAnError()
	{
		// A bare name with no scheme must fail through OnError with a message that names the
		// bundle, and must never reach the success callback.
		AssetDownload download = new AssetDownload("bundle");
		string error = null;
		download.OnError = e => error = e;
		new GameObject("Connection").AddComponent<ConnectionComponent>().BeginQuery(download, bundle => Assert.Fail("connected"));
		EngineHost.Step(2);
		Assert.Contains("bundle", error);
	}

	/// <summary>
	/// The subclass exists only to reach the protected PlaceObjects.
	/// </summary>
	private class Restable : PhysicsRestable
	{
		public void Place() { PlaceObjects(); }
	}

	// A snapshot taken and put back where the decimal separator is a comma.
	[Fact]
	public void PhysicsRestableSnapshotsItsChildren_AndPutsThemBack()
	{
		// Under de-DE, 1.25 would print as "1,25". The expected snapshot still reads "1.25", so
		// saving and loading must not depend on the current culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Restable restable = new GameObject("Stack").AddComponent<Restable>();
		new GameObject("A").transform.parent = restable.transform;
		GameObject b = new GameObject("B");
		b.transform.parent = restable.transform;
		b.transform.position = new Vector3(1.25f, 2f, 0f);
		StringWriter writer = new StringWriter();
		restable.SaveToFile(writer);
		restable.LoadFromFile(new StringReader(writer.ToString()));
		// Each child gives one line, "first vector|second vector", in child order: A, then B. The
		// text ends with a newline, so splitting it leaves a final empty entry.
		Assert.Equal(new[] { "(0, 0, 0)|(0, 0, 0)", "(1.25, 2, 0)|(0, 0, 0)", "" }, restable.realPositions.Split(Environment.NewLine));
		b.transform.position = Vector3.zero;
		// B was moved to zero, so Place must put it back at the snapshotted (1.25, 2, 0).
		restable.Place();
		Assert.Equal(new Vector3(1.25f, 2f, 0f), b.transform.position);
	}

	[Fact]
	public void PathsInterpolateAlongTheirPoints()
	{
		// Time 1 is the end of the path, which is its last point.
		IPathInterpolator simple = new SimplePath(new[] { Vector3.zero, new Vector3(10f, 0f, 0f) });
		Assert.Equal(new Vector3(10f, 0f, 0f), simple.GetPointAtTime(1f));

		TweenPath tween = new GameObject("Path").AddComponent<TweenPath>();
		foreach (Vector3 p in new[] { Vector3.zero, new Vector3(4f, 0f, 0f), new Vector3(4f, 4f, 0f) })
		{
			new GameObject("Node").transform.parent = tween.transform;
			tween.transform.GetChild(tween.transform.GetChildCount() - 1).position = p;
		}
		// The nodes are (0,0,0), (4,0,0) and (4,4,0). The point nearest (6,2,0) is (4,2,0), which
		// lies partway along the second segment and not on a node.
		Assert.Equal(new Vector3(4f, 2f, 0f), tween.NearestPosition(new Vector3(6f, 2f, 0f)));
		Assert.Equal(new Vector3(4f, 4f, 0f), tween.GetPointAtTime(1f));

		RageSpline spline = new GameObject("Spline").AddComponent<RageSpline>();
		spline.points.AddRange(new[] { Vector3.zero, new Vector3(2f, 0f, 0f) });
		// The wrapper must expose the spline's two points unchanged.
		IPathInterpolator rage = new RageSplineWrapper(spline);
		Assert.Equal(2, rage.Points.Length);
		Assert.Equal(new Vector3(2f, 0f, 0f), rage.Points[1]);
	}

	/// <summary>
	/// The wait counts as done after three Update calls, and started records that StartWait was
	/// called.
	/// </summary>
	private class CountingWait : IWaitable
	{
		public int updates;
		public bool started;
		public void StartWait() { started = true; }
		public bool IsDone() { return updates >= 3; }
		public void Update() { updates++; }
	}

	[Fact]
	public void CompositeWaiterStartsEachWaitAfterItsDelay()
	{
		CountingWait first = new CountingWait(), late = new CountingWait();
		CompositeWaiter waiter = new CompositeWaiter(new List<DelayedWaitable> { new DelayedWaitable(first, 0f), new DelayedWaitable(late, 1f) });
		// Calling Update before StartWait must not start any wait.
		waiter.Update();
		Assert.False(first.started);
		waiter.StartWait();
		// Ten steps fall short of the late wait's one-second delay. Only the zero-delay wait has
		// started, and the waiter is not done while one wait is still pending.
		for (int i = 0; i < 10; i++)
		{
			EngineHost.Step();
			waiter.Update();
		}
		Assert.True(first.started);
		Assert.False(late.started);
		Assert.False(waiter.IsDone());
		// Sixty more steps pass the delay and leave the late wait enough updates to finish.
		for (int i = 0; i < 60; i++)
		{
			EngineHost.Step();
			waiter.Update();
		}
		Assert.True(late.started);
		Assert.True(waiter.IsDone());
	}

	/// <summary>
	/// Each callback except OnFixedUpdate appends "name event" to a log shared by both states, so
	/// the order of calls across the two states can be checked.
	/// </summary>
	private class RecordingState : IState
	{
		private readonly string _name;
		private readonly List<string> _log;
		public RecordingState(string name, List<string> log) { _name = name; _log = log; }
		public void OnEnter() { _log.Add(_name + " enter"); }
		public void OnResume() { _log.Add(_name + " resume"); }
		public void OnUpdate() { _log.Add(_name + " update"); }
		public void OnFixedUpdate() { }
		public void OnSuspend() { _log.Add(_name + " suspend"); }
		public void OnExit() { _log.Add(_name + " exit"); }
	}

	[Fact]
	public void StateMachineStacksStates()
	{
		List<string> log = new List<string>();
		StateMachine machine = new StateMachine();
		IState a = new RecordingState("a", log), b = new RecordingState("b", log);
		machine.PushState(a);
		machine.PushState(b);
		machine.Update();
		machine.PopState();
		machine.SetState(a);
		machine.PopState();
		// Pushing b suspends a before b enters, and Update reaches only the top state. Popping b
		// exits it and resumes a. SetState(a) logs "a enter" without an "a exit" first. The last
		// pop exits a and empties the machine, so GetCurrentState throws.
		Assert.Equal(new[] { "a enter", "a suspend", "b enter", "b update", "b exit", "a resume", "a enter", "a exit" }, log);
		Assert.False(machine.IsActive);
		Assert.Throws<InvalidOperationException>(() => machine.GetCurrentState());
	}
}
