// Stand-ins for the ad SDKs (AdMob, Adwo, Umeng and the PaladinJin banner): a banner that records
// whether it is shown. Ads are a service; nothing is fetched.
public class AdBanner
{
    /// <summary>The banner created last.</summary>
    public static AdBanner last;
    public bool shown;
    public int position;
    public bool debug;

    public AdBanner() { last = this; }

    public void setupAds(bool isShow, int adPosition, bool isDebug) { shown = isShow; position = adPosition; debug = isDebug; }
}

public class AdMobViewer : AdBanner { public AdMobViewer(int operatorChannel, int locale, bool test) { } }

public class AdwoViewer : AdBanner { public AdwoViewer(int operatorChannel, int locale, bool test) { } }

public class UmengViewer : AdBanner { public UmengViewer(int operatorChannel, int locale, bool test) { } }
