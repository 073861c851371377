using System.Collections;
using System.Collections.Generic;

namespace ScanSupport
{
    internal sealed class ScanContext : IEnumerable<int>
    {
        public ScanContext(int state)
        {
        }

        public int Seed { get; set; }

        /// <summary>
        /// Yields the four bytes of Seed, lowest first. For example, 0x01020304 gives 4, 3, 2, 1.
        /// The mask keeps every value within 0..255, even when Seed is negative.
        /// </summary>
        public IEnumerator<int> GetEnumerator()
        {
            for (int shift = 0; shift < 32; shift += 8)
                yield return (Seed >> shift) & 0xFF;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
