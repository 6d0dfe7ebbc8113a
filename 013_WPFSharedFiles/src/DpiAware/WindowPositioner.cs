using System;
using ObsaDex.Win32;
using System.Runtime.InteropServices;

namespace WPFSharedFiles.DpiAware
{
   /// <summary>
   /// This class allows the calling class to position an unmaximized window in the center of the current monitor, in a DPI aware manner.
   /// <br/><br/>
   /// - The window being centered is the top parent window (no transient/owner windows are allowed, they will have to do their own DpiAware calcluations)
   /// - It only works on the window for this instance (no cascading movement of transient/owner windows occurs)
   /// - The client class passes in the parent window's hwnd and this method does the calculations, and if successful, it also moves the parent window to the new
   /// DPI compensated location, results are returned to the calling class for debugging.
   /// </summary>
   public class WindowPositioner : IWindowPositioner
   {
      // MDT_EFFECTIVE_DPI
      private const int MdtEffectiveDpi = 0;

      // SWP_NOSIZE (0x0001) | SWP_NOZORDER (0x0004) | SWP_NOACTIVATE (0x0010)
      private const int SetWindowPosFlags = 21;

      /// <summary>
      /// All native calls go through this interface so the positioning logic can be exercised
      /// without a real window.
      /// </summary>
      private readonly INativeMethodsWrapper _nativeMethodsWrapper;

      /// <summary>
      /// WindowPositioner constructor. Takes in an instance of NativeMethodsWrapper (Inject with UNITY)
      /// </summary>
      /// <param name="nativeMethodsWrapper"></param>
      /// <exception cref="ArgumentNullException"></exception>
      public WindowPositioner(INativeMethodsWrapper nativeMethodsWrapper)
      {
         if (nativeMethodsWrapper == null)
         {
            throw new ArgumentNullException("nativeMethodsWrapper");
         }

         _nativeMethodsWrapper = nativeMethodsWrapper; // Store in the member variable (with underscore) that other methods use
      }

      /// <summary>
      /// Performs a DPI aware calculation on a window to place it in the exact center of the monitor,
      /// and then updates the window's location to that point.
      /// </summary>
      /// <param name="hwnd">The passed in window's handle will be used as the starting point for any position calculations</param>
      /// <returns>True for success</returns>
      public bool CenterWindowOnScreenWithMouse(IntPtr hwnd)
      {
         // A null handle fails early rather than being passed to the native calls.
         if (hwnd == IntPtr.Zero)
         {
            return false;
         }

         //====================================================================================
         // The monitorRect and workingRect below are the monitor's and its working screen areas.
         //====================================================================================

         //*******************************************
         //*  monitor rect                           *
         //*  **************************************   *
         //*  *   working area rect                *   *
         //*  *                                    *   *
         //*  *                                    *   *
         //*  *                                    *   *
         //*  *                                    *   *
         //*  *                                    *   *
         //*  **************************************   *
         //*                                           *
         //*******************************************
         //Note: This is all in the PLAY-PIXEL (PPX) COORDINATE SYSTEM for this particular monitor.
         //      It will differ depending on the monitor the window is <mostly> on.

         // Setup a variable that will store the window's rectangle.
         // IMPORTANT: The output from this function call returns the Window Rectangle in DIP coords. Do not confuse with the rest of the calculations that deal in PPX Coordinates.
         bool rStatus;
         // Only Width and Height from this rectangle are used; its position is ignored because the
         // window is recentred.
         if (!_nativeMethodsWrapper.GetWindowRect(hwnd, out RECT windowRect))
         {
            return rStatus = false;
         }

         //==============================================================================
         // Gets the current mouse location (Device Independent Coordinates DIPs)
         //==============================================================================
         // https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-getcursorpos
         // https://learn.microsoft.com/en-us/dotnet/desktop/winforms/high-dpi-support-in-windows-forms
         // https://learn.microsoft.com/en-us/dotnet/desktop/winforms/high-dpi-support-in-windows-forms?view=netframeworkdesktop-4.8&redirectedfrom=MSDN#dpi-unaware-examples
         // https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-setprocessdpiawareness
         // 'GetCursorPos' maps to DIP coordinates in DPI_UNAWARE systems. This call is NOT DPI-aware.
         // All other methods mentioned in this function use PPX (physical / play-pixel) coordinates).
         // !!! IMPORTANT: FUTURE MAINTAINERS !!! If the coordinate system of screenRect changes, you will need to change where in the algorithm this point is captured so the point is in the
         // same coordinate system as the algorithm.
         if (!_nativeMethodsWrapper.GetCursorPos(out POINT mousePoint))
         {
            // The monitor is chosen by the cursor, not by where the window currently sits.
            return rStatus = false;
         }

         // MonitorFromPoint function determines which monitor the supplied point is located within.
         // https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-monitorfrompoint
         IntPtr monitor = _nativeMethodsWrapper.MonitorFromPoint(mousePoint, MonitorOptions.MONITOR_DEFAULTTONEAREST);

         // Now use the monitor handle to retireve information the monitor we are interested in using.
         // https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-getmonitorinfoa
         // https://learn.microsoft.com/en-us/windows/win32/api/winuser/ns-winuser-monitorinfoa
         // NOTE: all work done after this call has to be done in the desktop's *native display coordinate system* (play pixels (PPX) coordinates.
         // GetMonitorInfo will return a MONITORINFO struct filled in with the coordinates of the monitor in question the rcWork member gives us (the realtive monitor's) working area (no tasbars)
         var monitorInfo = new MONITORINFO
         {
            cbSize = Marshal.SizeOf(new MONITORINFO())
         };
         if (!_nativeMethodsWrapper.GetMonitorInfo(monitor, ref monitorInfo))
         {
            // Without a valid rcWork the centre cannot be computed, so the window is left where it
            // is.
            return rStatus = false;
         }

         // Find the DPI value of the window.
         uint winDpi = _nativeMethodsWrapper.GetDpiForWindow(hwnd);

         // Gets the effective DPI of the monitor.
         if (_nativeMethodsWrapper.GetDpiForMonitor(monitor, MdtEffectiveDpi, out uint monDpiX, out uint _) != 0)
         {
            // A non-zero HRESULT means no usable DPI; only the X DPI is kept, as horizontal and
            // vertical DPI are taken to be equal.
            return rStatus = false;
         }

         //Calculate values of the window, we'll use mostly width (x) and the height (y)
         int newWindowW = windowRect.Width;
         // Without this rescaling, a window moving between monitors with different DPI would be
         // centred using its old size and land off-centre.
         int newWindowH = windowRect.Height;

         // Convert these values by multiplying by the monitor's DPI / the window's DPI
         // This allows us to convert the other calculations to match the same DPI as the current monitor.
         if (winDpi != monDpiX)
         {
            // Rescales the window's size to the target monitor; for example, a 800x600 window at
            // 96 DPI moving to a 144 DPI monitor becomes 1200x900.
            double indDpiFactor = ((double)monDpiX) / winDpi;
            newWindowW = Convert.ToInt32(newWindowW * indDpiFactor);
            newWindowH = Convert.ToInt32(newWindowH * indDpiFactor);
         }

         //=========================================================================================================
         // Calculation the center of the monitor.
         // These calcs have to be done in the 'playpixel' (ppx) coordinates system (DPI AWARE only values).
         // Reference https://learn.microsoft.com/en-us/windows/win32/api/winuser/ns-winuser-monitorinfo as the rcWork member is what we are relying on as the monitor's working area (no task bars).
         // https://learn.microsoft.com/en-us/windows/win32/api/winuser/ns-winuser-rect - information about the RECT structure.
         //=========================================================================================================

         // Calculate the exact center of the current monitor.
         int xPos = (monitorInfo.rcWork.Left + (monitorInfo.rcWork.Width / 2)) - (newWindowW / 2);
         // Centring uses the work area, so taskbars are excluded; integer division can shift the
         // result by one pixel.
         int yPos = (monitorInfo.rcWork.Top + (monitorInfo.rcWork.Height / 2)) - (newWindowH / 2);

         //=========================================================================================================
         // Now move the window to the new calculated position
         // Reference: https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-setwindowpos
         //=========================================================================================================
         // The window is only moved: its size, Z order and activation state are kept.

         // Note that we cannot resize by changing the x and y .. that will need to be handled by a new rect (and new x,y cords) and passings in those new PPX dimensions.
         rStatus = _nativeMethodsWrapper.SetWindowPos(hwnd, IntPtr.Zero, xPos, yPos, 0, 0, SetWindowPosFlags);
         // The width and height of 0 are ignored because the flags include no-size, no-z-order and
         // no-activate.
         return rStatus;
      }
   }
}
