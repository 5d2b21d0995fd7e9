/// <summary>
/// What the Stats page shows for each StatName, by index.
/// </summary>
public static class StatDesc {
	public static string[] Name={"Speed", "Reload speed", "Accuracy"};
}
