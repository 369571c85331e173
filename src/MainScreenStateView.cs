/*
 * Holds the main screen's serialized UI references and offers small methods the state calls to
 * wire buttons, toggle panels and set icons. Init attaches the state's callbacks as click
 * listeners; the premium button and the premium panel button both lead to the same premium info
 * callback. The instruments array returned here is the one the state cycles through, so its order
 * in the inspector sets the cycling order.
 */
using UnityEngine;
using CommonEngine;
using UnityEngine.UI;
using System;

public class MainScreenStateView : StateView {
    [SerializeField] AdsManager adsManager;
    [SerializeField] Button musicListButton;
    [SerializeField] Button saveButton;
    [SerializeField] Button nextInstrumentButton;
    [SerializeField] Button previousInstrumentButton;
    [SerializeField] Image nextIcon;
    [SerializeField] Image previousIcon;
    [SerializeField] Button premiumButton;
    [SerializeField] Button premiumPanelButton;
    [SerializeField] GameObject premiumPanel;
    [SerializeField] GameObject premiumInstrumentPanel;
    [SerializeField] CustomText premiumInstrumentCustomText;
    [SerializeField] GameObject musicSavedPanel;
    [SerializeField] Instrument[] instruments;

    /// <summary>
    /// Listeners are added without removing earlier ones, so each further Init call adds another
    /// run of each callback per click.
    /// </summary>
    public void Init(Action nextInstrument, Action previousInstrument, Action onPremiumInfo, Action onMusicList, Action onSave) {
        nextInstrumentButton.onClick.AddListener(() => { nextInstrument.Invoke(); });
        previousInstrumentButton.onClick.AddListener(() => { previousInstrument.Invoke(); });
        premiumButton.onClick.AddListener(() => { onPremiumInfo(); });
        premiumPanelButton.onClick.AddListener(() => { onPremiumInfo(); });
        musicListButton.onClick.AddListener(() => { onMusicList.Invoke(); });
        saveButton.onClick.AddListener(() => { onSave.Invoke(); });
    }

    public void EnablePremiumInstrumentPanel(string textKey) {
        premiumInstrumentCustomText.SetTextByKey(textKey);
        premiumInstrumentPanel.gameObject.SetActive(true);
    }
    
    public void DisablePremiumInstrumentPanel() {
        premiumInstrumentPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns the serialized array itself, so the state and the view share one array instance.
    /// </summary>
    public Instrument[] GetInstruments() {
        return instruments;
    }

    public void SetNextInstrumentIcon(Sprite sprite) {
        nextIcon.sprite = sprite;
    }

    public void SetPreviousInstrumentIcon(Sprite sprite) {
        previousIcon.sprite = sprite;
    }

    public void ShowMusicSavedPanel() {
        musicSavedPanel.SetActive(true);
    }

    /// <summary>
    /// Premium users see neither the premium button nor the premium panel; free users see both.
    /// </summary>
    public void HandlePremiumActive(bool premiumActive) {
        premiumButton.gameObject.SetActive(!premiumActive);
        premiumPanel.gameObject.SetActive(!premiumActive);
    }
}
