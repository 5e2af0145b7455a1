using System.Collections.Generic;

/// <summary>
/// Random picks for game code, on one shared System.Random. Int bounds are both inclusive.
/// </summary>
public static class Randomizer
{
	static System.Random s_random = new System.Random();

	public static bool Bool()
	{
		return s_random.Next(2) == 1;
	}

	public static float Float(float min, float max)
	{
		return min + (float)s_random.NextDouble() * (max - min);
	}

	/// <summary>
	/// A whole number from min to max, both included: Int(0, list.Count - 1) is a valid index.
	/// </summary>
	public static int Int(int min, int max)
	{
		if (max < min)
			return min;
		return s_random.Next(min, max + 1);
	}

	/// <summary>
	/// One random item, or default(T) for an empty list.
	/// </summary>
	public static T Select<T>(List<T> items)
	{
		if (items == null || items.Count == 0)
			return default(T);
		return items[s_random.Next(items.Count)];
	}

	/// <summary>
	/// One random item among those matching pred, or default(T) when none matches.
	/// </summary>
	public static T Select<T>(List<T> items, Func<T, bool> pred)
	{
		return Select(Filter(items, pred));
	}

	/// <summary>
	/// Up to count distinct items in random order (fewer when the list is shorter).
	/// </summary>
	public static List<T> Select<T>(List<T> items, int count)
	{
		List<T> pool = new List<T>(items);
		List<T> result = new List<T>();
		while (result.Count < count && pool.Count > 0)
		{
			int i = s_random.Next(pool.Count);
			result.Add(pool[i]);
			pool.RemoveAt(i);
		}
		return result;
	}

	public static List<T> Select<T>(List<T> items, int count, Func<T, bool> pred)
	{
		return Select(Filter(items, pred), count);
	}

	static List<T> Filter<T>(List<T> items, Func<T, bool> pred)
	{
		List<T> result = new List<T>();
		foreach (T item in items)
		{
			if (pred(item))
				result.Add(item);
		}
		return result;
	}
}
