/*
 * Builds GDI+ matrices that map a y-up logical world onto a y-down window client area, with three
 * overloads of CreateMartix. Each one scales uniformly so the whole world fits, translates a
 * chosen world point onto a window anchor, mirrors Y about that anchor's row, and finally rotates
 * about the anchor. All steps use MatrixOrder.Append, so they apply to points in the order they
 * are written.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using TALDANEX.Types;


namespace TALDANEX.Utilities
{
    public class MakeMatrix
    {

        public static Matrix CreateMartix(float windowW, float windowH, float worldW, float worldH, Angle angle, PointF CenterPoint)
        {
            Matrix main_matrix = new Matrix();
            // The larger world-to-window ratio wins, so both axes fit. For example, a 400x400
            // world in an 800x600 window gives max(0.5, 0.667) = 0.667, so zoomXY = 1.5. A world
            // of zero width and height makes zoomXY infinite.
            float zoomXY = 1 / Math.Max(worldW / windowW, worldH / windowH); //根据世界和窗口宽高比确定放大倍数

            main_matrix.Scale(zoomXY, zoomXY, MatrixOrder.Append);

            //计算世界中心平移到窗口中心状态下矩阵的平移变量；
            float a = windowW / 2; // the center X of client region 窗口中心点x坐标
            float b = windowH / 2; // the center Y of client region 窗口中心点Y坐标

            // After this translation a world point P lands at a + (P - CenterPoint) * zoomXY, so
            // CenterPoint lands on the window centre.
            float txx = a - CenterPoint.X * zoomXY; //这就是translate参数的求法
            float tyy = b - CenterPoint.Y * zoomXY;
            main_matrix.Translate(txx, tyy, MatrixOrder.Append);

            //翻转
            main_matrix.Scale(1, -1, MatrixOrder.Append);
            // The Y mirror followed by a shift of 2b maps y to 2b - y. This makes Y grow upward
            // while leaving row b, where the centre sits, unchanged.
            main_matrix.Translate(0, 2 * b, MatrixOrder.Append);
            // Degrees are negated because GDI+ angles turn clockwise in y-down device space. The
            // negation makes a positive Angle turn the world counterclockwise on screen.
            main_matrix.RotateAt(-(float)(angle.Radians * 180 / Math.PI), new PointF(a, b), MatrixOrder.Append);

            return main_matrix;
        }

        /// <summary>
        /// 生成映射矩阵
        /// </summary>
        /// <param name="windowW">窗口客户区宽度</param>
        /// <param name="windowH">窗口客户区高度</param>
        /// <param name="worldW">逻辑世界宽度</param>
        /// <param name="worldH">逻辑世界高度</param>
        /// <param name="angle">世界相对窗口的偏角：逆时针为正，顺时针为负</param>
        /// <param name="CenterPoint">逻辑世界坐标中心</param>
        /// <param name="MarginLeft">Window左边距</param>
        /// <param name="MarginRight">Window右边距</param>
        /// <param name="MarginTop">Window顶边距</param>
        /// <param name="MarginBottom">Window底边距</param>
        /// <returns></returns>
        public static Matrix CreateMartix(float windowW, float windowH, float worldW, float worldH, Angle angle, PointF CenterPoint, float MarginLeft, float MarginRight, float MarginTop, float MarginBottom)
        {
            //世界左上角坐标
            float worldX = CenterPoint.X - worldW / 2;
            // Y grows upward in the world, so adding half the height gives the top edge.
            float worldY = CenterPoint.Y + worldH / 2;
            Matrix main_matrix = new Matrix();
            // Only the area inside the margins is used to fit the world.
            float zoomXY = 1 / Math.Max(worldW / (windowW - MarginLeft - MarginRight), worldH / (windowH - MarginTop - MarginBottom)); //根据世界和窗口宽高比确定放大倍数

            main_matrix.Scale(zoomXY, zoomXY, MatrixOrder.Append);

            float a = MarginLeft;   //w左上角的位置
            float b = windowH - MarginBottom;

            float txx = a - worldX * zoomXY; //这就是translate参数的求法
            float tyy = b - worldY * zoomXY;
            float margin = MarginTop - MarginBottom;
            main_matrix.Translate(txx, tyy, MatrixOrder.Append);

            //翻转
            main_matrix.Scale(1, -1, MatrixOrder.Append);
            // This is a trace of the world's top-left corner. It is translated to (MarginLeft,
            // windowH - MarginBottom), and the flip then moves its y to MarginTop.
            main_matrix.Translate(0, windowH + margin, MatrixOrder.Append);
            // The pivot is (MarginLeft, windowH - MarginBottom), the point computed before the
            // flip.
            main_matrix.RotateAt(-(float)(angle.Radians * 180 / Math.PI), new PointF(a, b), MatrixOrder.Append);

            return main_matrix;
        }

        /// <summary>
        /// 创建一个逻辑世界与输出窗口的映射关系
        /// </summary>
        /// <param name="windowW">客户窗口宽度</param>
        /// <param name="windowH">客户窗口高度</param>
        /// <param name="worldW">逻辑世界宽度</param>
        /// <param name="worldH">逻辑世界高度</param>
        /// <param name="angle">世界相对窗口的偏角：逆时针为正，顺时针为负</param>
        /// <param name="WldPoint">逻辑世界坐标中心</param>
        /// <param name="WndPoint">窗口中心</param>
        /// <returns>映射矩阵</returns>
        public static Matrix CreateMartix(float windowW, float windowH, float worldW, float worldH, Angle angle, PointF WldPoint, PointF WndPoint)
        {
            Matrix main_matrix = new Matrix();
            float zoomXY = 1 / Math.Max(worldW / windowW, worldH / windowH);

            main_matrix.Scale(zoomXY, zoomXY, MatrixOrder.Append);

            float a = WndPoint.X;
            float b = WndPoint.Y;

            // WldPoint is mapped onto WndPoint instead of onto the window centre.
            float txx = a - WldPoint.X * zoomXY;
            float tyy = b - WldPoint.Y * zoomXY;
            main_matrix.Translate(txx, tyy, MatrixOrder.Append);

            //翻转
            main_matrix.Scale(1, -1, MatrixOrder.Append);
            // The mirror keeps row WndPoint.Y fixed, so WldPoint stays on WndPoint.
            main_matrix.Translate(0, 2 * b, MatrixOrder.Append);

            main_matrix.RotateAt(-(float)(angle.Radians * 180 / Math.PI), new PointF(a, b), MatrixOrder.Append);

            return main_matrix;
        }
    }
}
