/*
 * A borderless, translucent, topmost form that the user moves and resizes over the screen to pick
 * a rectangle. Pressing OK raises ScreenAreaDecided with the form's own screen bounds and then
 * closes the form. WndProc turns the client area into resize edges and a drag-to-move middle by
 * answering hit tests through PosToCursorPosition, and OnPaint draws matching corner squares and
 * edge bars. Each move is clamped to the primary screen or its working area according to
 * GeneralSettings.Settings.MovingArea, which the context menu writes and updateMLChecks mirrors.
 * The label shows position and size after every move and paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CyviVo.Settings;

namespace CyviVo.View.Tool
{
    partial class AreaWindow : Form
    {
        /// <summary>
        /// カーソルの位置を表す列挙体
        /// </summary>
        private enum CursorPosition
        {
            /// <summary>
            /// Members run through a 3x3 grid row by row, so each value is three times the row plus
            /// the column; PosToCursorPosition picks them by name, not by value.
            /// </summary>
            TopLeft = 0,
            Top,
            TopRight,
            Left,
            Center,
            Right,
            BottomLeft,
            Bottom,
            BottomRight
        };

        // 矩形の端の長さ
        private const int EDGE_LENGTH = 23;

        #region EventHandler
        /// <summary>
        /// ScreenAreaEventHandlerデリゲートの定義
        /// </summary>
        public delegate void ScreenAreaEventHandler(object sender, Model.ScreenAreaEventArgs e);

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
                // Lock-free subscribe: read the current list, build a combined one, and store it
                // only if the field still holds what was read; if another thread changed it in
                // between, CompareExchange returns that other value and the loop retries from it.
                ScreenAreaEventHandler handler, prev;
                do
                {
                    prev = this.screenAreaDecided;
                    handler = (ScreenAreaEventHandler)Delegate.Combine(prev, value);
                } while (prev != System.Threading.Interlocked.CompareExchange<ScreenAreaEventHandler>(ref this.screenAreaDecided, handler, prev));
            }
            remove
            {
                // Same retry loop as add, using Delegate.Remove; removing a handler that was never
                // added leaves the list as it was, and the swap still succeeds.
                ScreenAreaEventHandler handler, prev;
                do
                {
                    prev = this.screenAreaDecided;
                    handler = (ScreenAreaEventHandler)Delegate.Remove(prev, value);
                } while (prev != System.Threading.Interlocked.CompareExchange<ScreenAreaEventHandler>(ref this.screenAreaDecided, handler, prev));
            }
        }
        #endregion

        #region 外見に関わるメンバ変数
        /// <summary>
        /// These are shared system brushes and pens from Brushes and Pens; OnPaint draws with them
        /// and never disposes them.
        /// </summary>
        private Brush cornerColor = Brushes.DarkBlue;       // 矩形の四隅の色
        private Brush barColor = Brushes.LightBlue;         // 矩形の四隅を除く辺の部分の色
        private Color centerColor = Color.WhiteSmoke;       // 内部の色
        private Pen outlineColor = Pens.DarkBlue;           // 枠線の色
        #endregion   

        private System.Drawing.Font posInfoFont;

        public AreaWindow()
        {
            InitializeComponent();
            // With Opaque set, Windows Forms paints no background before OnPaint, which fills the
            // whole surface itself with centerColor.
            SetStyle(ControlStyles.Opaque, true);
            posInfoFont = new System.Drawing.Font(Font.FontFamily, 12);
            // The designer checks the no-limit item by default; this call replaces those checks
            // with the stored MovingArea setting.
            updateMLChecks();
        }

        public void SetSizeList(System.Drawing.Size[] sizes)
        {
            // Adds one item per size under the Size menu and enables that menu; an empty array
            // leaves it disabled, a null array throws in foreach, and a second call appends to the
            // items already there.
            foreach (var size in sizes)
            {
                var item = new ToolStripMenuItem();
                item.Text = String.Format("{0}x{1}", size.Width, size.Height);
                // The Size kept in Tag is read back by menuitem_Click when the item is chosen.
                item.Tag = size;
                item.Click += new EventHandler(menuitem_Click);

                menuItemSize.Enabled = true;
                menuItemSize.DropDownItems.Add(item);
            }
        }

        private void menuitem_Click(object sender, EventArgs e)
        {
            var size = (System.Drawing.Size)(sender as ToolStripMenuItem).Tag;
            // Resizing raises Resize, which moves the OK button to its new centred position near
            // the bottom.
            this.Size = size;
        }

        // マウスの状態によりカーソルの位置を変更する
        protected override void WndProc(ref Message m)
        {
            // タイトル領域のダブルクリックを無視する
            if (m.Msg == 163) return;

            // カーソル設定の要求
            if (m.Msg == 32)
            {   //マウスが乗っているエリアが移動用の領域なら
                // In this message the low word of LParam holds the hit-test code; 2 is the caption
                // code that the hit-test branch below returns for the centre area, so the move
                // arrow is shown there, and returning skips the default handling that would set
                // another cursor.
                if ((m.LParam.ToInt32() & 0xff) == 2)
                {   //カーソルを移動可能にする
                    System.Windows.Input.Mouse.SetCursor(System.Windows.Input.Cursors.SizeAll);
                    return;
                }
            }

            // 右クリックでメニュー表示
            if (m.Msg == 164)
            {
                // The menu opens at the cursor's screen position, and returning skips the default
                // handling of this message.
                contextMenu.Show(Cursor.Position);
                return;
            }

            Point pt; 
            IntPtr htResult;
            CursorPosition cp; 

            // The default handling runs first so that its hit-test answer can be inspected and
            // replaced below.
            base.WndProc(ref m);

            switch (m.Msg)
            {
                case 0x84:  // マウスのサーチ
                    htResult = m.Result;
                    // Only answers of 1 (inside the client area) are replaced, and on this
                    // borderless form that covers the whole window. LParam packs screen X in its
                    // low word and Y in its high word, which the Point(int) constructor unpacks
                    // before the point is converted to client coordinates.
                    if (htResult.ToInt32() == 1)
                    {
                        // マウスの現在位置取得
                        pt = this.PointToClient(new Point(m.LParam.ToInt32()));
                        htResult = System.IntPtr.Zero;
                        // マウスの現在の状態を調べる
                        cp = PosToCursorPosition(pt);
                        // カーソルの種類を返す
                        switch (cp)
                        {
                            // Each case returns the standard Win32 hit-test code for that edge or
                            // corner, so Windows itself resizes the form when the user drags
                            // there. Center returns the caption code, which makes a drag anywhere
                            // inside move the form.
                            case CursorPosition.TopLeft:
                                htResult = (System.IntPtr)0xD; break;

                            case CursorPosition.Top:
                                htResult = (System.IntPtr)0xC; break;

                            case CursorPosition.TopRight:
                                htResult = (System.IntPtr)0xE; break;

                            case CursorPosition.Left:
                                htResult = (System.IntPtr)0xA; break;

                            case CursorPosition.Center:
                                htResult = (System.IntPtr)0x2; break;

                            case CursorPosition.Right:
                                htResult = (System.IntPtr)0xB; break;

                            case CursorPosition.BottomLeft:
                                htResult = (System.IntPtr)0x10; break;

                            case CursorPosition.Bottom:
                                htResult = (System.IntPtr)0xF; break;

                            case CursorPosition.BottomRight:
                                htResult = (System.IntPtr)0x11; break;
                        }
                        m.Result = htResult;
                    }
                    break;
            }
        }

        // 決定ボタンが押された時の動作
        private void button1_Click(object sender, EventArgs e)
        {
            // デリゲートを使用し、呼び出し先に情報を渡す
            screenAreaDecided(this, new Model.ScreenAreaEventArgs(new System.Drawing.Rectangle(Left, Top, Width, Height)));
            // The rectangle sent just above is the form's outer bounds in screen coordinates; the
            // form closes only after every handler has returned.
            this.Close();
        }

        // pt はクライアント領域にある座標値
        //カーソルの位置(ポイント）を調べる
        private CursorPosition PosToCursorPosition(Point pt)
        {
            //どの範囲に含まれているかの確認
            int intXLocationValue = 0;
            // Each axis splits into three bands: below EDGE_LENGTH is 0, beyond size minus
            // EDGE_LENGTH is 2, and the rest is 1. Strict comparisons put a point on a boundary in
            // the middle band; with Width 284, X 10 gives 0, X 261 gives 1 and X 270 gives 2.
            int intYLocationValue = 0;
            // Center is only the starting value, because every band pair from 0 to 2 is mapped
            // below.
            CursorPosition htPosition = CursorPosition.Center;

            //Xの座標位置
            if (pt.X < EDGE_LENGTH)
                intXLocationValue = 0;
            else if (Width - EDGE_LENGTH < pt.X)
                intXLocationValue = 2;
            else
                intXLocationValue = 1;

            //Yの座標位置
            if (pt.Y < EDGE_LENGTH)
                intYLocationValue = 0;
            else if (Height - EDGE_LENGTH < pt.Y)
                intYLocationValue = 2;
            else
                intYLocationValue = 1;

            //カーソル位置情報の作り込み
            switch (intXLocationValue)
            {
                // Example on a 284x263 form: X 270 gives band 2 and Y 250 gives band 2, since 240
                // < 250, so the result is BottomRight.
                case 0:  //X位置が左よりだと仮定
                    switch (intYLocationValue)
                    {
                        case 0:
                            htPosition = CursorPosition.TopLeft;
                            break;
                        case 1:
                            htPosition = CursorPosition.Left;
                            break;
                        case 2:
                            htPosition = CursorPosition.BottomLeft;
                            break;
                    }
                    break;

                case 1:  //X位置が中央だと仮定
                    switch (intYLocationValue)
                    {
                        case 0:
                            htPosition = CursorPosition.Top;
                            break;
                        case 1:
                            htPosition = CursorPosition.Center;
                            break;
                        case 2:
                            htPosition = CursorPosition.Bottom;
                            break;
                    }
                    break;

                case 2:  //X位置が右よりだと仮定
                    switch (intYLocationValue)
                    {
                        case 0:
                            htPosition = CursorPosition.TopRight;
                            break;
                        case 1:
                            htPosition = CursorPosition.Right;
                            break;
                        case 2:
                            htPosition = CursorPosition.BottomRight;
                            break;
                    }
                    break;
            }

            //カーソル位置情報を返す
            return htPosition;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // 作画用の用意
            Graphics graphics = CreateGraphics();

            // Drawing goes through a Graphics created from the form and first clears everything to
            // centerColor, because the Opaque style leaves no background painted.
            graphics.Clear(centerColor);

            // 領域の幅と高さの取得
            int width = Width;    // フォームの横幅
            int height = Height;  // フォームの縦幅

            //領域の隅の部分（EDGE_LENGTH * EDGE_LENGTH）の正方形の四隅を作図
            graphics.FillRectangle(cornerColor, 0, 0, EDGE_LENGTH, EDGE_LENGTH);
            // The corner squares match the EDGE_LENGTH bands that PosToCursorPosition treats as
            // corners, so what is drawn as a corner resizes diagonally.
            graphics.FillRectangle(cornerColor, width - EDGE_LENGTH, 0, EDGE_LENGTH, EDGE_LENGTH);
            graphics.FillRectangle(cornerColor, 0, height - EDGE_LENGTH, EDGE_LENGTH, EDGE_LENGTH);
            graphics.FillRectangle(cornerColor, width - EDGE_LENGTH, height - EDGE_LENGTH, EDGE_LENGTH, EDGE_LENGTH);

            //その他の四辺を作図
            // Each bar spans exactly the gap between two corner squares.
            graphics.FillRectangle(barColor, EDGE_LENGTH, 0, width - EDGE_LENGTH * 2, EDGE_LENGTH);
            // With Width 284 the top bar above starts at X 23 and is 284 - 46 = 238 pixels wide,
            // ending at 261 where the right corner begins; the side bars do the same with Height.
            graphics.FillRectangle(barColor, 0, EDGE_LENGTH, EDGE_LENGTH, height - EDGE_LENGTH * 2);
            graphics.FillRectangle(barColor, width - EDGE_LENGTH, EDGE_LENGTH, EDGE_LENGTH, height - EDGE_LENGTH * 2);
            graphics.FillRectangle(barColor, EDGE_LENGTH, height - EDGE_LENGTH, width - EDGE_LENGTH * 2, EDGE_LENGTH);

            // Width - 1 and Height - 1 keep the right and bottom lines of the one-pixel outline
            // inside the form.
            graphics.DrawRectangle(outlineColor, 0, 0, width - 1, height - 1);
            graphics.Dispose();

            // The label text is refreshed on every paint as well as on every move.
            updateLabel();
        }

        #region Eventhandler
        private void AreaWindow_Move(object sender, EventArgs e)
        {
            // Empty means no limit: MovingArea values other than the two screen cases, including
            // Unlimited, keep it and skip the clamping.
            var limit = System.Drawing.Rectangle.Empty;
            switch (GeneralSettings.Settings.MovingArea)
            {
                case MOVING_AREA.PrimaryScreen:
                    limit = Screen.PrimaryScreen.Bounds;
                    break;

                case MOVING_AREA.WorkingArea:
                    limit = Screen.PrimaryScreen.WorkingArea;
                    break;
            }

            if (limit != System.Drawing.Rectangle.Empty)
            {
                // Each pull takes the smaller of the limit's edge and the position that aligns the
                // far edge, so a form larger than the limit sits with its far edge on the limit.
                // Example: limit 0 to 1920, Width 2000 and Left -100 give Min(0, -80) = -80, and
                // the right check then finds Right equal to 1920.
                if (Left < limit.Left)
                {
                    Left = Math.Min(limit.Left, limit.Right - Width);
                }

                if (Top < limit.Top)
                {
                    Top = Math.Min(limit.Top, limit.Bottom - Height);
                }

                // Right is Left + Width and Bottom is Top + Height, so these checks push the form
                // back from the far side; with Width 300 and a limit right of 1920, Left 1700
                // becomes 1620.
                if (limit.Right < Right)
                {
                    // Setting Left or Top here raises Move again. The second pass leaves the form
                    // where it is and stops.
                    Left = limit.Right - Width;
                }

                if (limit.Bottom < Bottom)
                {
                    Top = limit.Bottom - Height;
                }
            }
            updateLabel();
        }

        private void AreaWindow_Resize(object sender, EventArgs e)
        {
            // Centres the button horizontally and puts its top 100 pixels above the bottom; at 284
            // by 263 that gives Left (284 - 153) / 2 = 65 and Top 163.
            button1.Left = (Width - button1.Width) / 2;
            button1.Top = Height - 100;
        }

        private void button1_KeyDown(object sender, KeyEventArgs e)
        {
            // The handler is attached to the OK button, so Escape closes the form only while the
            // button has focus, and closing this way raises no ScreenAreaDecided.
            if (e.KeyCode == Keys.Escape) Close();
        }

        private void MovingLimitItems_Click(object sender, EventArgs e)
        {
            // A sender that matches none of the three items falls back to Unlimited. The new limit
            // is only stored here and applies from the next move, not at once.
            var type = MOVING_AREA.Unlimited;
            if (menuItemNoLimit == sender)
            {
                type = MOVING_AREA.Unlimited;
            }

            if (menuItemPScreen == sender)
            {
                type = MOVING_AREA.PrimaryScreen;
            }

            if (menuItemWorkingA == sender)
            {
                type = MOVING_AREA.WorkingArea;
            }

            GeneralSettings.Settings.MovingArea = type;
            updateMLChecks();
        }

        private void updateMLChecks()
        {
            var type = GeneralSettings.Settings.MovingArea;
            // Exactly one item ends up checked for each of the three known values; any other value
            // leaves all three unchecked.
            menuItemNoLimit.Checked = (type == MOVING_AREA.Unlimited);
            menuItemPScreen.Checked = (type == MOVING_AREA.PrimaryScreen);
            menuItemWorkingA.Checked = (type == MOVING_AREA.WorkingArea);
        }
        #endregion

        private void updateLabel()
        {
            // Shows screen position and size, for example "(100,200)  284x263".
            label1.Text = String.Format("({0},{1})  {2}x{3}", Left, Top, Width, Height);
        }
    }
}
