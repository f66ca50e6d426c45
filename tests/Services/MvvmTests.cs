/*
 * Tests three UI support pieces: a view-model base that raises change notifications and keeps
 * per-property error text, a delegate command that re-announces its availability on demand, and a
 * test monitor that turns feature-tracking calls into text. Each test builds its own objects and
 * collects event output into local variables before asserting. The last test relies on the monitor
 * returned by Initialize being the one the static TrackAtomicFeature call reports to.
 */
using System.Collections.Generic;
using TORBELOR.Windows.Controls;
using TORBELOR.Windows.Controls.AnalyticsTest;
using Xunit;

namespace TORBELOR.Tests.Services
{
    public class MvvmTests
    {
        /// <summary>
        /// Minimal view-model whose setter names the property through an expression, so the
        /// notification it raises carries "Name".
        /// </summary>
        private class PersonViewModel : ViewModelBase
        {
            private string name;

            public string Name
            {
                get { return name; }
                set { name = value; OnPropertyChanged(() => Name); }
            }
        }

        /// <summary>
        /// Only the type's name matters here: the expected tracked text at the end of the last test
        /// contains "RadioButton".
        /// </summary>
        private class RadioButton
        {
        }

        [Fact]
        public void ViewModelRaisesPropertyChangedAndReportsErrors()
        {
            var vm = new PersonViewModel();
            var raised = new List<string>();
            vm.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            // Even an empty string counts as a change, giving exactly one notification and setting
            // HasChanges.
            vm.Name = "";
            Assert.Equal(new[] { "Name" }, raised);
            Assert.True(vm.HasChanges);

            // Adding an error raises a second notification, making the count 2; Error joins every
            // message, each followed by CRLF.
            vm.AddError("Name", "Name is required");
            Assert.Equal("Name is required", vm["Name"]);
            Assert.Equal("Name is required\r\n", vm.Error);
            Assert.Equal(2, raised.Count);
            Assert.True(vm.HasChanges);

            vm.RemoveError("Name");
            // After removal, both the indexer and Error give an empty string, not null.
            Assert.Equal("", vm["Name"]);
            Assert.Equal("", vm.Error);
        }

        [Fact]
        public void DelegateCommandChecksExecutesAndAnnouncesChanges()
        {
            bool allowed = false;
            object executed = null;
            var command = new DelegateCommand(p => executed = p, p => allowed);
            int changes = 0;
            // The delegate is kept in a variable so that the same instance can be unsubscribed
            // later.
            System.EventHandler handler = (s, e) => changes++;
            command.CanExecuteChanged += handler;

            Assert.False(command.CanExecute(null));
            allowed = true;
            // Flipping the captured flag alone raises nothing; this call raises CanExecuteChanged
            // once.
            command.InvalidateCanExecute();
            Assert.Equal(1, changes);
            Assert.True(command.CanExecute(null));
            command.Execute(7);
            Assert.Equal(7, executed);

            command.CanExecuteChanged -= handler;
            // With no subscriber left, the count stays at 1, which shows the removal took effect.
            command.InvalidateCanExecute();
            Assert.Equal(1, changes);
        }

        [Fact]
        public void TestTraceMonitorRecordsTrackedFeatures()
        {
            TestTraceMonitor monitor = TestTraceMonitor.Initialize();
            string seen = null;
            // CurrentFeature is read inside the handler, so the test sees its value at the moment
            // the event fires.
            monitor.TrackFeature += (s, e) => seen = monitor.CurrentFeature;

            TraceMonitor.TrackAtomicFeature(new RadioButton(), "Checked");

            // Expected form: the call name, a colon, the object's type name, a dot, then the
            // feature name.
            Assert.Equal("TrackAtomicFeature: RadioButton.Checked", seen);
        }
    }
}
