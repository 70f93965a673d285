/// <summary>
/// Passes an analytics event name straight to FlurryAgent.logEvent.
/// </summary>
public class ReportClass {
	public static void FlurryLogEvent(string eventName) {
		FlurryAgent.logEvent(eventName);
	}
}
