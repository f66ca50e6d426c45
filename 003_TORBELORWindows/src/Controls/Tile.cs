using TORBELOR.Windows.DragDrop;
using TORBELOR.Windows.Automation.Peers;
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Represents a tilelist item.
    /// </summary>
    [TemplateVisualState(GroupName = "SelectionStates", Name = "Unselected")]
    [TemplateVisualState(GroupName = "SelectionStates", Name = "Selected")]
    [TemplateVisualState(GroupName = "CommonStates", Name = "MouseOver")]
    [TemplateVisualState(GroupName = "CommonStates", Name = "Normal")]
    public class Tile : ContentControl
    {
        #region Private Fields

        private RadTileList parentTileList;
        private string cachedAutomationId;

        #endregion

        /// <summary>
        /// Static Tile constructor. Registers the dependency properties and overrides the default style key.
        /// </summary>
        static Tile()
        {
            TileTypeProperty = DependencyProperty.Register("TileType", typeof(TileType), typeof(Tile), new PropertyMetadata(TileType.Single));
            IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(Tile), new PropertyMetadata(false, OnIsSelectedChanged));
            GroupProperty = DependencyProperty.Register("Group", typeof(object), typeof(Tile), new PropertyMetadata(OnGroupPropertyChanged));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Tile), new FrameworkPropertyMetadata(typeof(Tile)));
        }

        /// <summary>
        /// Tile constructor.
        /// </summary>
        public Tile()
        {
            DragDropManager.SetAllowDrag(this, true);
            AllowDrop = true;
        }

        /// <summary>
        /// Initializes this instance. 
        /// </summary>
        /// <param name="e">The EventArgs</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(Tile));
        }

        /// <summary>
        /// Gets or sets the position index of the tile where 0 is the first tile the tilelist has.
        /// </summary>
        public int? DisplayIndex { get; set; }

        /// <summary>
        /// Gets or sets the row where the tile is placed in the tilelist.
        /// </summary>
        internal int Row { get; set; }

        /// <summary>
        /// Gets or sets the column where the tile is placed in the tilelist.
        /// </summary>
        internal int Column { get; set; }

        /// <summary>
        /// Gets of sets the row where the tile should be placed in the tilelist.
        /// </summary>
        internal int NewRow { get; set; }

        /// <summary>
        /// Gets or sets the column where the tile should be placed in the tilelist.
        /// </summary>
        internal int NewColumn { get; set; }

        /// <summary>
        /// Gets or sets the old location of the tile.
        /// </summary>
        internal Point OldLocation { get; set; }

        /// <summary>
        /// Gets the <see cref="RadTileList"/> which holds this instance.
        /// </summary>
        internal RadTileList ParentTileList
        {
            get { return this.parentTileList ?? (this.parentTileList = this.ParentOfType<RadTileList>()); }
        }

        /// <summary>
        /// Represents the TileType property.
        /// </summary>
        public static readonly DependencyProperty TileTypeProperty;

        /// <summary>
        /// Gets or sets the type which represents this tile. Single tiles take up 1x1 spaces, Double tiles take up 1x2 spaces and Quadruple tiles take up 2x2 spaces.
        /// </summary>
        public TileType TileType
        {
            get { return (TileType)GetValue(TileTypeProperty); }
            set { SetValue(TileTypeProperty, value); }
        }

        /// <summary>
        /// Represents the IsSelected dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty;

        /// <summary>
        /// Gets or sets whether this Tile is selected
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// Called when the IsSelected dependency property is changed.
        /// </summary>
        /// <param name="d">The tile whose property changed.</param>
        /// <param name="e">The event arguments.</param>
        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Tile owner = d as Tile;

            if (owner != null)
            {
                owner.OnIsSelectedChanged();
            }
        }

        /// <summary>
        /// Called when the <see cref="MouseButtonEventArgs"/> on tile is raised.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (this.ParentTileList != null && this.ParentTileList.CanUserSelect)
            {
                this.OnMouseLeftButtonUp();
            }
        }

        /// <summary>
        /// Toggle IsSelected property.
        /// </summary>
        internal void OnMouseLeftButtonUp()
        {
            this.IsSelected = !this.IsSelected;
        }

        /// <summary>
        /// Provides a secure method for types that derive from
        /// <see cref="Tile"/> in order to invoke some additional logic when the 
        /// <see cref="IsSelected"/> property changes.
        /// </summary>  
        protected virtual void OnIsSelectedChanged()
        {
            RadTileList.UpdateSelectedItem(this);
            this.ChangeVisualState(true);
        }

        /// <summary>
        /// Represents the  Group property.
        /// </summary>
        public static readonly DependencyProperty GroupProperty;

        /// <summary>
        /// Gets or sets the object which identifies the group this tile is in.
        /// </summary>
        public object Group
        {
            get { return GetValue(GroupProperty); }
            set { this.SetValue(GroupProperty, value); }
        }

        /// <summary>
        /// Called when the Group dependency property is changed.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnGroupPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Tile owner = d as Tile;

            if (owner != null && !owner.AreHandlersSuspended)
            {
                if (owner.ParentTileList != null)
                {
                    owner.ParentTileList.UpdateGroup(e.NewValue, owner);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the handlers are suspended.
        /// </summary>
        bool AreHandlersSuspended { get; set; }

        /// <summary>
        /// Removes the logic applied when the Group property changes.
        /// </summary>
        internal void SuspendHandlers()
        {
            this.AreHandlersSuspended = true;
        }

        /// <summary>
        /// Re-establishes the logic applied when the Group property changes.
        /// </summary>
        internal void ResumeHandlers()
        {
            this.AreHandlersSuspended = false;
        }

        /// <summary>
        /// Gets or sets a cached value if the Tile's AutomationId.
        /// </summary>
        internal string CachedAutomationId
        {
            get { return this.cachedAutomationId; }
            set { this.cachedAutomationId = value; }
        }

        /// <summary>
        /// Returns class specific instance of <see cref="AutomationPeer"/>.
        /// </summary>
        /// <returns>The class specific AutomationPeer subclass to return.</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            this.CachedAutomationId = System.Windows.Automation.AutomationProperties.GetAutomationId(this);
            return new TileAutomationPeer(this);
        }

        /// <summary>
        /// Called when ApplyTemplate is called.  
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.ChangeVisualState(true);
        }

        /// <summary>
        /// Applies the correct visual state - normal, mouseover, selected, etc.
        /// </summary>
        /// <param name="useTransitions">
        /// True to use visual transitions when changing states.
        /// </param>
        protected virtual void ChangeVisualState(bool useTransitions)
        {
            if (IsEnabled)
            {
                if (this.IsMouseOver)
                {
                    GoToState(useTransitions, "MouseOver");
                }
                else
                {
                    GoToState(useTransitions, "Normal");
                }

                if (IsSelected)
                {
                    GoToState(useTransitions, "Selected");
                }
                else
                {
                    GoToState(useTransitions, "Unselected");
                }
            }
            else
            {
                GoToState(useTransitions, "Disabled");
            }
        }

        /// <summary>
        /// Changes the control's visual state(s) based on the specified state names.
        /// </summary>
        /// <param name="useTransitions">true if visual state transitions should be used; otherwise, false.</param>
        /// <param name="stateNames">A list of possible state names to go to, in priority order.</param>
        protected void GoToState(bool useTransitions, params string[] stateNames)
        {
            foreach (string name in stateNames)
            {
                if (VisualStateManager.GoToState(this, name, useTransitions))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Raised when the mouse enters the tile
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            ChangeVisualState(true);
        }

        /// <summary>
        /// Raised when the mouse leaves the tile
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            ChangeVisualState(true);
        }

        /// <summary>
        /// Raised when the tile content is exchanged for other content. In this case an animation is started to show a nice transition between the old and the new content.
        /// </summary>
        /// <param name="oldContent"></param>
        /// <param name="newContent"></param>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            if (oldContent == null)
            {
                return;
            }

            ContentPresenter oldPresenter = this.GetTemplateChild("oldContentPresenter") as ContentPresenter;
            if (oldPresenter == null)
            {
                return;
            }

            oldPresenter.Content = oldContent;
            ContentPresenter newPresenter = this.GetTemplateChild("contentPresenter") as ContentPresenter;

            if (newPresenter == null)
            {
                return;
            }

            AnimateContentChange(newPresenter, -newPresenter.ActualHeight, 0);
            AnimateContentChange(oldPresenter, 0, oldPresenter.ActualHeight);
        }

        /// <summary>
        /// Performs an animation between the old and the new presenter.
        /// </summary>
        /// <param name="contentPresenter">The content presenter for the content that should be animated.</param>
        /// <param name="from">The point from which the animation should start.</param>
        /// <param name="to">The point where the animation should end.</param>
        private static void AnimateContentChange(ContentPresenter contentPresenter, double from, double to)
        {
            contentPresenter.RenderTransform = new TranslateTransform { X = 0, Y = from };

            var clipGeometry = new RectangleGeometry(
               new Rect(0, 0, contentPresenter.ActualWidth, contentPresenter.ActualHeight));

            contentPresenter.Clip = clipGeometry;
            TranslateTransform clipTransform = new TranslateTransform();
            clipGeometry.Transform = clipTransform;

            Storyboard storyboard = new Storyboard();
            DoubleAnimation aniFirst = new DoubleAnimation();
            DoubleAnimation aniSecond = new DoubleAnimation();
            aniSecond.From = Math.Abs(from);
            aniSecond.To = -contentPresenter.ActualHeight - from;
            aniFirst.To = to;
            aniFirst.Duration = new Duration(TimeSpan.FromSeconds(1));
            aniSecond.Duration = new Duration(TimeSpan.FromSeconds(1));
            storyboard.Children.Add(aniFirst);
            storyboard.Children.Add(aniSecond);

            Storyboard.SetTarget(aniFirst, contentPresenter.RenderTransform);
            Storyboard.SetTargetProperty(aniFirst, new PropertyPath(TranslateTransform.YProperty));
            Storyboard.SetTarget(aniSecond, clipTransform);
            Storyboard.SetTargetProperty(aniSecond, new PropertyPath(TranslateTransform.YProperty));
            aniFirst.EasingFunction = new QuinticEase() { EasingMode = EasingMode.EaseOut };
            aniSecond.EasingFunction = new QuinticEase() { EasingMode = EasingMode.EaseOut };

            contentPresenter.RenderTransform.BeginAnimation(TranslateTransform.YProperty, aniFirst);
            contentPresenter.Clip.Transform.BeginAnimation(TranslateTransform.YProperty, aniSecond);
        }
    }
}
