/*
 * Boots for half a second and checks the startup chain in one pass, from creating the
 * AppController to the menu asking for its splash.
 */
using Courage.States;
using Courage.UI.Ads;
using Courage.UI.Menu;
using SyroLio.Core;
using UnityEngine;
using Xunit;

namespace Courage.Tests.App
{
    public class AppStartupTests : StartTest
    {
        // Job 1: the menu's trigger creates AppController; init state sets up the model, view, volume; ready state starts ads; the menu starts.
        [Fact]
        public void MenuBootCreatesAppAndStartsMenuWhenReady()
        {
            Boot(0.5f);

            var app = Object.FindObjectOfType<AppController>();
            Assert.NotNull(app);
            // The app object is expected to sit under an object named MG.
            Assert.Equal("MG", app.transform.parent.name);
            Assert.True(app.IsReady);
            Assert.NotNull(app.GetComponent<AppReadyState>());
            Assert.True(Model.SavableConfigs.AppSettingsSavableConfig.SoundOn);
            Assert.Equal(app.transform, app.View.transform.parent);
            // 0 dB means the music mixer is not attenuated, which matches the default music
            // setting.
            Assert.Equal(0f, Mixer("MusicVolume"));
            Assert.NotNull(Object.FindObjectOfType<AdsService>());
            // Loading has started before the test looks, so the ready state must already have
            // started ads.
            Assert.Contains(Logs, l => l.Contains("Loading interstitial ad..."));
            Assert.True(Object.FindObjectOfType<MenuSceneController>().Params.ShowSplashImage);
            Assert.Empty(Errors);
        }
    }
}
