/*
 * Holds two values of any types, which can be set through the constructor or later through the
 * properties.
 */
namespace TORBELOR.Windows.Data
{
    internal class Pair<TFirst, TSecond>
    {
        public Pair()
        {
        }

        public Pair(TFirst first, TSecond second)
        {
            this.First = first;
            this.Second = second;
        }

        public TFirst First { get; set; }

        public TSecond Second { get; set; }
    }
}
