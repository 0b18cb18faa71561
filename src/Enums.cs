using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace PelveRo
{
    /// <summary>
    /// Side of the content on which the header is docked. Start and End alignment apply only to Top
    /// and Bottom.
    /// </summary>
    public enum HeaderDockPosition
    {
        /// <summary>
        /// The header will be placed on the top
        /// </summary>
        Top,
        /// <summary>
        /// The header will be placed on the left
        /// </summary>
        Left,
        /// <summary>
        /// The header will be placed on the right
        /// </summary>
        Right,
        /// <summary>
        /// The header will be placed on the bottom
        /// </summary>
        Bottom
    }

    /// <summary>
    /// The DecoratedContenControl supports following alignment of the Header
    /// </summary>
    public enum HeaderAlignment
    {
        /// <summary>
        /// The header will be aligned at the left (Left-Top).
        /// HeaderDockPosition.Top or HeaderDockPosition.Bottom has to be set if this alignment is used.
        /// </summary>
        Start,
        /// <summary>
        /// The header will be placed at the center (Center)
        /// </summary>
        Center,
        /// <summary>
        /// The header will be aligned at the right (Right-Bottom).
        /// HeaderDockPosition.Top or HeaderDockPosition.Bottom has to be set if this alignment is used.
        /// </summary>
        End
    }
}
