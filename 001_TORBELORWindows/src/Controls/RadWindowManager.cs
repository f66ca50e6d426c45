namespace TORBELOR.Windows.Controls
{
	using System.Collections.Generic;

	/// <summary>
	/// Keeps the windows that are open: a window joins when its host has opened and leaves when it closes.
	/// </summary>
	public sealed class RadWindowManager
	{
		private static readonly RadWindowManager current = new RadWindowManager();

		private readonly List<WindowBase> windows = new List<WindowBase>();

		private RadWindowManager()
		{
		}

		/// <summary>
		/// Gets the window manager of the application.
		/// </summary>
		public static RadWindowManager Current
		{
			get { return current; }
		}

		/// <summary>
		/// Gets the open windows, in the order in which they were opened.
		/// </summary>
		public IList<WindowBase> GetWindows()
		{
			return this.windows.ToArray();
		}

		internal void AddWindow(WindowBase window)
		{
			if (!this.windows.Contains(window))
			{
				this.windows.Add(window);
			}
		}

		internal void RemoveWindow(WindowBase window)
		{
			this.windows.Remove(window);
		}
	}
}
