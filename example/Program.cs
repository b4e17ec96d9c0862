using System;
using System.Globalization;
using System.Linq;
using telmeren.Math.IsoBars;
using telmeren.Math.Numerics.CurveFit;
using telmeren.Math.Numerics.Interpolation;

// Fits a line to measured points, interpolates between them and traces the contour lines of a small grid.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

double[] x = { 1, 2, 3, 4 };
double[] y = { 3.1, 4.9, 7.2, 8.8 };
LinearFit.Fit(x, y, out double a, out double b);
Console.WriteLine($"Line fit: y = {a:0.###} x + {b:0.###}");

var interp = new Interp1(x, y);
Console.WriteLine($"Linear interpolation at x = 2.5: {interp.Evaluate(2.5):0.###}");

var grid = new double[,] { { 0, 0, 0, 0 }, { 0, 2, 2, 0 }, { 0, 2, 2, 0 }, { 0, 0, 0, 0 } };
foreach (var isobar in Isobar.CreateIsobars(grid))
{
    string points = string.Join(" ", isobar.Points.Select(p => $"({p.Location.X:0.##}, {p.Location.Y:0.##})"));
    Console.WriteLine($"Isobar {isobar.Value} ({(isobar.IsClosed ? "closed" : "open")}): {points}");
}
