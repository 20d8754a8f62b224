using System;

namespace NorlaDor.YSR.YSRPrint
{
    class clsChartImg
    {
        /// <summary>
        /// 지정된 차트 컨트롤을 특정 사이즈로 그려 그 이미지를 반환한다.
        /// </summary>
        /// <param name="chart">대상 차트 컨트롤</param>
        /// <param name="chartSize">그려질 사이즈</param>
        /// <returns>image</returns>
        public static System.Drawing.Image GetImageFromChart(SoftwareFX.ChartFX.Chart chart, System.Drawing.Size chartSize)
        {
            // Sizes are in pixels, so chartSize maps one to one onto the metafile frame.
            System.IO.MemoryStream stream = null;
            System.Drawing.Rectangle rect;
            System.Drawing.Imaging.Metafile mf = null;
            System.Drawing.Graphics graphics = null;

            try
            {
                // The stream is kept open while the metafile exists, because the metafile records
                // into it; the caller owns the returned image and must dispose it.
                stream = new System.IO.MemoryStream(); // 메타파일을 저장할 공간을 메모리에 할당한다.
                rect = new System.Drawing.Rectangle(new System.Drawing.Point(),
                                                    chartSize); // 메타파일이 그려질 영역 설정

                // 그림을 그릴 수 있는 그래픽스를 획득한 후
                System.Drawing.Graphics screenGraphics =
                    System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero);

                // 그래픽의 수동 핸들을 구해
                System.IntPtr hdc = screenGraphics.GetHdc();

                // 메타파일을 초기화 한다.
                mf = new System.Drawing.Imaging.Metafile(stream, hdc, rect,
                    System.Drawing.Imaging.MetafileFrameUnit.Pixel);
                
                // The metafile takes its reference resolution from this device context, so the DC
                // is released only after the Metafile constructor has finished with it.
                screenGraphics.ReleaseHdc(hdc);
                screenGraphics.Dispose();
            }
            catch (Exception e)
            {
                if (mf != null) mf.Dispose();
                throw new ApplicationException(
                    "Error initializing the metafile. See InnerException for additional details.",
                    e);
            }

            try
            {
                // Graphics.FromImage on a metafile opens it for recording; the recording is
                // completed when this Graphics is disposed, so the metafile must not be returned
                // or used before then.
                graphics = System.Drawing.Graphics.FromImage(mf);
                if (mf == null)
                {
                    throw new ApplicationException("Error obtaining Graphics from metafile.");
                }

                // 원래의 차트 사이즈를 임시 보관한다.
                System.Drawing.Size ChartSize = ((System.Windows.Forms.Control)chart).Size;

                // 설정된 사이즈로 차트 컨트롤을 임시 설정한다.
                ((System.Windows.Forms.Control)chart).Size = rect.Size;

                // 위에서 GDI+ 의 그래픽으로 초기화된 메타파일로 향한 그래픽스 객체에 차트 컨트롤을 그린다.
                chart.Paint(graphics, rect, SoftwareFX.ChartFX.PaintFlags.NoBlanking);

                // 차트의 크기를 다시 원래대로 되돌린다.
                ((System.Windows.Forms.Control)chart).Size = ChartSize;
                graphics.Dispose();

                // 메타파일을 리턴한다.
                return mf;
            }
            catch (Exception e)
            {
                if (graphics != null) graphics.Dispose();
                throw new ApplicationException(
                    "Error painting the chart control. See InnerException for additional details.",
                    e);
            }
        }
    }
}
