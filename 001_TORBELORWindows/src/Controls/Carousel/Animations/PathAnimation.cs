using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using TORBELOR.Windows.Controls.Carousel.State;

namespace TORBELOR.Windows.Controls.Carousel.Animations
{
  /// <summary>
  /// Represents a base class for all classes used to support <see cref="RadCarouselPanel"/> animations.
  /// </summary>
  internal abstract class PathAnimation
  {
    /// <summary>
    /// The default duration of all path animations, measured in ticks.
    /// </summary>
    protected const int DefaultDurationInTicks = 3000000;

    /// <summary>
    /// Related to the <see cref="Duration"/> property.
    /// </summary>
    private TimeSpan duration;

    /// <summary>
    /// Related to the <see cref="LastRender"/> property.
    /// </summary>
    private TimeSpan lastRender;

    /// <summary>
    /// Related to the <see cref="TotalRunningTime"/> property.
    /// </summary>
    private TimeSpan totalRunningTime;

    private PathAnimationState state;

    /// <summary>
    /// Related to the <see cref="Offset"/> property.
    /// </summary>
    private Point offset;

    /// <summary>
    /// Related to the <see cref="AnimationPath"/> property.
    /// </summary>
    private CarouselPath animationPath;

    private bool isInitialized;

    /// <summary>
    /// Initializes a new instance of the <see cref="PathAnimation"/> class
    /// using the specified states and behavior.
    /// </summary>
    /// <param name="currentState">The starting state.</param>
    /// <param name="endState">The ending state.</param>
    /// <param name="behavior">The behavior used to create path state data.</param>
    public PathAnimation(CarouselStateData currentState, CarouselStateData endState, PathStateBehavior behavior)
    {
      this.InitialState = currentState;
      this.TargetState = endState;
      this.duration = new TimeSpan(DefaultDurationInTicks);
      this.lastRender = new TimeSpan(0, 0, 0);
      this.totalRunningTime = new TimeSpan(0, 0, 0);
      this.state = PathAnimationState.NotStarted;
      this.offset = new Point(0, 0);
      this.ItemsToAnimate = new List<CarouselItemPlaceholder>();
      this.Behavior = behavior;
      this.InitialPathState = this.Behavior.GetPathStateForData(currentState).ToList();
      this.TargetPathState = this.Behavior.GetPathStateForData(endState).ToList();
      this.PathEntryFraction = 0.0;
      this.PathExitFraction = 1.0;
    }

    /// <summary>
    /// Gets or sets the start state the animation needs to animate from.
    /// </summary>
    protected CarouselStateData InitialState
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets or sets the end state to be animated to.
    /// </summary>
    protected CarouselStateData TargetState
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets a value indicating the behavior used to determine the path state.
    /// </summary>
    protected PathStateBehavior Behavior
    {
      get;
      private set;
    }

    /// <summary>
    /// A list containing the items registered for animation.
    /// </summary>
    protected IList<CarouselItemPlaceholder> ItemsToAnimate
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets the initial path state.
    /// </summary>
    /// <value>The initial path state.</value>
    protected List<CarouselItemPlaceholder> InitialPathState
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets the end path state.
    /// </summary>
    /// <value>The end path state.</value>
    protected List<CarouselItemPlaceholder> TargetPathState
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets or sets the default value of the <see cref="PathFraction"/> used for entering the path.
    /// </summary>
    /// <value>The path entry fraction.</value>
    protected double PathEntryFraction
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the default value of the <see cref="PathFraction"/> used for leaving the path.
    /// </summary>
    /// <value>The path exit fraction.</value>
    protected double PathExitFraction
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the duration of the <see cref="PathAnimation"/>.
    /// If the animation has already been started and the new duration has arrived,
    /// the animation is ended and its State is set to Finished.
    /// </summary>
    public TimeSpan Duration
    {
      get
      {
        return this.duration;
      }

      set
      {
        this.duration = value;
        if (this.duration <= this.totalRunningTime && this.state == PathAnimationState.Started)
        {
          this.EndAnimation();
          this.state = PathAnimationState.Finished;
        }
      }
    }

    /// <summary>
    /// Gets the time of the last update.
    /// </summary>
    public TimeSpan LastRender
    {
      get
      {
        return this.lastRender;
      }

      protected set
      {
        this.lastRender = value;
      }
    }

    /// <summary>
    /// Gets the total running time of the animation in ticks.
    /// </summary>
    public TimeSpan TotalRunningTime
    {
      get
      {
        return this.totalRunningTime;
      }

      protected set
      {
        this.totalRunningTime = value;
      }
    }

    /// <summary>
    /// Gets the state of the animation.
    /// </summary>
    public PathAnimationState State
    {
      get
      {
        return this.state;
      }

      protected set
      {
        this.state = value;
      }
    }

    /// <summary>
    /// Gets or sets the visual path.
    /// </summary>
    /// <value>The visual path.</value>
    public CarouselPath AnimationPath
    {
      get
      {
        return this.animationPath;
      }

      protected set
      {
        this.animationPath = value;
      }
    }

    /// <summary>
    /// Gets or sets the offset.
    /// The offset is used to move the entire RadCarouselPanel while it's animating.
    /// </summary>
    public Point Offset
    {
      get
      {
        return this.offset;
      }

      set
      {
        this.offset = value;
      }
    }

    /// <summary>
    /// Gets a value indicating whether the animation has been initialized.
    /// </summary>
    public bool IsInitialized
    {
      get { return this.isInitialized; }
    }

    /// <summary>
    /// Calculates the new position for the specified element using the given path.
    /// </summary>
    /// <param name="item">The element to calculate position for.</param>
    /// <param name="animationPath">The path used in calculations.</param>
    /// <returns>
    /// A <see cref="MatrixTransform"/> for moving the given element.
    /// </returns>
    /// <exception cref="ArgumentNullException">Thrown if <paramref name="item"/> is <c>null</c> -or- <paramref name="animationPath"/> is <c>null</c>.</exception>
    public static MatrixTransform RecalculateItemPosition(UIElement item, CarouselPath animationPath)
    {
      if (item == null)
      {
        throw new ArgumentNullException("item");
      }

      if (animationPath == null)
      {
        throw new ArgumentNullException("animationPath");
      }

      Matrix itemTransform = Matrix.Identity;
      Point newPos = CalculateNewPosition(item, animationPath);

      itemTransform.Translate(newPos.X, newPos.Y);
      CenterItemOnPath(item, ref itemTransform);

      return new MatrixTransform(itemTransform);
    }

    /// <summary>
    /// Initializes the specified animation using the specified path.
    /// Also calls the <see cref="Initialize()"/> hook method, which could be overriden in derived classes.
    /// </summary>
    /// <param name="path">The animation path.</param>
    public void Initialize(CarouselPath path)
    {
      if (path == null)
      {
        throw new ArgumentNullException("path");
      }

      this.animationPath = path;

      this.Initialize();

      this.isInitialized = true;
    }

    /// <summary>
    /// Gets the percentage the animation has been completed.
    /// </summary>
    /// <returns>The percentage of the overall animation that has been completed.</returns>
    /// <example>
    ///   <para>If the animation has completed 0.10% and has to complete 1.00%,</para>
    ///   <para>this method returns 0.10.</para>
    /// </example>
    public double GetPercentageDone()
    {
      return this.totalRunningTime.TotalSeconds / duration.TotalSeconds;
    }

    /// <summary>
    /// Gets the time left for this animation instance to complete.
    /// </summary>
    /// <returns>
    /// A <see cref="TimeSpan"/>
    /// that is the difference between <see cref="Duration"/> and the time that has passed.
    /// </returns>
    public TimeSpan GetTimeLeft()
    {
      if (duration <= totalRunningTime)
      {
        return TimeSpan.Zero;
      }

      return duration.Subtract(totalRunningTime);
    }

    /// <summary>
    /// Instantly shows all the pending items and ends their respective animations.
    /// </summary>
    public virtual void EndAnimation()
    {
      foreach (var item in this.ItemsToAnimate)
      {
        PathAnimationData animationData = RadCarouselPanel.GetPathAnimationData(item.VisualElement);
        RadCarouselPanel.SetPathFraction(item.VisualElement, animationData.AnimationEndFraction);
        this.UpdateItemTransforms(item.VisualElement);
      }
    }

    /// <summary>
    /// Begins an animation at the specified beginTime.
    /// </summary>
    /// <param name="beginTime">The initializing time of this animation instance.</param>
    /// <exception cref="InvalidOperationException">Thrown when <see cref="Initialize"/> has not been called.</exception>
    public virtual void BeginAnimation(TimeSpan beginTime)
    { 
      if (!isInitialized)
      {
        throw new InvalidOperationException("Animation is not initialized.");
      }

      if (state != PathAnimationState.NotStarted)
      {
        throw new InvalidOperationException("Animation has already been started.");
      }

      this.lastRender = beginTime;
      this.state = PathAnimationState.Started;
    }

    /// <summary>
    /// Updates all animated items according to the elapsed time since the last update.
    /// </summary>
    /// <param name="currentTime">
    /// The current time to be considered as running time for the path animation instance.
    /// </param>
    public void Update(TimeSpan currentTime)
    {
      if (state != PathAnimationState.Started)
      {
        return;
      }

      totalRunningTime = totalRunningTime.Add(currentTime.Subtract(lastRender));
      lastRender = currentTime;

      if (totalRunningTime >= this.duration)
      {
        this.EndAnimation();
        this.state = PathAnimationState.Finished;
      }
      else
      {
        double animationPercentageDone = GetPercentageDone();
        Animate(animationPercentageDone);
      }
    }

    /// <summary>
    /// Determines if the other animation can be inverted.
    /// </summary>
    /// <param name="animation">Another animation.</param>
    /// <returns>True if the other animation represents the opposite of this animation, otherwise false.</returns>
    public virtual bool IsOpposite(PathAnimation animation)
    {
      return false;
    }

    /// <summary>
    /// Reverses all path fraction values in the internal collection of pending items.
    /// </summary>
    public abstract void Reverse();

    /// <summary>
    /// Gets the animation data for an item during the animation.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <param name="isInOld">if set to <c>true</c> [is in old].</param>
    /// <param name="isInNew">if set to <c>true</c> [is in new].</param>
    /// <returns>The data needed to animate the specified item.</returns>
    public virtual PathAnimationData GetAnimationDataForItem(CarouselItemPlaceholder item, bool isInOld, bool isInNew)
    {
      double oldItemFraction = isInOld ? this.AnimationPath.GetVisibleControlPoint((this.InitialPathState.Count - this.InitialPathState.IndexOf(item)) - 1).PathFraction : this.PathEntryFraction;
      double newItemFraction = isInNew ? this.AnimationPath.GetVisibleControlPoint((this.TargetPathState.Count - this.TargetPathState.IndexOf(item)) - 1).PathFraction : this.PathExitFraction;

      return new PathAnimationData(newItemFraction, oldItemFraction);
    }

    /// <summary>
    /// Prepares the items for animation.
    /// </summary>
    /// <param name="elements">The elements.</param>
    public virtual void PrepareItemsForAnimation(IEnumerable<CarouselItemPlaceholder> elements)
    {
      List<CarouselItemPlaceholder> initialState = this.InitialPathState.ToList();
      List<CarouselItemPlaceholder> newState = this.TargetPathState.ToList();

      foreach (CarouselItemPlaceholder item in elements)
      {
        if (item.VisualElement != null)
        {
          item.VisualElement.RenderTransformOrigin = new Point(0.5, 0.5);

          bool isInOld = initialState.Contains(item);
          bool isInNew = newState.Contains(item);

          if (isInOld || isInNew)
          {
            this.ItemsToAnimate.Add(item);
            PathAnimationData data = this.GetAnimationDataForItem(item, isInOld, isInNew);
            RadCarouselPanel.SetPathAnimationData(item.VisualElement, data);
          }
        }
      }
    }

    /// <summary>
    /// Updates PathFraction property for a single item based on current progress of animation.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <param name="animationPercentageDone">Defines current progress of animation.</param>
    protected static void UpdateItemPathFraction(UIElement item, double animationPercentageDone)
    {
      PathAnimationData animationData = RadCarouselPanel.GetPathAnimationData(item);

      double visiblePath = animationData.AnimationEndFraction - animationData.AnimationStartFraction;
      double newFraction = animationData.AnimationStartFraction + visiblePath * animationPercentageDone;
      RadCarouselPanel.SetPathFraction(item, newFraction);
    }

    /// <summary>
    /// Sets the animation data for the item.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <param name="startPathFraction">The start fraction - current.</param>
    /// <param name="endPathFraction">The end fraction.</param>
    protected static void SetAnimationData(UIElement item, double startPathFraction, double endPathFraction)
    {
      PathAnimationData pathAnimationData = new PathAnimationData(endPathFraction, startPathFraction);
      RadCarouselPanel.SetPathAnimationData(item, pathAnimationData);
    }

    /// <summary>
    /// Instantly shows all the pending items and ends their respective animations.
    /// </summary>
    protected static void EndAnimation(List<ChildIndexPair> collection, CarouselPath animationPath)
    {
      foreach (ChildIndexPair item in collection)
      {
        PathAnimationData animationData = RadCarouselPanel.GetPathAnimationData(item.Child);
        RadCarouselPanel.SetPathFraction(item.Child, animationData.AnimationEndFraction);
        item.Child.RenderTransform = PathAnimation.RecalculateItemPosition(item.Child, animationPath);
      }
    }

    /// <summary>
    /// Reverses the animation data.
    /// </summary>
    /// <param name="collection">The collection.</param>
    protected static void ReverseAnimationData(IEnumerable<CarouselItemPlaceholder> collection)
    {
      foreach (var item in collection)
      {
        PathAnimationData animationData = RadCarouselPanel.GetPathAnimationData(item.VisualElement);
        PathAnimationData newData = new PathAnimationData(animationData.AnimationStartFraction, animationData.AnimationEndFraction);
        RadCarouselPanel.SetPathAnimationData(item.VisualElement, newData);
      }
    }

    /// <summary>
    /// This implementation recalculates the specified item's render transformations
    /// and applies the resulting matrix translated by the specified <see cref="Offset"/>.
    /// </summary>
    /// <param name="item">The item which will be recalculated.</param>
    protected void UpdateItemTransforms(UIElement item)
    {
      Matrix itemMatrix = PathAnimation.RecalculateItemPosition(item, this.AnimationPath).Matrix;

      itemMatrix.Translate(this.offset.X, this.offset.Y);

      item.RenderTransform = new MatrixTransform(itemMatrix);
    }

    /// <summary>
    /// Initializes the specified animation using the specified path.
    /// </summary>
    protected virtual void Initialize()
    {
    }

    /// <summary>
    /// This method moves each item contained in <see cref="ItemsToAnimate"/>
    /// according to the specified percentage of animation to be made. This implementation calls the <see cref="UpdateItemPathFraction"/> and
    /// the <see cref="UpdateItemTransforms"/> methods.
    /// </summary>
    /// <param name="percentageDone">The percentage of the animation done so far.</param>
    protected virtual void Animate(double percentageDone)
    {
      foreach (CarouselItemPlaceholder item in this.ItemsToAnimate)
      {
        UpdateItemPathFraction(item.VisualElement, percentageDone);
        this.UpdateItemTransforms(item.VisualElement);
      }
    }

    /// <summary>
    /// Calculates the new position for the specified element using the given path.
    /// </summary>
    /// <param name="item">The element to calculate position for.</param>
    /// <param name="path">The path used in calculations.</param>
    /// <returns>The point on the path for the given element.</returns>
    private static Point CalculateNewPosition(UIElement item, CarouselPath path)
    {
      double pathTraveler = RadCarouselPanel.GetPathFraction(item);
      Point position;
      Point tangent;

      path.Geometry.GetPointAtFractionLength(pathTraveler, out position, out tangent);
      return position;
    }

    private static void CenterItemOnPath(UIElement item, ref Matrix itemTransform)
    {
      Size size = item.RenderSize;
      itemTransform.Translate((-size.Width / 2), (-size.Height / 2));
    }
  }
}
