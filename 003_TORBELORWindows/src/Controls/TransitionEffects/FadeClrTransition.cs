/*
 * A cross-fade run in code: each progress change sets the old element's opacity to 1 minus
 * progress and the new element's opacity to progress.
 */
namespace TORBELOR.Windows.Controls.TransitionEffects
{
    using TORBELOR.Windows.Controls.TransitionControl;

    public class FadeClrTransition : ClrTransition
    {
        protected override void OnProgressChanged(double oldProgress, double newProgress)
        {
            // Either element may be null and is then skipped; for example, progress 0.25 gives the
            // old element 0.75 and the new element 0.25.
            if (Context.OldVisualElement != null) Context.OldVisualElement.Opacity = 1 - newProgress;
            if (Context.CurrentVisualElement != null) Context.CurrentVisualElement.Opacity = newProgress;
        }
    }
}
