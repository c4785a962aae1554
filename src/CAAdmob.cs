/*
 * A lazily created singleton that shares Google Mobile Ads setup across the AdMob wrappers.
 * initialize starts the SDK only once. createAdRequest builds every request with the
 * child-directed flag and picks its extras from the stored consent.
 */
using UnityEngine;

using GoogleMobileAds.Api;


public class CAAdmob
{
    private bool isInitialized;
    private static CAAdmob _instance;
    private bool userConsent = true;
    public static CAAdmob Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CAAdmob();
            }
            return _instance;
        }
    }

    public void initialize(string appID)
    {
        if (!isInitialized)
        {
            MobileAds.Initialize(appID);
            isInitialized = true;
        }
    }
    public void setUserConsent(bool consent)
    {
        userConsent = consent;
    }
    public AdRequest createAdRequest()
    {
        // Consent stays true until setUserConsent is called, so requests built before that use
        // this branch.
        if (userConsent)
        {
            return new AdRequest.Builder()
    .TagForChildDirectedTreatment(ObveRia.Instance.ChildDirected)
    .AddExtra("color_bg", "9B30FF")
    .Build();
        }
        else {
            return new AdRequest.Builder()
    .TagForChildDirectedTreatment(ObveRia.Instance.ChildDirected)
    .AddExtra("npa", "1")
    .Build();
        }
    
    }
}
