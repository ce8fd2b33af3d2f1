/// <summary>
/// Ad settings: the OS ids the servers expect and the web-view banners.
/// </summary>
public class AdSetting
{
	//OS種別
	public enum OS
	{
		Android = 1,
		iOS = 2,
	}

	public class WebView
	{
		// バナー設定
		[System.Serializable]
		public class BannerList
		{
			public string name;
			// 0 上 1 下
			public int gravity;
			public bool automaticDisplay;

			public BannerList(string name, int gravity, bool automaticDisplay)
			{
				this.name = name;
				this.gravity = gravity;
				this.automaticDisplay = automaticDisplay;
			}
		}
	}
}
