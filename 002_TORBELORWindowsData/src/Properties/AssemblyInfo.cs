// Lets the tests reach the data layer's internal classes (list mirroring, filter functions).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("TORBELOR.Tests")]
