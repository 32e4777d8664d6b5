// Stand-in for the UnbiasedTime plug-in (a cheat-proof clock): here a plain singleton that gives the
// device's current local time.
using System;

public class UnbiasedTime
{
	private static UnbiasedTime instance;

	public static UnbiasedTime Instance
	{
		get
		{
			if (instance == null)
				instance = new UnbiasedTime();
			return instance;
		}
	}

	public DateTime Now()
	{
		return DateTime.Now;
	}
}
