/*
 * Builds Savitzky-Golay weights by least-squares fitting a polynomial over a window of offsets and
 * applies them as a sliding dot product. GenerateCoefficients produces a one-column matrix whose
 * entry k weights the sample at offset k − nLeft. Smooth must be given the same nLeft and nRight
 * so the window lines up with those offsets.
 */
using System;
using System.Collections.Generic;
using MathNet.Numerics.LinearAlgebra;

namespace QUARONIX.CurveFitting
{
    public static class SavitzkyGolayFilter
    {
        /// <summary>
        /// Solves (AᵀA)x = e_desired, where A is the Vandermonde matrix of offsets −nLeft..nRight
        /// and powers 0..order (Math.Pow(0,0) is 1, so the constant column is all ones). It then
        /// evaluates Σ xᵢ·nⁱ at each offset n. Dotting the result with a window gives the fitted
        /// polynomial's coefficient of power desired at the centre, which is the slope when desired
        /// is 1. Example: nLeft = nRight = 1, order 1 and desired 1 give −0.5, 0, 0.5.
        /// </summary>
        public static Matrix<double> GenerateCoefficients(
            uint nLeft, uint nRight, ushort order, int desired)
        {
            Matrix<double> a = Matrix<double>.Build.Dense((int)(nLeft + nRight) + 1, order + 1);
            const int DESIRED = 0;
            for (long row = -(long)nLeft; row <= nRight; row++)
            {
                for (ushort c = 0; c <= order; c++)
                {
                    // Rows are offset by nLeft, so the range from -nLeft starts at row 0.
                    a[(int)(row + nLeft), c] = Math.Pow(row, c);
                }
            }

            Matrix<double> at = a.Transpose();
            Matrix<double> product = at * a;
            Matrix<double> ys0 = Matrix<double>.Build.Dense(order + 1, 1);
            ys0[desired, DESIRED] = 1;
            Matrix<double> ls = product.Solve(ys0);

            List<double> coefficients = new List<double>();
            for (long n = -(long)nLeft; n <= (long)nRight; n++)
            {
                double sum = 0;
                for (ushort i = 0; i <= order; i++)
                {
                    sum += ls[i, DESIRED] * Math.Pow(n, i);
                }

                coefficients.Add(sum);
            }

            List<MathNet.Numerics.LinearAlgebra.Vector<double>> temp =
                new List<MathNet.Numerics.LinearAlgebra.Vector<double>>(new[]
                        {
                            MathNet.Numerics.LinearAlgebra.Vector<double>.Build.Dense(
                                coefficients.ToArray())
                        });
            return Matrix<double>.Build.DenseOfColumns(temp);
        }

        /// <summary>
        /// Positions where a full window does not fit, the first nLeft and the last nRight, stay 0.
        /// For example, length 100 with 16 on each side fills indices 16 to 83.
        /// </summary>
        public static double[] Smooth(double[] raw, Matrix<double> coeffs, uint nLeft, uint nRight)
        {
            double[] filtered = new double[raw.Length];

            double[] data = new double[nLeft + nRight + 1];
            for (ulong n = nLeft; n <= (ulong)(filtered.Length - nRight - 1); n++)
            {
                Array.Copy(raw, (int)(n - nLeft), data, 0, nLeft + nRight + 1);
                Matrix<double> dataMatrix = Matrix<double>.Build.Dense(1, data.Length, data);
                filtered[n] = (dataMatrix * coeffs)[0, 0];
            }

            return filtered;
        }
    }
}
