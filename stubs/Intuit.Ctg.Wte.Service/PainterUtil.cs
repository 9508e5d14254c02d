// Stand-in for the host's interview graphics scaler (not the real library).
using System.Windows;
using System.Windows.Media;
using Intuit.Ctg.Map;

namespace Intuit.Ctg.Wte.Service.Interview.Interview.XamlPainter
{
    /// <summary>Checks the window's display scale; the stand-in's graphics need no rescaling, so it only logs it.</summary>
    public static class PainterUtil
    {
        public static void CheckIfScaled(Window window)
        {
            PresentationSource source = PresentationSource.FromVisual(window);
            Matrix toDevice = source != null && source.CompositionTarget != null ? source.CompositionTarget.TransformToDevice : Matrix.Identity;
            Logger.Instance().Info("Display scale of " + window.Title + ": " + toDevice.M11 + " x " + toDevice.M22);
        }
    }
}
