using System;

public static class Utils
{
	public static Random random = new Random ();

	// A random index, each one as likely as its weight; a weight of zero or less is never picked.
	public static int RollChance (float[] weights)
	{
		float total = 0f;

		foreach (float weight in weights)
		{
			if (weight > 0f)
			{
				total += weight;
			}
		}

		float roll = (float) random.NextDouble () * total;
		int picked = -1;

		for (int i = 0; i < weights.Length; i++)
		{
			if (weights [i] > 0f)
			{
				picked = i;

				if (roll < weights [i])
				{
					break;
				}

				roll -= weights [i];
			}
		}

		return picked;
	}
}
