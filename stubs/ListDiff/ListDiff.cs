// Stand-in for the ListDiff package: the difference of two lists as runs of kept, deleted and
// inserted items, found through their longest common subsequence.
using System;
using System.Collections.Generic;

namespace ListDiff
{
    public enum Operation
    {
        Equal,
        Insert,
        Delete
    }

    /// <summary>
    /// One run of neighbouring items that share an operation.
    /// </summary>
    public class Diff<T>
    {
        internal readonly List<T> List = new List<T>();

        internal Diff(Operation operation)
        {
            Operation = operation;
        }

        public Operation Operation { get; private set; }

        public IEnumerable<T> Items
        {
            get { return List; }
        }
    }

    public static class ListDiff
    {
        /// <summary>
        /// Runs in order: walking them rebuilds the new list from the old one. A null comparer
        /// compares with the items' own Equals.
        /// </summary>
        public static IEnumerable<Diff<T>> Compare<T>(IList<T> oldList, IList<T> newList, IEqualityComparer<T> comparer)
        {
            comparer = comparer ?? EqualityComparer<T>.Default;
            int n = oldList.Count, m = newList.Count;
            var common = new int[n + 1, m + 1];
            for (var i = n - 1; i >= 0; i--)
            {
                for (var j = m - 1; j >= 0; j--)
                {
                    common[i, j] = comparer.Equals(oldList[i], newList[j])
                        ? common[i + 1, j + 1] + 1
                        : Math.Max(common[i + 1, j], common[i, j + 1]);
                }
            }

            var result = new List<Diff<T>>();
            int a = 0, b = 0;
            while (a < n || b < m)
            {
                Operation operation;
                T item;
                if (a < n && b < m && comparer.Equals(oldList[a], newList[b]))
                {
                    operation = Operation.Equal;
                    item = newList[b];
                    a++;
                    b++;
                }
                else if (b < m && (a == n || common[a, b + 1] >= common[a + 1, b]))
                {
                    operation = Operation.Insert;
                    item = newList[b++];
                }
                else
                {
                    operation = Operation.Delete;
                    item = oldList[a++];
                }

                if (result.Count == 0 || result[result.Count - 1].Operation != operation)
                {
                    result.Add(new Diff<T>(operation));
                }
                result[result.Count - 1].List.Add(item);
            }
            return result;
        }
    }
}
