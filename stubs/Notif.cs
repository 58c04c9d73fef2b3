/*
 * Stand-in for the phone's toast: prints the message.
 */
public static class Notif
{
	public static void ShowToast(string message) => System.Console.WriteLine("Toast: " + message);
}
