/*
 * Drives a settings popup that shows the user's name and id and lets them adjust volume, screen
 * brightness and vibration, either directly or by picking a preset mode. Init loads the saved
 * quick config and either restores the custom values (mode 0) or reapplies the chosen preset
 * through setupmode. Adjusting any single control switches the dropdown back to mode 0, so the
 * stored mode always matches how the current values were set. Closing saves the config, slides the
 * popup upward and then destroys it.
 */
using System;
using System.Linq;
using UnityEngine;

public class SettingPopup : MonoBehaviour
{
    public tk2dUIToggleButton vibrate;
    public tk2dUIScrollbar sound;
    public tk2dUIScrollbar brightness;
    public tk2dTextMesh AccName;
    public tk2dTextMesh AccType;
    public tk2dUIDropDownMenu mode;
    public SetIconConfig setIconConfig;
    private void Start()
    {
        Init();
    }
    private void Update()
    {

    }

    private void Close()
    {
        SoundManager.Instance.close();
        Config.saveQuickcConfig();
        // iTween calls CloseEnd by name on this object once the 0.3 second slide to y 1000
        // finishes, so the popup is destroyed only after it has left the screen.
        iTween.MoveTo(gameObject, iTween.Hash("y", 1000, "time", 0.3f, "easeType", iTween.EaseType.easeInQuad, "onComplete", "CloseEnd"));
    }
    private void CloseEnd()
    {
        Destroy(gameObject);
    }
    private void Init()
    {
        AccName.text = Config.user.name;
        AccType.text = Config.user.id + "";
        // The quick config is loaded before currentMode is read on the next line.
        Config.loadQuickConfig();
        mode.Index = Config.currentMode;
        mode.SetSelectedItem();
        // A nonzero mode reapplies its preset's fixed values rather than any stored sound or
        // brightness.
        if (Config.currentMode != 0)
        {
            setupmode();
        }
        else
        {
        sound.Value = Config.sound;
        brightness.Value = Config.brightness;
        PluginAPI.Instance.setBrightness(Config.brightness);
        vibrate.IsOn = Config.isVibrate;
       }
    }
    /// <summary>
    /// Records and saves the dropdown's mode, then pushes that preset to Config, the device and the
    /// controls; an index outside 1 to 3 saves the mode but changes no values.
    /// </summary>
    private void setupmode()
    {
        setIconConfig.ReSet();
        Config.currentMode = mode.Index;
        Config.saveCurrentMode();
        switch (mode.Index)
        {
           // Mode 3 turns volume and vibration off and sets brightness to 0.25.
           case 3:
               Config.sound = 0;
               bool isVibrate = false;
               vibrate.IsOn = isVibrate;
               Config.isVibrate = isVibrate;
               Config.brightness = 0.25f;
               PluginAPI.Instance.setBrightness(0.25f);
               SoundManager.Instance.setVolume(0);
               brightness.SetScrollPercentWithoutEvent(0.25f);
               sound.SetScrollPercentWithoutEvent(0);
               break;
           case 2:
               Config.sound = 0.75f;
               isVibrate = true;
               vibrate.IsOn = isVibrate;
               Config.isVibrate = isVibrate;
               Config.brightness = 0.75f;
               PluginAPI.Instance.setBrightness(0.75f);
               SoundManager.Instance.setVolume(0.75f);
               brightness.SetScrollPercentWithoutEvent(0.75f);
               sound.SetScrollPercentWithoutEvent(0.75f);
               break;
           case 1:
               Config.sound = 0;
               isVibrate = true;
               vibrate.IsOn = isVibrate;
               Config.isVibrate = isVibrate;
               Config.brightness = 0;
               PluginAPI.Instance.setBrightness(0);
               SoundManager.Instance.setVolume(0);
               brightness.SetScrollPercentWithoutEvent(0);
               sound.SetScrollPercentWithoutEvent(0);
               break;

        }

    }
    private void Sound()
    {
        // A manual change ends any preset: the chained assignment sets both the dropdown and
        // Config.currentMode to 0 before the slider value is applied.
        if (mode.Index != 0)
        {
            Config.currentMode = mode.Index=0;
            mode.SetSelectedItem();
            setIconConfig.ReSet();
        }
        Config.sound = sound.highlightProgressBar.Value;
        SoundManager.Instance.setVolume(Config.sound);
    }
    private void setBrightness()
    {
        if (mode.Index != 0)
        {
            Config.currentMode = mode.Index = 0;
            mode.SetSelectedItem();
            setIconConfig.ReSet();
        }
        Config.brightness = brightness.highlightProgressBar.Value;
        PluginAPI.Instance.setBrightness(Config.brightness);
    }
    private void setVibrate()
    {
        if (mode.Index != 0)
        {
            Config.currentMode = mode.Index = 0;
            mode.SetSelectedItem();
            setIconConfig.ReSet();
        }
        Config.isVibrate = vibrate.IsOn;
        PluginAPI.Instance.Vibrate();
    }
}
