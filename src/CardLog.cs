using System.Collections.Generic;

/// <summary>
/// The grouping of a hand by value: the fours, and the three-links, two-links and singles, each
/// link list flat with numLink values per link.
/// </summary>
public class LinksFind
{
	public List<int> m_Four = new List<int>();
	public List<int> m_ThreeLinks = new List<int>();
	public List<int> m_TwoLinks = new List<int>();
	public List<int> m_NoneLinks = new List<int>();
}

/// <summary>
/// Groups a hand given as 23 buckets of card ids by value (22 the wild cards).
/// </summary>
public class CardLog
{
	/// <summary>
	/// Every value held lands in exactly one list. With bFour a value held four or more times is a
	/// four; the other values go by phrases of three (0-2, 3-5, ... 18-20): three held make a
	/// three-link, two a two-link, one a single. 21 and 22 stand alone.
	/// </summary>
	public LinksFind GroupedCard(List<int>[] buckets, bool bFour)
	{
		LinksFind result = new LinksFind();
		List<int> held = new List<int>();
		for(int i = 0; i < buckets.Length; ++i)
		{
			if(buckets[i].Count == 0)
				continue;
			if(bFour && buckets[i].Count >= 4)
				result.m_Four.Add(i);
			else
				held.Add(i);
		}

		for(int phrase = 0; phrase < 21; phrase += 3)
		{
			List<int> link = held.FindAll(v => v >= phrase && v < phrase + 3);
			if(link.Count == 3)
				result.m_ThreeLinks.AddRange(link);
			else if(link.Count == 2)
				result.m_TwoLinks.AddRange(link);
			else
				result.m_NoneLinks.AddRange(link);
		}
		result.m_NoneLinks.AddRange(held.FindAll(v => v >= 21));
		return result;
	}
}
