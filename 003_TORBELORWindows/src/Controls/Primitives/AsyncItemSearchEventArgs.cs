/*
 * An EventArgs subclass with no members, so it carries no data beyond its type.
 */
using System;

namespace TORBELOR.Windows.Controls.Primitives
{
    internal class AsyncItemSearchEventArgs : EventArgs
    {

    }
}
