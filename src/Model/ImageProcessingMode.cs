namespace CyviVo.Model
{
    /// <summary>
    /// 映像ソースの画質調整
    /// </summary>
    public enum ImageProcessingMode
    {
        /// <summary>
        /// 標準
        /// </summary>
        Normal = 0,

        /// <summary>
        /// 高画質
        /// </summary>
        HighQuality,
    }
}
