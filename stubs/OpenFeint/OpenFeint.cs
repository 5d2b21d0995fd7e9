// Stand-in for the OpenFeint social service: no network; each call is reported to the host.
using UnityEngine;

/// <summary>
/// The social service's dashboard.
/// </summary>
public static class OpenFeint {
	public static void LaunchDashboard() {
		Host.Report("OpenFeint.LaunchDashboard");
	}
}

/// <summary>
/// The social service's achievements.
/// </summary>
public static class Achievements {
	public static void Init() {
		Host.Report("Achievements.Init");
	}
}
