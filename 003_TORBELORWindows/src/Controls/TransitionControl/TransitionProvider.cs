/*
 * Provides the base type that turns a TransitionContext into a Transition, plus a static registry
 * that maps fixed names to one shared provider instance each. The base class carries a
 * TypeConverter attribute naming TransitionConverter, and the registry's internal lookups let
 * callers test a name and then fetch its provider.
 */
namespace TORBELOR.Windows.Controls.TransitionControl
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using TORBELOR.Windows.Controls.TransitionEffects;

    [System.ComponentModel.TypeConverter(typeof(TransitionConverter))]
    public abstract class TransitionProvider
    {
        /// <summary>
        /// The default ignores the context and returns a new code-driven fade on every call.
        /// </summary>
        public virtual Transition CreateTransition(TransitionContext context)
        {
            return new FadeClrTransition();
        }
    }

    public static class TransitionProviderManager
    {
        /// <summary>
        /// Runs once before the registry is first used; a repeated key here would make Add throw,
        /// which fails the whole type's initialization.
        /// </summary>
        static TransitionProviderManager()
        {
            StandardTransitions = new Dictionary<string, TransitionProvider>();
            StandardTransitions.Add("Fade", new FadeTransition());
            StandardTransitions.Add("FlipWarp", new FlipWarpTransition());
            StandardTransitions.Add("LinearFade", new LinearFadeTransition());
            StandardTransitions.Add("MotionBlurredZoom", new MotionBlurredZoomTransition());
            StandardTransitions.Add("PerspectiveRotation", new PerspectiveRotationTransition());
            StandardTransitions.Add("Pixelate", new PixelateTransition());
            StandardTransitions.Add("Roll", new RollTransition());
            StandardTransitions.Add("SlideAndZoom", new SlideAndZoomTransition());
            StandardTransitions.Add("Wave", new WaveTransition());

            // Copies the keys only after every Add, wrapped read-only so callers cannot alter the
            // name list.
            StandardNames = new ReadOnlyCollection<string>(StandardTransitions.Keys.ToList());
        }

        public static readonly ReadOnlyCollection<string> StandardNames;
        private static readonly Dictionary<string, TransitionProvider> StandardTransitions;

        internal static bool IsStandardName(string stringValue)
        {
            // A null name makes ContainsKey throw ArgumentNullException instead of returning
            // false.
            return StandardTransitions.ContainsKey(stringValue);
        }

        internal static object FromName(string stringValue)
        {
            // Returns the shared instance, not a copy, and throws KeyNotFoundException for an
            // unknown name, so check IsStandardName first.
            return StandardTransitions[stringValue];
        }
    }
}
