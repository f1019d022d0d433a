namespace CyviVo.Model
{
    /// <summary>
    /// 映像ソースを出力へ配置する方法
    /// </summary>
    public enum ViewMode
    {
        /// <summary>
        /// 縦横比を保って拡大縮小
        /// </summary>
        KeepAspect = 0,

        /// <summary>
        /// 出力全体に引き伸ばし
        /// </summary>
        Stretch,

        /// <summary>
        /// 等倍
        /// </summary>
        Original,
    }
}
