// Stand-in for the Muneris SDK (rewards and ads service): prints each completed action.
using System;

public static class Muneris {
	public static void CompleteAction(string action) => Console.WriteLine("Muneris action " + action);
}
