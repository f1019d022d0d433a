using System.Drawing;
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

            Assert.Equal(new Rectangle(40, 70, 60, 30), helper.captureArea);
        }

        [Fact]
        public void ShiftLockKeepsFourToThreeAnchoredAtStart()
        {
            var helper = new CTrimmingHelper();
            helper.SetAspectLock(true);
            helper.SetFirstPoint(new Point(500, 400));
            helper.SetNowPoint(new Point(100, 250));

            Assert.Equal(new Rectangle(300, 250, 200, 150), helper.captureArea);
        }
    }
}
