/*
 * Syncs a settings panel's visibility to a toggle and saves music and sound-effect choices to
 * UserSettings, muting tagged AudioSources to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingController : CController
{
    public GameObject settingPanel = null;

    public Toggle toggle;
    public Toggle MusicBGToggle;
    public Toggle SFXToggle;
    // Use this for initialization
    void Start()
    {
        // Matches the panel to the toggle's starting state; unlike ToggleSettingMenu, this doesn't
        // check for nulls.
        this.settingPanel.SetActive(this.toggle.isOn);
    }

    public void closePanel()
    {
        toggle.isOn = false;
    }

    public void ToggleSettingMenu()
    {
        if (this.settingPanel != null && this.toggle != null)
        {
            this.settingPanel.SetActive(this.toggle.isOn);
        }
    }

    public void SaveMusicSetting(Toggle toggle)
    {
        UserSettings.MusicBG = toggle.isOn;
        // Mute is the inverse of the toggle, so turning music off silences it.
        GameObject.FindWithTag("PlayerSub").GetComponent<AudioSource>().mute = !toggle.isOn;
    }


    public void SaveSFXSetting(Toggle toggle)
    {
        UserSettings.SFX = toggle.isOn;
        GameObject.FindWithTag("SFX").GetComponent<AudioSource>().mute = !toggle.isOn;
        GameObject.FindWithTag("UICam").GetComponent<AudioSource>().mute = !toggle.isOn;
    }
}
