/*
 * A full-screen translucent form on the monitor under the cursor, where the user drags with the
 * left button to select a rectangle. MouseDown records the start in screen coordinates, and
 * MouseMove turns start and current point into a top-left corner plus non-negative size and
 * repaints. OnPaint draws that rectangle shifted into form coordinates. Releasing any button
 * closes the form and raises ScreenAreaDecided when the rectangle has an area; Escape closes it
 * without raising the event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CyviVo.View.Tool
{
    internal partial class Trimming : Form
    {
        #region EventDelegate
        /// <summary>
        /// ScreenAreaEventHandlerデリゲートの定義
        /// </summary>
        public delegate void ScreenAreaEventHandler(object sender, Model.ScreenAreaEventArgs e);
        #endregion

        #region EventControll
        /// <summary>
        /// 実行関数を格納する変数しておく
        /// </summary>
        ScreenAreaEventHandler screenAreaDecided;

        /// <summary>
        /// イベントの定義をする
        /// </summary>
        public event ScreenAreaEventHandler ScreenAreaDecided
        {
            add
            {
                // Subscribing and unsubscribing retry a compare-and-swap until the field still
                // holds the list that was read, so concurrent changes are not lost.
                ScreenAreaEventHandler handler, prev;
                do
                {
                    prev = this.screenAreaDecided;
                    handler = (ScreenAreaEventHandler)Delegate.Combine(prev, value);
                } while (prev != System.Threading.Interlocked.CompareExchange<ScreenAreaEventHandler>(ref this.screenAreaDecided, handler, prev));
            }
            remove
            {
                ScreenAreaEventHandler handler, prev;
                do
                {
                    prev = this.screenAreaDecided;
                    handler = (ScreenAreaEventHandler)Delegate.Remove(prev, value);
                } while (prev != System.Threading.Interlocked.CompareExchange<ScreenAreaEventHandler>(ref this.screenAreaDecided, handler, prev));
            }
        }
        #endregion

        private Pen m_pen;
        /// <summary>
        /// The drag's start point in screen coordinates, set on left button down.
        /// </summary>
        private int m_x1, m_y1;
        /// <summary>
        /// The selection's top-left corner, with its width and height on the next line, all in
        /// screen coordinates and recomputed on each move during a drag.
        /// </summary>
        private int m_x2, m_y2;
        private int m_width2, m_height2;
        private bool m_begun;

        public Trimming()
        {
            InitializeComponent();
            m_pen = Pens.Black;
            updateWindowPosition();
        }

        private void updateWindowPosition()
        {
            var screen = System.Windows.Forms.Screen.FromPoint(System.Windows.Forms.Cursor.Position);
            // Covers the whole bounds of the screen that contains the cursor, taskbar included.
            this.DesktopBounds = screen.Bounds;
        }

        private void Trimming_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                var p = Cursor.Position;
                m_x1 = p.X;
                m_y1 = p.Y;
                m_begun = true;
            }
        }

        private void Trimming_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_begun)
            {
                var p = Cursor.Position;
                // Example: start (500, 400) and cursor (300, 450) give corner (300, 400) and size
                // 200 by 50, whichever way the drag went.
                m_x2 = Math.Min(m_x1, p.X);
                m_y2 = Math.Min(m_y1, p.Y);
                m_width2 = Math.Abs(p.X - m_x1);
                m_height2 = Math.Abs(p.Y - m_y1);
                Invalidate();
            }
        }

        /// <summary>
        /// 選択した領域を呼び出し元へ返します
        /// </summary>
        private void Trimming_MouseUp(object sender, MouseEventArgs e)
        {
            // The form closes before the handler runs, and the rectangle passed on is in screen
            // coordinates. Any release closes it; only a left drag that spans an area is passed on.
            Close();
            if (e.Button == MouseButtons.Left && m_width2 > 0 && m_height2 > 0)
                screenAreaDecided(this, new Model.ScreenAreaEventArgs(new Rectangle(m_x2, m_y2, m_width2, m_height2)));
        }

        private void Trimming_MouseLeave(object sender, EventArgs e)
        {
            // When the cursor leaves the form, the form moves to cover whichever screen is now
            // under the cursor.
            updateWindowPosition();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            // Screen coordinates are shifted by the form's position; on a screen whose left edge
            // is 1920, a corner at X 2000 is drawn at 80.
            if (m_begun)
                g.DrawRectangle(m_pen, m_x2 - Left, m_y2 - Top, m_width2, m_height2);
        }

        private void Trimming_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Close();
        }
    }
}
