// Stand-in for the outside library RenleTro (RenleTro.Communications.PortSorter).
// An IComparer for Array.Sort over port names in natural order: the digit runs compare as
// numbers, so COM2 sorts before COM10.
using System;
using System.Collections;

namespace RenleTro.Communications
{
    public class PortSorter : IComparer
    {
        public int Compare(object x, object y)
        {
            string a = x as string ?? "";
            string b = y as string ?? "";
            int i = 0, j = 0;
            while (i < a.Length && j < b.Length)
            {
                if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
                {
                    int si = i, sj = j;
                    while (i < a.Length && char.IsDigit(a[i])) i++;
                    while (j < b.Length && char.IsDigit(b[j])) j++;
                    string na = a.Substring(si, i - si).TrimStart('0');
                    string nb = b.Substring(sj, j - sj).TrimStart('0');
                    if (na.Length != nb.Length)
                        return na.Length.CompareTo(nb.Length);
                    int c = string.CompareOrdinal(na, nb);
                    if (c != 0)
                        return c;
                }
                else
                {
                    int c = char.ToUpperInvariant(a[i]).CompareTo(char.ToUpperInvariant(b[j]));
                    if (c != 0)
                        return c;
                    i++; j++;
                }
            }
            return (a.Length - i).CompareTo(b.Length - j);
        }
    }
}
