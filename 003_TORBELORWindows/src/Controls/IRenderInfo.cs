/*
 * Indexed list of double values with list-style edits, plus conversion between an index and an
 * offset.
 */
namespace TORBELOR.Windows.Controls
{
    internal interface IRenderInfo
    {
        double OffsetFromIndex(int index);
        int IndexFromOffset(double offset);

        void Clear();
        void Insert(int index, double value);
        void InsertRange(int index, double value, int count);
        void Add(double value);
        void Update(int index, double value);
        double ValueForIndex(int index);
        void RemoveAt(int index);
        void RemoveRange(int index, int count);

        int Count { get; }
    }
}
