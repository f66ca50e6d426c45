/*
 * Provides alert, confirm and prompt dialog content for a RadWindow, each class extending the one
 * before it. Configure stores the host window and the parameters and gives the window a default
 * header. When the template is applied, SetupBindingsAndCommands wires the OK and Cancel buttons
 * to WindowCommands and replaces the button content with any content given in the parameters.
 * Executing Confirm or Cancel reaches the static class handlers, which set the host window's
 * DialogResult, close the window and then raise Ok or Cancel. The prompt adds a text box bound
 * two-way to PromptResult and copies that text to the window on OK.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;



namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Alert dialog.
    /// </summary>
    [TemplatePart(Name = "OK", Type = typeof(Button))]
    public class RadAlert : ContentControl
    {
        /// <summary>
        ///     Static constructor.
        /// </summary>        
        static RadAlert()
        {
            // Loads WindowCommands before its Confirm command is used below, then routes
            // executions of Confirm on a RadAlert to OnConfirmExecuted.
            WindowCommands.EnsureCommandsClassLoaded();
            CommandsHelper.RegisterClassHandler<RadAlert>(WindowCommands.Confirm, OnConfirmExecuted);
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadAlert), new FrameworkPropertyMetadata(typeof(RadAlert)));
        }
         

        /// <summary>
        ///     Occurs when the user clicks on the <b>Ok</b> button.
        /// </summary>
        public event EventHandler Ok;

        ///<summary>Gets the DialogParameters the RadAlert was configured with.</summary>
        public DialogParameters DialogParams { get; private set; }

        /// <summary>
        /// Gets the dialog Window that hosts the RadAlert.
        /// </summary>
        protected RadWindow ParentWindow { get; private set; }

        /// <summary>
        /// Runs after the template is built, so the named parts can be found. DialogParams is read
        /// during this setup, so Configure must be called before the template is applied for custom
        /// button content to appear.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.SetupBindingsAndCommands();
        }

        /// <summary>
        /// Configures the specified window with the DialogParameters passed.
        /// </summary>
        public virtual void Configure(RadWindow window, DialogParameters pars)
        {
            this.ParentWindow = window;
            this.DialogParams = pars;

            // A header whose text is empty counts as missing. For a RadPrompt with no header, the
            // window gets "Prompt" first, and this check then leaves that header in place.
            if (window.Header == null || string.IsNullOrEmpty(window.Header.ToString()))
            {
                window.Header = "Alert";
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            StyleManager.SetDefaultStyleKey(this, typeof(RadAlert));
        }

        protected virtual void SetupBindingsAndCommands()
        {
            // Looks up the part named "OK". If the template has no such Button, the OK wiring is
            // skipped and no error is raised.
            Button button = this.GetTemplateChild("OK") as Button;
            if (button != null)
            {
                // The Accept response role is set only when the command was attached to the
                // button.
                if (CommandsHelper.PutToElementLeftClick(WindowCommands.Confirm, button))
                {
                    button.SetValue(RadWindow.ResponseButtonProperty, ResponseButton.Accept);
                }

                // The template's content stays unless the parameters supply OK content.
                if (this.DialogParams != null && this.DialogParams.OkButtonContent != null)
                {
                    button.Content = this.DialogParams.OkButtonContent;
                }
            }

            // Escape executes Confirm, so on an alert, pressing Escape acts like clicking OK.
            KeyGesture escapeKeyGeasture = new KeyGesture(Key.Escape);
            KeyBinding escapeKeyBinding = new KeyBinding(WindowCommands.Confirm, escapeKeyGeasture);
            InputBindingCollection collection = new InputBindingCollection();
            collection.Add(escapeKeyBinding);

            this.InputBindings.Add(escapeKeyBinding);
        }

        /// <summary>
        /// Closes the host window with DialogResult true before raising Ok, so handlers run after
        /// the window was asked to close. With no host window, only the event is raised.
        /// </summary>
        protected virtual void OnOk(EventArgs e)
        {
            if (this.ParentWindow != null)
            {
                this.ParentWindow.DialogResult = true;
                this.ParentWindow.Close();
            }

            if (this.Ok != null)
            {
                this.Ok(this, e);
            }
        }

        /// <summary>
        /// Class handler for Confirm; it calls OnOk with new event args.
        /// </summary>
        private static void OnConfirmExecuted(RadAlert alert)
        {
            alert.OnOk(new EventArgs());
        }
    }

    /// <summary>
    /// Confirm dialog.
    /// </summary>
    [TemplatePart(Name = "Cancel", Type = typeof(Button))]
    public class RadConfirm : RadAlert
    {
        /// <summary>
        ///     Static constructor.
        /// </summary>        
        static RadConfirm()
        {
            // Routes executions of Cancel on a RadConfirm to OnCancelExecuted.
            CommandsHelper.RegisterClassHandler<RadConfirm>(WindowCommands.Cancel, OnCancelExecuted);
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadConfirm), new FrameworkPropertyMetadata(typeof(RadConfirm)));
        }

        public RadConfirm()
        {
            this.DefaultStyleKey = typeof(RadConfirm);
        }

        /// <summary>
        ///     Occurs when the user clicks on the <b>Cancel</b> button.
        /// </summary>
        public event EventHandler Cancel;

        /// <summary>
        /// Sets "Confirm" only when there is no header yet, and does so before the base call, so
        /// the base sees a non-empty header and keeps it.
        /// </summary>
        public override void Configure(RadWindow window, DialogParameters pars)
        {
            if (window.Header == null || string.IsNullOrEmpty(window.Header.ToString()))
            {
                window.Header = "Confirm";
            }
            base.Configure(window, pars);
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            StyleManager.SetDefaultStyleKey(this, typeof(RadConfirm));
        }

        /// <summary>
        /// Replaces the base setup rather than extending it. It wires Cancel with the Cancel
        /// response role, repeats the OK wiring, and does not add the Escape key binding that
        /// RadAlert adds.
        /// </summary>
        protected override void SetupBindingsAndCommands()
        {
            Button button = this.GetTemplateChild("Cancel") as Button;
            if (button != null)
            {
                if (CommandsHelper.PutToElementLeftClick(WindowCommands.Cancel, button))
                {
                    button.SetValue(RadWindow.ResponseButtonProperty, ResponseButton.Cancel);
                }

                if (this.DialogParams != null && this.DialogParams.CancelButtonContent != null)
                {
                    button.Content = this.DialogParams.CancelButtonContent;
                }
            }

            Button okButton = this.GetTemplateChild("OK") as Button;
            if (okButton != null)
            {
                if (CommandsHelper.PutToElementLeftClick(WindowCommands.Confirm, okButton))
                {
                    okButton.SetValue(RadWindow.ResponseButtonProperty, ResponseButton.Accept);
                }

                if (this.DialogParams != null && this.DialogParams.OkButtonContent != null)
                {
                    okButton.Content = this.DialogParams.OkButtonContent;
                }
            }
        }

        /// <summary>
        /// Mirrors OnOk: closes the host window with DialogResult false, then raises Cancel.
        /// </summary>
        protected virtual void OnCancel(EventArgs e)
        {
            if (this.ParentWindow != null)
            {
                this.ParentWindow.DialogResult = false;
                this.ParentWindow.Close();
            }

            if (this.Cancel != null)
            {
                this.Cancel(this, e);
            }
        }

        private static void OnCancelExecuted(RadConfirm confirm)
        {
            confirm.OnCancel(EventArgs.Empty);
        }
    }

    /// <summary>
    /// Prompt dialog.
    /// </summary>
    [TemplatePart(Name = "PromptTextBox", Type = typeof(TextBox))]
    public class RadPrompt : RadConfirm
    {
        /// <summary>
        ///     Identifies the <see cref="RadPrompt.PromptResult"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PromptResultProperty = DependencyProperty.Register("PromptResult", typeof(string), typeof(RadPrompt), null);

        /// <summary>
        ///     Static constructor.
        /// </summary>        
        static RadPrompt()
        {           
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadPrompt), new FrameworkPropertyMetadata(typeof(RadPrompt)));
        }

        /// <summary>
        /// Gets or sets the text value that the user enters into the prompt dialog.
        /// </summary>
        public string PromptResult
        {
            get { return (string)GetValue(PromptResultProperty); }
            set { SetValue(PromptResultProperty, value); }
        }

        /// <summary>
        /// The header default is applied before the base chain runs. The default text is copied
        /// into PromptResult afterwards, and only when it is non-empty, so a null or empty
        /// DefaultPromptResultValue leaves PromptResult unchanged.
        /// </summary>
        public override void Configure(RadWindow window, DialogParameters pars)
        {
            if (window.Header == null || string.IsNullOrEmpty(window.Header.ToString()))
            {
                window.Header = "Prompt";
            }
            base.Configure(window, pars);

            if (pars != null && !string.IsNullOrEmpty(pars.DefaultPromptResultValue))
            {
                this.PromptResult = pars.DefaultPromptResultValue;
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            StyleManager.SetDefaultStyleKey(this, typeof(RadPrompt));
        }

        /// <summary>
        /// Runs the confirm setup first, then connects the PromptTextBox part.
        /// </summary>
        protected override void SetupBindingsAndCommands()
        {
            base.SetupBindingsAndCommands();

            TextBox textBox = this.GetTemplateChild("PromptTextBox") as TextBox;

            if (textBox != null)
            {
                // set the binding only if user has not :)
                if (textBox.GetBindingExpression(TextBox.TextProperty) == null)
                {
                    // Binds Text two-way to this control's PromptResult, so typing updates
                    // PromptResult and a default set in Configure shows in the box.
                    textBox.SetBinding(TextBox.TextProperty, new Binding("PromptResult"){Source = this, Mode = BindingMode.TwoWay });
                }
            }
        }

        protected override void OnOk(EventArgs e)
        {
            if (this.ParentWindow != null)
            {
                // Copies the entered text to the host window before base.OnOk closes it, so the
                // window already holds the text when it closes.
                this.ParentWindow.PromptResult = this.PromptResult;
            }

            base.OnOk(e);
        }
    }
}
