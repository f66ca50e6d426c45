/*
 * Keeps one length per item index together with their running sums (a binary indexed tree), so a
 * panel finds the top of an item and the item at an offset without adding up every length before
 * it. Setting a length updates the sums in logarithmic time; inserting or removing an item
 * rebuilds them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TORBELOR.Windows.Controls.Internal
{
    internal class IndexTree : IEnumerable<double>
    {
        private readonly List<double> values;

        /// <summary>
        /// sums[i] holds the lengths of the items from i - (i AND -i) up to i - 1.
        /// </summary>
        private double[] sums;

        public IndexTree(int count, double defaultValue)
        {
            this.values = Enumerable.Repeat(defaultValue, count).ToList();
            this.Rebuild();
        }

        public int Count
        {
            get { return this.values.Count; }
        }

        public double this[int index]
        {
            get
            {
                return this.values[index];
            }

            set
            {
                double delta = value - this.values[index];
                this.values[index] = value;
                for (int i = index + 1; i < this.sums.Length; i += i & -i)
                {
                    this.sums[i] += delta;
                }
            }
        }

        /// <summary>
        /// Gets the sum of the lengths of the items 0 through index; -1 gives 0.
        /// </summary>
        public double CumulativeValue(int index)
        {
            double sum = 0;
            for (int i = System.Math.Min(index + 1, this.Count); i > 0; i -= i & -i)
            {
                sum += this.sums[i];
            }

            return sum;
        }

        /// <summary>
        /// Gets the index of the item that covers the offset, the first whose cumulative value
        /// exceeds it; an offset past the end gives the last item, and an empty tree -1.
        /// </summary>
        public int CumulativeIndex(double offset)
        {
            int position = 0;
            int step = 1;
            while (step * 2 <= this.Count)
            {
                step *= 2;
            }

            for (; step > 0; step /= 2)
            {
                if (position + step <= this.Count && this.sums[position + step] <= offset)
                {
                    position += step;
                    offset -= this.sums[position];
                }
            }

            return System.Math.Min(position, this.Count - 1);
        }

        public void Insert(int index, double value)
        {
            this.values.Insert(index, value);
            this.Rebuild();
        }

        public void RemoveAt(int index)
        {
            this.values.RemoveAt(index);
            this.Rebuild();
        }

        public IEnumerator<double> GetEnumerator()
        {
            return this.values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private void Rebuild()
        {
            this.sums = new double[this.values.Count + 1];
            for (int i = 1; i < this.sums.Length; i++)
            {
                this.sums[i] += this.values[i - 1];
                int parent = i + (i & -i);
                if (parent < this.sums.Length)
                {
                    this.sums[parent] += this.sums[i];
                }
            }
        }
    }
}
