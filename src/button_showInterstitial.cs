/*
 * Shows an interstitial ad on press-down unless the RecNow preference is nonzero; a missing key
 * reads as 0.
 */
using UnityEngine;

public class button_showInterstitial : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {

    }

    public void OnPress(bool _isPress)
    {
        if (_isPress && PlayerPrefs.GetInt("RecNow") == 0)
        {
            Debug.Log("OnPress Show Interstitial");
            AMEvents.Ad.Interstitial.Show();
        }
    }
}
