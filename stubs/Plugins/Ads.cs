// Stand-ins for the ad SDKs (AdMob, Adwo, Umeng; the PaladinJin banner, PaladinJinViewer, is in
// OfferWalls.cs): a banner that records whether it is shown. Ads are a service; nothing is fetched.
public class AdBanner
{
    /// <summary>The banner created last.</summary>
    public static AdBanner last;
    public bool shown;

    public AdBanner() { last = this; }

    public void setupAds(bool isShow, int adPosition, bool isDebug) { shown = isShow; }
}

public class AdMobViewer : AdBanner { public AdMobViewer(int operatorChannel, int locale, bool test) { } }

public class AdwoViewer : AdBanner { public AdwoViewer(int operatorChannel, int locale, bool test) { } }

public class UmengViewer : AdBanner { public UmengViewer(int operatorChannel, int locale, bool test) { } }
