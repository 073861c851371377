using System.Security;

static internal class IntArrayComparer
{
    public static bool ArrayEquals(int[] array1, int[] array2)
    {
        // Two null references count as equal; a single null does not.
        if (array1 == array2) return true;
        if (array1 == null || array2 == null) return false;

        if (array1.Length != array2.Length) return false;
        for (int i = 0; i < array1.Length; i++)
        {
            if (array1[i] != array2[i]) return false;
        }

        return true;
    }
}
