/*
 * Test host that never activates on focus and reports an empty rectangle as its normal size and
 * position.
 */
using System.Windows;

namespace TORBELOR.Windows.Controls.InternalWindow.Mocks
{
    internal class MockWindowHost : WindowHostBase
    {
        public override bool ShouldActivateOnFocus
        {
            get
            {
                return false;
            }
        }

        protected override Rect GetNormalSizeAndPosition()
        {
            return new Rect();
        }
    }
}
