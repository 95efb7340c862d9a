/*
 * Extends Unity's social-platform Range with index helpers, covering from up to from+count−1.
 */
using System;
using UnityEngine.SocialPlatforms;

namespace Prinovio
{
	internal static class RangeExtensions
	{
		public static int Last(this Range range)
		{
			if (range.count == 0)
			{
				throw new InvalidOperationException("Empty range has no to()");
			}
			// For example, from 5 and count 3 gives 7.
			return range.from + range.count - 1;
		}

		public static bool Contains(this Range range, int num)
		{
			return num >= range.from && num < range.from + range.count;
		}
	}
}
