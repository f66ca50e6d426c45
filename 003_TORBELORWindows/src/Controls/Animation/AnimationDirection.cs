/*
 * Which way an animation runs: In brings its target into view, Out takes it away.
 */
namespace TORBELOR.Windows.Controls.Animation
{
	public enum AnimationDirection
	{
		In,
		Out
	}
}
