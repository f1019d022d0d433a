namespace CyviVo.Model
{
    /// <summary>
    /// 画面キャプチャの対象を表す列挙値
    /// </summary>
    internal enum CaptureTarget
    {
        /// <summary>
        /// 指定領域
        /// </summary>
        SpecifiedArea = 0,

        /// <summary>
        /// 画面全体
        /// </summary>
        EntireScreen,

        /// <summary>
        /// 指定ウィンドウ
        /// </summary>
        SpecifiedWindow,
    }
}
