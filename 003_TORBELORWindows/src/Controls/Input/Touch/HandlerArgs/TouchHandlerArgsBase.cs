/*
 * Base data for touch handler arguments: Handled can be set by a handler, while IsSimulated is
 * fixed at construction and is false with the parameterless constructor.
 */
namespace TORBELOR.Windows.Controls.Input.Touch.HandlerArgs
{
    internal class TouchHandlerArgsBase
    {
        private readonly bool isSimulated;

        public TouchHandlerArgsBase() : this(false)
        {
        }

        public TouchHandlerArgsBase(bool isSimulated)
        {
            this.isSimulated = isSimulated;
        }

        public bool Handled { get; set; }

        public bool IsSimulated
        {
            get { return isSimulated; }
        }
    }
}
