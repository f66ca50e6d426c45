/*
 * Keeps one shared boxed true and one boxed false, so boolean values handed over as object reuse
 * the same two objects instead of allocating a new box each time.
 */
using System;
namespace TORBELOR.Windows.Controls
{ 
	/// <summary>
	/// This class defines static references to the box object values used 
	/// in the FrameworkPropertyMetadata classes for default values, etc.
	/// </summary>
	internal static class BooleanBoxes
	{
        /// <summary> 
        /// This is a reference to the box for the boolean constant TRUE. 
        /// </summary> 
        public static Object TrueBox { get { return _trueBox; } set { _trueBox = value; } }

        /// <summary> 
        /// This is a reference to the box for the boolean constant FALSE. 
        /// </summary> 
        public static Object FalseBox { get { return _falseBox; } set { _falseBox = value; } }

        /// <summary>
        /// Boxed once when the class initializes.
        /// </summary>
        private static Object _trueBox = true;
        private static Object _falseBox = false;

		/// <summary> 
		/// Return the canonical box for the given boolean value. 
		/// </summary> 
		/// <param name="value">The boolean value to box.</param> 
		/// <returns>The box object corresponding to the given boolean value.</returns> 
		internal static Object Box(bool value) 
		{ 
			// Returns whatever the properties hold now, since their setters can replace the boxes.
			if (value)
			{ 
				return TrueBox;
			} 
			else
			{ 
				return FalseBox;
			} 
		}
	}
}
