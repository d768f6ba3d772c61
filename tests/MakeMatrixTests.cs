/*
 * Checks matrices from MakeMatrix.CreateMartix by pushing single world points through them and
 * comparing the window coordinates they land on.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using TALDANEX.Types;
using TALDANEX.Utilities;
using Xunit;

namespace TALDANEX.Tests
{
    public class MakeMatrixTests
    {
        private static void AssertLands(Matrix matrix, float worldX, float worldY, float windowX, float windowY)
        {
            PointF[] points = { new PointF(worldX, worldY) };
            matrix.TransformPoints(points);
            // Comparing to three decimal places absorbs float rounding from the matrix arithmetic.
            Assert.Equal(windowX, points[0].X, 3);
            Assert.Equal(windowY, points[0].Y, 3);
        }

        [Fact]
        public void WorldCentreLandsOnWindowCentreWithYUpAndTurnsCounterClockwise()
        {
            Matrix matrix = MakeMatrix.CreateMartix(200, 100, 20, 10, new Angle(0), new PointF(0, 0));
            AssertLands(matrix, 0, 0, 100, 50);
            // The scale is 200/20 = 10 per unit, so x 10 gives 100 + 100 = 200 and y 5 gives 50 -
            // 50 = 0, which means world y points up the window.
            AssertLands(matrix, 10, 5, 200, 0);

            Matrix turned = MakeMatrix.CreateMartix(200, 100, 20, 10, new Angle(Math.PI / 2), new PointF(0, 0));
            // A quarter turn counter-clockwise carries (5,0) to (0,5), which then lands at the top
            // centre.
            AssertLands(turned, 5, 0, 100, 0);
        }

        [Fact]
        public void MarginsHoldTheWorldInsideThem()
        {
            Matrix matrix = MakeMatrix.CreateMartix(200, 100, 18, 8, new Angle(0), new PointF(0, 0), 10, 10, 20, 0);
            // The margins leave 180 by 80 pixels for 18 by 8 units, still 10 per unit, with the
            // centre at (100,60).
            AssertLands(matrix, -9, 4, 10, 20);
            AssertLands(matrix, 9, -4, 190, 100);
        }

        [Fact]
        public void WorldPointLandsOnWindowPoint()
        {
            Matrix matrix = MakeMatrix.CreateMartix(200, 100, 20, 10, new Angle(0), new PointF(3, 4), new PointF(50, 60));
            AssertLands(matrix, 3, 4, 50, 60);
            AssertLands(matrix, 4, 4, 60, 60);
        }
    }
}
