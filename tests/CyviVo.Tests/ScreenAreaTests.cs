/*
 * Tests parsing of X,Y,Width,Height text, filling missing parts from a current rectangle, sorting
 * presets, and keeping a wide area window within the move limit.
 */
using System.Collections.Generic;
using System.Drawing;
using CyviVo.Model;
using CyviVo.Settings;
using CyviVo.View.Console;
using CyviVo.View.Tool;
using Xunit;

namespace CyviVo.Tests
{
    public class ScreenAreaTests
    {
        [Fact]
        public void ParseLeavesBlankPartsNull()
        {
            // A part that is empty or only a space becomes null, not zero.
            var sa = ScreenAreaA.Parse(" ,10,,200");

            Assert.Null(sa.X);
            Assert.Equal(10, sa.Y);
            Assert.Null(sa.Width);
            Assert.Equal(200, sa.Height);
        }

        [Theory]
        [InlineData("a,1,2,3")]
        [InlineData("1,2,3")]
        [InlineData(" , , , ")]
        public void ParseRejectsBadText(string text)
        {
            // Parse returns null for a part that is not a number, for fewer than four parts, and
            // when all four parts are blank.
            Assert.Null(ScreenAreaA.Parse(text));
        }

        [Fact]
        public void ToRectangleTakesMissingFieldsFromCurrentArea()
        {
            var r = ScreenAreaA.Parse(",,320,240").ToRectangle(new Rectangle(5, 6, 640, 480));

            Assert.Equal(new Rectangle(5, 6, 320, 240), r);
        }

        [Fact]
        public void PresetsSortByFieldsSetThenByValue()
        {
            var list = new List<string> { "0,0,320,240", ",,640,480", "10,0,,", ",,320,240", "5,0,," };
            var comparer = new ScrenAreaAComparer();

            list.Sort(comparer.Compare);

            // Size-only presets come first, then position-only presets, then the fully given area.
            // Within a group the sort is numeric, so 320 comes before 640 and X 5 before 10.
            Assert.Equal(new[] { ",,320,240", ",,640,480", "5,0,,", "10,0,,", "0,0,320,240" }, list);
        }

        [Fact]
        public void AreaWindowWiderThanMoveLimitKeepsItsRightEdgeOnTheLimit()
        {
            GeneralSettings.Settings = new GeneralSettings { MovingArea = MOVING_AREA.PrimaryScreen };
            var limit = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            using (var window = new AreaWindow())
            {
                // The window is 100 px wider than the primary screen, so it is placed with its
                // right edge on the screen's right edge.
                window.DesktopBounds = new Rectangle(limit.Left - 10, limit.Top, limit.Width + 100, 100);

                Assert.Equal(limit.Right, window.Right);
            }
        }
    }
}
