namespace TORBELOR.Windows.Controls
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;

	/// <summary>
	/// Represents all possible parameters with which the RadWindowManager can open dialogs.
	/// </summary>
	public class DialogParameters
	{
		/// <summary>
		/// Initializes a new instance of the DialogParameters class.
		/// </summary>
		public DialogParameters()
		{
			this.DialogStartupLocation = WindowStartupLocation.CenterScreen;
		}

		/// <summary>
		/// Gets or sets the content that the dialog will have.
		/// </summary>
		public object Content { get; set; }

		/// <summary>
		/// Gets or sets the header of the RadWindow that the RadWindowManager will open.
		/// </summary>
		public object Header { get; set; }

		/// <summary>
		/// Gets or sets the location of the dialog (for example: CenterScreen).
		/// </summary>
		public WindowStartupLocation DialogStartupLocation { get;set; }

		/// <summary>
		/// Gets or sets the Left property of the dialog.
		/// </summary>
		public double Left { get; set; }

		/// <summary>
		/// Gets or sets the offset that the dialg will have on the Left (if it is centered, just an offset from its center).
		/// </summary>
		public double LeftOffset { get; set; }

		/// <summary>
		/// Gets or sets the Top property of the dialog. 
		/// </summary>
		public double Top { get; set; }

		/// <summary>
		/// Gets or sets the offset that the dialg will have on the Top (if it is centered, just an offset from its center).
		/// </summary>
		public double TopOffset { get; set; }

		/// <summary>
		/// Gets or sets an event handler for the Closed event.
		/// </summary>
		public EventHandler<WindowClosedEventArgs> Closed { get; set; }

		/// <summary>
		/// Gets or sets an event handler for the Opened event.
		/// </summary>
		public EventHandler Opened { get; set; }

		/// <summary>
		/// Gets or sets the content of the OK button of the dialog. 
		/// </summary>
		public object OkButtonContent { get; set; }

		/// <summary>
		/// Gets or sets the content of the Cancel button of the dialog. 
		/// </summary>
		public object CancelButtonContent { get; set; }

		/// <summary>
		/// Gets or sets the content of the icon of the dialog. 
		/// </summary>
		public object IconContent { get; set; }

		/// <summary>
		/// Gets or sets the Theme of the RadWindow used to show the dialog.
		/// </summary>
		public Theme Theme { get; set; }

		/// <summary>
		/// Gets or sets the Owner of the dialog.
		/// </summary>
		public ContentControl Owner { get; set; }

		/// <summary>
		/// gets or sets the Style associated with the RadWindow instance used to show the dialog.
		/// </summary>
		public Style WindowStyle { get; set; }

		/// <summary>
		/// gets or sets the Style associated with the ContentControl of the RadWindow instance used to show the dialog.
		/// </summary>
		public Style ContentStyle { get; set; }

		/// <summary>
		/// Gets or sets the ModalBackground of the RadWindow instance used to show the dialog.
		/// </summary>
		public Brush ModalBackground { get; set; }

		/// <summary>
		/// Gets or sets the default value of the prompt dialog.
		/// </summary>
		public string DefaultPromptResultValue { get; set; }
	}
}
