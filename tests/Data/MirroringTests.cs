/*
 * Tests that ObservableItemCollection keeps relaying an item's property changes after the item is
 * moved, and that the trackers keep two observable collections in step in both directions. One
 * tracker mirrors the values as they are; the converting tracker maps each value on the way
 * across. Each mirroring test holds its trackers in an ObservableCollectionManagerCollection and
 * calls GC.KeepAlive on it after the last assertion, so that collection stays reachable for the
 * whole test.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TORBELOR.Windows.Data;
using Xunit;

namespace TORBELOR.Tests.Data
{
    public class MirroringTests
    {
        /// <summary>
        /// Cell holds no data; it raises PropertyChanged for "Value" only when Touch is called.
        /// </summary>
        private class Cell : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;

            public void Touch() { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Value")); }
        }

        [Fact]
        public void ItemCollectionReportsItemChangesAfterAMove()
        {
            var a = new Cell();
            var items = new ObservableItemCollection<Cell> { a, new Cell() };
            var changed = new List<string>();
            items.ItemChanged += (s, e) => changed.Add(e.PropertyName);

            // After the move, a sits at index 1; exactly one "Value" entry shows that the
            // subscription followed the item and was neither lost nor doubled.
            items.Move(0, 1);
            a.Touch();
            Assert.Equal(new[] { "Value" }, changed);
        }

        [Fact]
        public void MirrorsAddMoveReplaceAndRemove()
        {
            var left = new ObservableCollection<string> { "a", "b", "c" };
            var right = new ObservableCollection<string> { "a", "b", "c" };
            var managers = new ObservableCollectionManagerCollection { ObservableCollectionManager.Track(left, right) };

            left.Add("d");
            Assert.Equal(new[] { "a", "b", "c", "d" }, right);
            // Moving "d" from index 3 to index 1 shifts b and c right, giving a, d, b, c.
            left.Move(3, 1);
            Assert.Equal(new[] { "a", "d", "b", "c" }, right);
            left[2] = "x";
            Assert.Equal(new[] { "a", "d", "x", "c" }, right);
            // A change made on right comes back to left, so the mirroring runs both ways.
            right.Remove("d");
            Assert.Equal(new[] { "a", "x", "c" }, left);
            GC.KeepAlive(managers);
        }

        [Fact]
        public void ConvertingMirrorReplacesInPlace()
        {
            var numbers = new ObservableCollection<object> { 1, 2, 3 };
            var texts = new ObservableCollection<object> { "1", "2", "3" };
            var managers = new ObservableCollectionManagerCollection
            {
                ConvertingObservableCollectionManager.Track(numbers, texts, n => n.ToString(), t => int.Parse((string)t)),
            };

            // The replacement reaches texts at the same index, converted by n.ToString() to "7".
            numbers[1] = 7;
            Assert.Equal(new object[] { "1", "7", "3" }, texts);
            // Moving "1" to the end of texts leaves numbers as 7, 3, 1, with values mapped back by
            // int.Parse.
            texts.Move(0, 2);
            Assert.Equal(new object[] { 7, 3, 1 }, numbers);
            GC.KeepAlive(managers);
        }
    }
}
