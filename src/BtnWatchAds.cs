/*
 * On click, shows an ad via UnityAdsKontr, then deactivates its own GameObject so it cannot fire
 * again.
 */
using UnityEngine;

public class BtnWatchAds : MonoBehaviour
{
     public GameObject CalyButton;
    public static BtnWatchAds instance;

    private void Start()
    {
        instance = this;
    }

    void OnClick() {

        UnityAdsKontr.instance.ShowAds();
        gameObject.SetActive(false);
    }
}
