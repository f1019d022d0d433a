namespace CyviVo.Model
{
    /// <summary>
    /// 映像ソース。値は映像ソースボタンの並び順
    /// </summary>
    public enum VideoSource
    {
        /// <summary>
        /// デスクトップ
        /// </summary>
        Desktop = 0,

        /// <summary>
        /// 画像ファイル
        /// </summary>
        Image = 1,

        /// <summary>
        /// スタート画面
        /// </summary>
        Start = 2,

        /// <summary>
        /// ソースなし（AX未接続）
        /// </summary>
        Error,
    }
}
