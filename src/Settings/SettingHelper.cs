/*
 * Copies settings between the persisted GeneralSettings object and the shared-memory accessor in
 * both directions, and seeds first-run defaults. Writes to the accessor go straight into shared
 * memory, so the accessor must have been opened successfully first.
 */
namespace CyviVo.Settings
{
    public static class SettingHelper
    {
        #region 設定保存データからとAXSettingの相互変換

		/// <summary>
		/// 保存ファイルをセットするのがメインで、DCXへのセットはそのあと。
		/// </summary>
		/// <param name="setgs">保存されるべき設定データ</param>
		/// <param name="ax">DCXとやり取りするAXSettingのアクセサ</param>
        public static void SetSaveDataFromAXSetting(Settings.GeneralSettings setgs, Accessor.AXAccessor ax)
        {
            // CaptureArea is copied only in the load direction below; this method leaves the saved
            // capture area as it was.
            setgs.ViewLayeredWindow = ax.ViewLayeredWindow;
            setgs.ChaseMouseCursor = ax.ChaseMouseCursor;
            setgs.ShowMouseCursor = ax.ShowMouseCursor;
            setgs.ViewMode1 = ax.ViewMode1;
            setgs.Processing = ax.Processing;
            setgs.targetWindowClient = ax.targetWindowClient;
            setgs.ImageFileName = ax.ImageFileName;
            setgs.ViewMode2 = ax.ViewMode2;
            setgs.StampWatermark = ax.StampWatermark;
            // Stores the rate converted back from the shared frame interval, not the raw interval.
            setgs.FrameRate = ax.FPS;
		}

		/// <summary>
		/// 保存ファイルからのセットです。
		/// </summary>
		/// <param name="getax">「設定ファイル」の値の入っていたAX設定</param>
		/// <param name="ssd">「設定ファイル」を開いたもの</param>
		public static void SetAXSettingFromSaveData(Accessor.AXAccessor getax, Settings.GeneralSettings ssd)
        {
			getax.CaptureArea       = ssd.CaptureArea;                                                
			getax.ViewLayeredWindow = ssd.ViewLayeredWindow;                                          
			getax.ChaseMouseCursor  = ssd.ChaseMouseCursor;                                           
			getax.ShowMouseCursor   = ssd.ShowMouseCursor;                                            
			getax.ViewMode1         = ssd.ViewMode1;                                                  
			getax.Processing        = ssd.Processing;                                                 
			getax.targetWindowClient= ssd.targetWindowClient;                                         
			getax.ImageFileName     = ssd.ImageFileName;                                              
			getax.ViewMode2         = ssd.ViewMode2;                                                  
			getax.StampWatermark    = ssd.StampWatermark;
			// A rate of 0 would reach the FPS setter as 1.0 / 0, an infinite interval, so the
			// current shared value is kept instead.
			if (ssd.FrameRate != 0)  //初期値0のときはセットしない
			{
				getax.FPS = ssd.FrameRate;
			}            
        }
        #endregion


        #region GeneralSetting限定 INSURANCE保険的ロジック

        /// <summary>
        /// GeneralSettingの初期値を設定する
        /// </summary>
        public static void InitialSetting()
        {
			// Requires GeneralSettings.Settings to be non-null; both capture areas are reset to
			// 640 by 480 at the origin.
			Settings.GeneralSettings.Settings.CaptureArea = new System.Drawing.Rectangle(0, 0, 640, 480);
            Settings.GeneralSettings.Settings.CaptureAreaWindow = new System.Drawing.Rectangle(0, 0, 640, 480);
			
			if(GeneralHelper.Instance.IsDwmSupported())
            {
                // Called only after the DWM probe succeeded, so dwmapi.dll is known to load; a
                // failing HRESULT here still throws, because PreserveSig is false.
                NativeMethods.DwmEnableComposition(false);
            }

            // Entries are appended, not replaced, so calling this twice duplicates them; each has
            // two empty comma-separated fields followed by two numbers.
            Settings.GeneralSettings.Settings.ScreenAreaList.Add(",,320, 240");
            Settings.GeneralSettings.Settings.ScreenAreaList.Add(",,512, 384");
            Settings.GeneralSettings.Settings.ScreenAreaList.Add(",,640, 480");
            Settings.GeneralSettings.Settings.ScreenAreaList.Add(",,800, 600");
            Settings.GeneralSettings.Settings.ScreenAreaList.Add(",,1024, 768");          
        }
        #endregion
    }
}
