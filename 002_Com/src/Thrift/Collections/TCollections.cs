/*
 * Compares and hashes sequences by their elements, recursing into nested sequences, and provides a
 * set type that forwards each operation to a wrapped HashSet<T>. Equals and GetHashCode recurse in
 * the same way, so nested sequences are hashed along the same path by which they are compared.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Thrift.Collections
{
    public class TCollections
    {
        /// <summary>
        /// Two nulls are equal and one null is not. Elements are walked in step, so order matters;
        /// enumerable elements, strings included, are compared recursively, an enumerable never
        /// equals a non-enumerable, and other elements use object.Equals, under which two null
        /// elements match.
        /// </summary>
        public static bool Equals(System.Collections.IEnumerable first, System.Collections.IEnumerable second)
        {
            if (first == null && second == null)
            {
                return true;
            }

            if (first == null || second == null)
            {
                return false;
            }

            var firstEnumerator = first.GetEnumerator();
            var secondEnumerator = second.GetEnumerator();
            var firstEnumeratorMoveNext = firstEnumerator.MoveNext();
            var secondEnumeratorMoveNext = secondEnumerator.MoveNext();
            while (firstEnumeratorMoveNext && secondEnumeratorMoveNext)
            {
                var firstCurrent = firstEnumerator.Current as System.Collections.IEnumerable;
                var secondCurrent = secondEnumerator.Current as System.Collections.IEnumerable;

                if (firstCurrent != null && secondCurrent != null)
                {
                    if (!Equals(firstCurrent, secondCurrent))
                    {
                        return false;
                    }
                }
                else
                {
                    if ((firstCurrent == null) ^ (secondCurrent == null))
                    {
                        return false;
                    }

                    if (!object.Equals(firstEnumerator.Current, secondEnumerator.Current))
                    {
                        return false;
                    }
                }

                firstEnumeratorMoveNext = firstEnumerator.MoveNext();
                secondEnumeratorMoveNext = secondEnumerator.MoveNext();
            }

            // True only if both ran out together; for example, [1,2] against [1,2,3] ends with
            // false versus true and fails.
            return firstEnumeratorMoveNext == secondEnumeratorMoveNext;
        }

        /// <summary>
        /// Null and empty both hash to 0. Items are folded in order by multiplying by 397 and
        /// XORing, with overflow wrapping: int items 1 then 2 give 1, then 1*397^2 = 399, while 2
        /// then 1 give 795.
        /// </summary>
        public static int GetHashCode(IEnumerable enumerable)
        {
            if (enumerable == null)
            {
                return 0;
            }

            int result = 0;

            foreach (var item in enumerable)
            {
                var enumerableItem = item as System.Collections.IEnumerable;
                var itemHash = enumerableItem == null ? (item == null ? 0 : item.GetHashCode()) : TCollections.GetHashCode(enumerableItem);
                result = (result * 397) ^ itemHash;
            }

            return result;
        }
    }

    [Serializable]
    public class THashSet<T> : ICollection<T>
    {
        private HashSet<T> set = new HashSet<T>();

        public int Count
        {
            get
            {
                return this.set.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Duplicates are ignored silently; the bool from HashSet.Add is discarded, so callers
        /// cannot tell whether the item was new.
        /// </summary>
        public void Add(T item)
        {
            this.set.Add(item);
        }

        public void Clear()
        {
            this.set.Clear();
        }

        public bool Contains(T item)
        {
            return this.set.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            this.set.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// foreach on a THashSet&lt;T&gt; variable binds to this public non-generic method, so
        /// items come out typed as object; the typed enumerator is the explicit implementation
        /// below.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return this.set.GetEnumerator();
        }

        public bool Remove(T item)
        {
            return this.set.Remove(item);
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return this.set.GetEnumerator();
        }
    }
}
