/*
 * When loaded, the window makes its WPF render background fully transparent and extends the DWM
 * frame over the whole client area, so the frame shows through everywhere. If DwmApi.dll cannot be
 * loaded, the main window gets a white background instead.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace WaveCallKey
{
  public partial class Window1 : Window
  {
    public Window1() => this.InitializeComponent();

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      try
      {
        IntPtr handle = new WindowInteropHelper(this).Handle;
        HwndSource hwndSource = HwndSource.FromHwnd(handle);
        hwndSource.CompositionTarget.BackgroundColor = Color.FromArgb(0, 0, 0, 0);
        System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(handle);
        float dpiX = graphics.DpiX;
        float dpiY = graphics.DpiY;
        // Margins far larger than the window cover its entire client area.
        NonClientRegionAPI.MARGINS pMarInset = new NonClientRegionAPI.MARGINS()
        {
          cxLeftWidth = 9999,
          cxRightWidth = 9999,
          cyTopHeight = 9999,
          cyBottomHeight = 9999
        };
        NonClientRegionAPI.DwmExtendFrameIntoClientArea(hwndSource.Handle, ref pMarInset);
      }
      catch (DllNotFoundException)
      {
        Application.Current.MainWindow.Background = Brushes.White;
      }
    }
  }
}
