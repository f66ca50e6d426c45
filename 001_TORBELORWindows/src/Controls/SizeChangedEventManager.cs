namespace TORBELOR.Windows.Controls
{
	using System;
	using System.Windows;

	/// <summary>
	/// Provides a class manager and implementation for <see cref="E:System.Windows.FrameworkElement.SizeChanged" /> of a Window.
	/// </summary>
	public class SizeChangedEventManager : WeakEventManager
	{
		private static SizeChangedEventManager CurrentManager
		{
			get
			{
				Type managerType = typeof(SizeChangedEventManager);
				// Get the current manager and return it
				var currentManager = (SizeChangedEventManager)GetCurrentManager(managerType);

				// If there isn't a current manager, create the mananger and set it
				// for the current thread.
				if (currentManager == null)
				{
					currentManager = new SizeChangedEventManager();
					SetCurrentManager(managerType, currentManager);
				}

				return currentManager;
			}
		}

		/// <summary>
		/// Adds the specified listener to the specified source.
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="listener">The listener.</param>
		public static void AddListener(Window source, IWeakEventListener listener)
		{
			CurrentManager.ProtectedAddListener(source, listener);
		}

		/// <summary>
		/// Removes the specified listener from the specified source.
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="listener">The listener.</param>
		public static void RemoveListener(Window source, IWeakEventListener listener)
		{
			CurrentManager.ProtectedRemoveListener(source, listener);
		}

		/// <summary>
		/// Starts listening to the specified source.
		/// </summary>
		/// <param name="source">The source.</param>
		protected override void StartListening(object source)
		{
			var b = (Window)source;
			b.SizeChanged += new SizeChangedEventHandler(OnSizeChanged);
		}

		/// <summary>
		/// Stops listening to the specified source.
		/// </summary>
		/// <param name="source">The source.</param>
		protected override void StopListening(object source)
		{
			var b = (Window)source;
			b.SizeChanged -= new SizeChangedEventHandler(OnSizeChanged);
		}

		private void OnSizeChanged(object sender, EventArgs e)
		{
			DeliverEvent(sender, e);
		}
	}
}
