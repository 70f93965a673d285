// Stand-in for the Flurry analytics agent: its event log is one printed line an event.
using System;

public static class FlurryAgent {
	public static void logEvent(string eventName) => Console.WriteLine("Flurry " + eventName);
}
