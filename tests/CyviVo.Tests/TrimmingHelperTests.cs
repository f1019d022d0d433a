/*
 * Tests that a drag rectangle is normalized to its top-left corner, that aspect lock keeps 4:3
 * from the start point, and that the overlay does not raise ScreenAreaDecided on a click without a
 * drag.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CyviVo.Model;
using Xunit;

namespace CyviVo.Tests
{
    public class TrimmingHelperTests
    {
        [Fact]
        public void DragUpLeftGivesTopLeftCornerAndPositiveSize()
        {
            var helper = new CTrimmingHelper();
            helper.SetFirstPoint(new Point(100, 100));
            helper.SetNowPoint(new Point(40, 70));

            // Dragging from (100,100) to (40,70) gives left 40, top 70, width 100-40=60 and height
            // 100-70=30.
            Assert.Equal(new Rectangle(40, 70, 60, 30), helper.captureArea);
        }

        [Fact]
        public void ShiftLockKeepsFourToThreeAnchoredAtStart()
        {
            var helper = new CTrimmingHelper();
            helper.SetAspectLock(true);
            helper.SetFirstPoint(new Point(500, 400));
            helper.SetNowPoint(new Point(100, 250));

            // The drag spans 400 by 150, but the result is 200 by 150, a 4:3 shape with its
            // bottom-right corner kept at the start point (500,400).
            Assert.Equal(new Rectangle(300, 250, 200, 150), helper.captureArea);
        }

        [Fact]
        public void OverlayReleaseWithoutLeftDragDecidesNoArea()
        {
            // The protected handlers are called through reflection, so the overlay gets the press
            // and release without being shown.
            var onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
            var onMouseUp = typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (var button in new[] { MouseButtons.Left, MouseButtons.Right })
            {
                var decided = false;
                var overlay = new CyviVo.View.Tool.Trimming();
                overlay.ScreenAreaDecided += (s, e) => decided = true;
                var click = new MouseEventArgs(button, 1, 0, 0, 0);
                onMouseDown.Invoke(overlay, new object[] { click });
                onMouseUp.Invoke(overlay, new object[] { click });

                Assert.False(decided);
            }
        }
    }
}
