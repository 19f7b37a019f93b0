// Stand-in for the support framework's HP.SupportFramework.UI.Navigation (not available here).
using System;

namespace HP.SupportFramework.UI.Navigation
{
    /// <summary>
    /// Carries overlay changes between screens. The sender of OverlayVisibilityChanged is a boxed
    /// bool (true shows the overlay, false hides it); that of OverlayContentChanged is the new
    /// overlay control.
    /// </summary>
    public static class Navigator
    {
        public static event EventHandler OverlayVisibilityChanged;
        public static event EventHandler OverlayContentChanged;

        public static void ChangeOverlayVisibility(bool visible)
        {
            OverlayVisibilityChanged?.Invoke(visible, EventArgs.Empty);
        }

        public static void ChangeOverlayContent(object content)
        {
            OverlayContentChanged?.Invoke(content, EventArgs.Empty);
        }
    }
}
