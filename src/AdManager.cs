using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scene's ads: web-view banners by name, the clear rectangle and interstitials.
/// </summary>
public class AdManager : Singleton<AdManager>
{
	// 広告の位置計算に使うカメラ
	public Camera AdCamera;

	// レクタングルを出す範囲
	[SerializeField] private Renderer RectangleArea;

	// バナー設定
	[SerializeField] private AdSetting.WebView.BannerList[] Banners = new AdSetting.WebView.BannerList[] {
		new AdSetting.WebView.BannerList("上段バナー", 0, false),
		new AdSetting.WebView.BannerList("下段バナー", 1, false),
		new AdSetting.WebView.BannerList("アップ画面バナー", 1, false),
	};

	private Dictionary<string, AdWebViewBanner> banner = new Dictionary<string, AdWebViewBanner>();
	private AdWebViewBanner rectangle;

	private void Awake()
	{
		float webdpiratio = Screen.width / 640f;
		// アイコン広告のサイズに使う
		PlayerPrefs.SetFloat("DpiRatio", webdpiratio);
		for (int i = 0; i < Banners.Length; i++)
		{
			AdWebViewBanner view = new GameObject(Banners[i].name).AddComponent<AdWebViewBanner>();
			view.transform.parent = this.transform;
			view.BannerInit(AdCamera, Banners[i], webdpiratio);
			banner[Banners[i].name] = view;
		}
		rectangle = new GameObject("レクタングル").AddComponent<AdWebViewBanner>();
		rectangle.transform.parent = this.transform;
		rectangle.RectangleInit(AdCamera, RectangleArea.bounds, new AdSetting.WebView.BannerList("レクタングル", 0, false), webdpiratio);
	}

	public void BannerShow(string name)
	{
		if (banner.ContainsKey(name)) { banner[name].Show(); }
	}

	public void BannerHide(string name)
	{
		if (banner.ContainsKey(name)) { banner[name].Hide(); }
	}

	// クリア時のレクタングル
	public void RectangleShow(string name)
	{
		rectangle.Show();
	}

	// ポーズ明けのインタースティシャル
	public void InterstitialShow()
	{
		InterstitialAds.Show(PlayerPrefs.GetString("interstitialmode", "goodad"));
	}

	// メニューのインタースティシャル
	public void InterstitialMenuShow()
	{
		InterstitialAds.Show(PlayerPrefs.GetString("interstitialmode_menu", "nend"));
	}
}
