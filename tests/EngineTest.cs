using System;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine; score requests go to the score server stand-in's port.
public abstract class EngineTest {
	protected const int port = 18765;

	protected EngineTest () {
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		EngineHost.Reset();
	}

	protected static void Step () => EngineHost.Run(Time.deltaTime);
}
