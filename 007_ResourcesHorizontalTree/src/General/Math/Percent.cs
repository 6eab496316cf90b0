/*
 * Computes a percentage of a range and rounds the result up. The float and int overloads widen to
 * double, and the int overload casts the rounded result back.
 */
using System;

namespace Resources.HorizontalTree.General.Math {
    public class Percent {
        public static double Calculate(float Range, float Percent) {
            return Calculate((double)Range, (double)Percent);
        }

        /// <summary>
        /// Divides Range times Percent by 100, then takes the ceiling. For example, Range 250 and
        /// Percent 15 give 37.5, which becomes 38.
        /// </summary>
        public static double Calculate(double Range, double Percent) {
            double val = (Range * Percent) / 100;
            return System.Math.Ceiling(val);
        }

        public static int Calculate(int Range, int Percent) {
            return (int)Calculate((double)Range, (double)Percent);
        }
    }
}
