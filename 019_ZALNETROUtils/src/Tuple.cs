/*
 * Serializable two- and three-item holders with read-only public properties, built through the
 * static Create helpers that infer the type arguments. The public parameterless constructors leave
 * every item at its default value.
 */
using System;

namespace ZALNETRO.Utils
{
    [Serializable]
    public class Tuple<T1, T2>
    {
        public T1 Item1 { get; private set; }
        public T2 Item2 { get; private set; }

        /// <summary>
        /// Internal, so code outside the assembly goes through Tuple.Create.
        /// </summary>
        internal Tuple(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        public Tuple()
        {
        }
    }

    [Serializable]
    public class Tuple<T1, T2, T3>
    {
        public T1 Item1 { get; private set; }
        public T2 Item2 { get; private set; }
        public T3 Item3 { get; private set; }

        internal Tuple(T1 item1, T2 item2, T3 item3)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
        }

        public Tuple()
        {
        }
    }

    /// <summary>
    /// Create(1, "a") gives a Tuple&lt;int, string&gt; with Item1 = 1 and Item2 = "a".
    /// </summary>
    public static class Tuple
    {
        public static Tuple<T1, T2> Create<T1, T2>(T1 item1, T2 item2)
        {
            return new Tuple<T1, T2>(item1, item2);
        }

        public static Tuple<T1, T2, T3> Create<T1, T2, T3>(T1 item1, T2 item2, T3 item3)
        {
            return new Tuple<T1, T2, T3>(item1, item2, item3);
        }

    }
}
