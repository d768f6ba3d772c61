/*
 * Prints where sample world points land in a window under matrices from MakeMatrix.CreateMartix: a
 * plain fit, a quarter turn, margins, and one world point pinned to a window point. It then calls
 * the COM helpers in a fixed order: two initialisations on the thread, one safe-array creation,
 * then two CoUninitialize calls so that each initialisation is balanced.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using TALDANEX.Types;
using TALDANEX.Utilities;

namespace TALDANEX.Example
{
    public static class Program
    {
        private static void Show(string title, Matrix matrix, params PointF[] world)
        {
            // TransformPoints overwrites the array in place, so the clone keeps the world
            // coordinates for printing beside each result.
            PointF[] window = (PointF[])world.Clone();
            matrix.TransformPoints(window);
            Console.WriteLine(title);
            for (int i = 0; i < world.Length; i++)
            {
                Console.WriteLine("  world {0} -> window {1}", world[i], window[i]);
            }
        }

        public static void Main()
        {
            PointF[] corners = { new PointF(0, 0), new PointF(-10, 5), new PointF(10, -5) };
            Show("window 200x100, world 20x10 centred on (0,0):",
                MakeMatrix.CreateMartix(200, 100, 20, 10, new Angle(0), new PointF(0, 0)), corners);
            Show("the same, turned 90 degrees counter-clockwise:",
                MakeMatrix.CreateMartix(200, 100, 20, 10, new Angle(Math.PI / 2), new PointF(0, 0)), corners);
            Show("margins left 10, right 10, top 20, bottom 0:",
                MakeMatrix.CreateMartix(200, 100, 20, 10, new Angle(0), new PointF(0, 0), 10, 10, 20, 0), corners);
            Show("world point (3,4) on window point (50,60):",
                MakeMatrix.CreateMartix(200, 100, 20, 10, new Angle(0), new PointF(3, 4), new PointF(50, 60)), new PointF(3, 4), new PointF(4, 4));

            Console.WriteLine("CoInitializeEx: {0}", OleVariantUtils.CoInitializeEx(IntPtr.Zero, COMInitOption.COINIT_APARTMENTTHREADED));
            // The tests expect a repeat call on the same thread to return 1 rather than 0, and it
            // still needs its own CoUninitialize.
            Console.WriteLine("CoInitializeEx again: {0}", OleVariantUtils.CoInitializeEx(IntPtr.Zero, COMInitOption.COINIT_APARTMENTTHREADED));
            object array = OleVariantUtils.CreateSafeArray(OleVarType.varInteger, 0, 4);
            Console.WriteLine("CreateSafeArray(varInteger, 0, 4): {0}", array ?? "null");
            OleVariantUtils.CoUninitialize();
            OleVariantUtils.CoUninitialize();
            Console.WriteLine("CoUninitialize twice: done");
        }
    }
}
