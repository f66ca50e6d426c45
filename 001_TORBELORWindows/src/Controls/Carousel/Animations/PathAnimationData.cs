/*
 * Holds one item's start and end path fractions, fixed at construction; animations store it per
 * element and interpolate between the two.
 */
using System;

namespace TORBELOR.Windows.Controls.Carousel.Animations
{
  /// <summary>
  /// Represents the animation data for a single item used by a <see cref="PathAnimation"/> instance.
  /// </summary>
  internal class PathAnimationData
  {
    private readonly double animationStartFraction;
    private readonly double animationEndFraction;

    public double AnimationStartFraction
    {
      get { return animationStartFraction; }
    }

    public double AnimationEndFraction
    {
      get { return animationEndFraction; }
    }

    /// <summary>
    /// The end fraction comes first in the argument list, and only the start fraction is checked,
    /// so a negative end is accepted.
    /// </summary>
    public PathAnimationData(double animationEndFraction, double animationStartFraction)
    {
      if (animationStartFraction < 0)
      {
        throw new ArgumentException("Fraction cannot be less than zero", "animationStartFraction");
      }

      this.animationEndFraction = animationEndFraction;
      this.animationStartFraction = animationStartFraction;
    }
  }
}
