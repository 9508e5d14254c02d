/*
 * Restores the main window's bounds at startup from the preferences configuration and writes them
 * back on close, using the same four integer keys and a maximized flag. RestorePosition starts
 * from defaults and reads the saved values. It replaces the size and then the location if they
 * fail the virtual-screen checks, passes the result to FormUtilities.PositionWithinScreenBounds,
 * and only then applies maximize. PersistPosition saves the restore bounds when the window is not
 * in its normal state, so a maximized session still brings back the normal-size window.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;

using Intuit.Ctg.Map;
using Intuit.Ctg.Map.UI.WinForm;
using Intuit.Ctg.Wte.Service;

using Size = System.Drawing.Size;
using Point = System.Drawing.Point;

namespace TurboTax
{
  /// <summary>
  /// Handles positioning of the WTA main window on start up and restoring the position when WTA is closed.
  /// </summary>
  public class MainWindowPosition
  {
    #region "Constants"
    private const int kDefaultWidth = 1024;
    private const bool kDefaultMaximized = true;
    #endregion

    #region "Member Functions"
    /// <summary>
    /// Get the size and position as saved in configuration then check if it's in a valid location.
    /// </summary>
    /// <param name="mainwindow">Reference to MainWindow.</param>
    public static void RestorePosition(Window mainWindow)
    {
      // The default is 1024 wide and the primary screen's full height, at the origin.
      Rectangle defaultPosition = new Rectangle(0, 0, kDefaultWidth, Convert.ToInt32(SystemParameters.PrimaryScreenHeight));
      Rectangle savedPosition = defaultPosition;
      // A primary screen narrower than 1024, e.g. 800, forces maximize, and the saved flag is
      // never read.
      bool isMaximized = (SystemParameters.PrimaryScreenWidth < kDefaultWidth);
      // A ConfigInvalidException keeps any value read before it and the defaults for the rest.
      try
      {
        Intuit.Ctg.Map.Base.Config.IBaseConfiguration config = ConfigManager.GetConfiguration(Intuit.Ctg.Wte.Kernel.Config.ConfigConst.WntaPreferences);
        savedPosition.X = config.GetInteger("TurboTax.App.MainWindow.LocationX", defaultPosition.X                            );
        savedPosition.Y = config.GetInteger("TurboTax.App.MainWindow.LocationY", defaultPosition.Y                            );
        savedPosition.Width  = config.GetInteger("TurboTax.App.MainWindow.SizeWidth",  defaultPosition.Width);
        savedPosition.Height = config.GetInteger("TurboTax.App.MainWindow.SizeHeight", defaultPosition.Height);
        if (!isMaximized)
        {
          isMaximized = config.GetBoolean("TurboTax.App.MainWindow.MainWindowStateMaximized", isMaximized);
        }
      }
      catch (Intuit.Ctg.Map.Base.Config.ConfigInvalidException)
      {
        //just catch and keep defaults
      }

      //Confirm the size values in config are valid.
      Size newSize = new Size(savedPosition.Width, savedPosition.Height);
      // Size is checked first because the location check depends on it; e.g. a saved width of 0,
      // or 3000 on a 1920-wide virtual screen, falls back to the default size.
      if (!IsWindowValidSize(newSize))
      {
        newSize = new Size(defaultPosition.Width, defaultPosition.Height);
      }

      //Confirm the location values in config are valid;
      Point newPoint = new Point(savedPosition.X, savedPosition.Y);
      // Location is checked against the final size: X 1500 plus width 1024 is 2524, past a
      // 1920-wide virtual screen starting at 0, so the window returns to the origin; negative
      // coordinates pass when a monitor lies left of or above the primary one.
      if (!IsWindowValidLocation(newPoint, newSize))
      {
        //could pick the point closest to the right-on-screen top-left corner.
        newPoint = new Point(defaultPosition.X, defaultPosition.Y);
      }

      //Final adjustment to keep it in the bounds of the screen if the setting came from a larger resolution screen.
      FormUtilities.PositionWithinScreenBounds(ref newPoint, ref newSize);

      //Final set to window property
      mainWindow.Width  = newSize.Width;
      mainWindow.Height = newSize.Height;
      mainWindow.Left   = newPoint.X;
      mainWindow.Top    = newPoint.Y;

      // Maximize comes after the bounds are set, so the validated bounds become what the window
      // returns to when restored.
      if (isMaximized)
      {
        if (mainWindow.WindowState != WindowState.Maximized)
        {
          mainWindow.WindowState = WindowState.Maximized;
        }
      }
    }

    /// <summary>
    /// Determine if the x-y values are off screen.
    /// </summary>
    /// <param name="loc">Upper left corner of the window.</param>
    /// <param name="size">Sizeof the window.</param>
    public static bool IsWindowValidLocation(Point loc, Size size)
    {
      if (loc.X < SystemParameters.VirtualScreenLeft || loc.Y < SystemParameters.VirtualScreenTop)
      {
        return false;
      }

      // Compares against the virtual screen's right and bottom edges.
      if (loc.X + size.Width > SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth)
      {
        return false;
      }

      if (loc.Y + size.Height > SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Determint if the height and width are larger than the combined monitor(s) screen size.
    /// </summary>
    /// <param name="size">Size of the window.</param>
    public static bool IsWindowValidSize(Size size)
    {
      // Zero or negative sizes are rejected before the screen comparisons.
      if (size.Width <= 0 || size.Height <= 0)
      {
        return false;
      }

      if (size.Height > SystemParameters.VirtualScreenHeight)
      {
        return false;
      }

      if (size.Width > SystemParameters.VirtualScreenWidth)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Gets the position of the given form and saves it to WTA configuration file.
    /// </summary>
    public static void PersistPosition(Window mainWindow)
    {
      Intuit.Ctg.Map.Base.Config.IBaseConfiguration config = ConfigManager.GetConfiguration(Intuit.Ctg.Wte.Kernel.Config.ConfigConst.WntaPreferences);
      // Casting truncates, e.g. 1023.6 becomes 1023.
      int width = (int)mainWindow.Width;
      int height = (int)mainWindow.Height;
      int left = (int)mainWindow.Left;
      int top = (int)mainWindow.Top;

      // When the window is maximized or minimized, the live bounds describe that state, so
      // RestoreBounds is saved instead; a minimized window is stored as not maximized.
      if (mainWindow.WindowState != WindowState.Normal)
      {
        Rect r = mainWindow.RestoreBounds;
        width = (int)r.Width;
        height = (int)r.Height;
        left = (int)r.X;
        top = (int)r.Y;
      }

      config.SetInteger("TurboTax.App.MainWindow.LocationX", left);
      config.SetInteger("TurboTax.App.MainWindow.LocationY", top);

      config.SetInteger("TurboTax.App.MainWindow.SizeWidth", width);
      config.SetInteger("TurboTax.App.MainWindow.SizeHeight", height);
      config.SetBoolean("TurboTax.App.MainWindow.MainWindowStateMaximized", mainWindow.WindowState == WindowState.Maximized);

      // Only the store is guarded: a ProviderUpdateException is logged and this session's position
      // is lost, while other exceptions still propagate.
      try
      {
        ConfigManager.Instance.StoreConfiguration(Intuit.Ctg.Wte.Kernel.Config.ConfigConst.WntaPreferences, config);
      }
      catch (Intuit.Ctg.Map.Base.Config.ProviderUpdateException ex)
      {
        Logger.Instance().Error("MainWindowPosition.PersistPosition() failed to save window position while closing TurboTax. WntaPreferences file is locked by another process");
        Logger.Instance().Error(ex.Message);
      }
    }
    #endregion
  }
}
