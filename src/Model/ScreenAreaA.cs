/*
 * Holds a screen area whose X, Y, Width and Height may each be unset, and converts it to and from
 * four comma-separated fields. ToString writes unset values as empty fields, so its output reads
 * back through Parse, and ToRectangle fills each unset value from a base rectangle.
 */
namespace CyviVo.Model
{
    public class ScreenAreaA
    {
        public int? X;
        public int? Y;
        public int? Width;
        public int? Height;

        public override string ToString()
        {
            return string.Format("{0},{1},{2},{3}", X, Y, Width, Height);
        }

        /// <summary>
        /// Each unset field takes the base value: X=10 and Width=300 with Y and Height unset,
        /// against a base of 0,0,1920,1080, gives 10,0,300,1080.
        /// </summary>
        public System.Drawing.Rectangle ToRectangle(System.Drawing.Rectangle baserect){
            var result = new System.Drawing.Rectangle();

            result.X = X ?? baserect.X;
            result.Y = Y ?? baserect.Y;
            result.Width = Width ?? baserect.Width;
            result.Height = Height ?? baserect.Height;

            return result;
        }

        public static ScreenAreaA Parse(string text)
        {
            var Result = new ScreenAreaA();

            // 分割
            var parts = text.Split(',');
            // Any field count other than four, such as "1,2,3", returns null.
            if (parts.Length == 4)
            {
                int parsed;
                var parseres = new int?[parts.Length];

                for (var i = 0; i < parts.Length; ++i)
                {
                    var targ = parts[i].Trim();
                    if (targ == "")
                    {
                        // 空なら飛ばす
                        parseres[i] = null;
                        continue;
                    }

                    // One non-empty field that is not an integer makes the whole parse return
                    // null.
                    if (!int.TryParse(parts[i], out parsed))    // 切り出し分変換失敗
                    {
                        return null;
                    }

                    parseres[i] = parsed;
                }

                Result.X = parseres[0];
                Result.Y = parseres[1];
                Result.Width = parseres[2];
                Result.Height = parseres[3];

                // An area with all four fields empty, such as ",,,", counts as no area and returns
                // null.
                return (Result.X == null && Result.Y == null && Result.Width == null && Result.Height == null) ? null : Result;
            }

            return null;
        }
    }
}
