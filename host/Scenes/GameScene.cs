// The "Game" scene: GameSceneController with GameView (HUD, camera, parallax, anchors) and GameInputController.
using System;
using System.Collections.Generic;
using Courage.Enums.Game;
using Courage.UI.Game;
using Courage.UI.Game.CCamera;
using Courage.UI.Game.CCamera.Components;
using Courage.UI.Game.Components;
using Courage.UI.Game.HUD.Components;
using Courage.UI.Game.InputController;
using SyroLio.UI;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.UI;

namespace Courage.Host
{
    public static class GameScene
    {
        /// <summary>
        /// Builds the camera first, then the disabled input controller, the view with its anchors
        /// and depth layers, and the HUD. The controller that receives the view and the input comes
        /// last, so every reference it is given already exists.
        /// </summary>
        public static void Build()
        {
            // Orthographic size 1 is the follow state's standard framing; the girl prefab stands at the origin.
            var camGo = new GameObject("MainCamera", typeof(Camera)) { tag = "MainCamera" };
            // A z of -10 puts the camera in front of every depth layer, whose z runs from 0.95
            // down to -1.
            camGo.transform.position = new Vector3(1.53f, 0.55f, -10f);
            var camera = camGo.GetComponent<Camera>();
            camera.orthographicSize = 1f;
            // The camera controller and the parallax controller share the camera's object and are
            // given its Camera and Transform directly.
            var cameraController = camGo.AddComponent<CCameraController>();
            cameraController.Camera = camera;
            var parallax = camGo.AddComponent<ParallaxController>();
            parallax.cameraTransform = camGo.transform;
            // Only created here; nothing in this builder keeps a reference to it.
            new GameObject("PopUpCamera", typeof(Camera), typeof(PopUpCamera));

            var inputGo = new GameObject("GameInputController");
            Behaviour input = inputGo.AddComponent<GameInputController>();
            // Set by name through reflection; the gesture sits on the same object as the
            // controller.
            Scenes.Set(input, "ScreenFingerDownGesture", inputGo.AddComponent<MetaGesture>());
            // Starts disabled, so the game takes no input until something enables the controller.
            input.enabled = false;

            var viewGo = new GameObject("GameView");
            var view = viewGo.AddComponent<GameView>();
            view.CCameraController = cameraController;
            view.ParallaxController = parallax;
            // The stairs line runs through StairsCentralPoint; stairs pieces sit 0.1 below it (StartPoint.y - StairsCentralPoint.y).
            view.StartPointOfMovingVector = Anchor("StartPointOfMovingVector", viewGo, 0f, -0.1f, 0f);
            // From the start point (0, -0.1) to here the moving vector is (4, -1): one down for
            // every four across.
            view.EndPointOfMovingVector = Anchor("EndPointOfMovingVector", viewGo, 4f, -1.1f, 0f);
            view.StairsCentralPoint = Anchor("StairsCentralPoint", viewGo, 0f, 0f, 0f);
            // The view holds this anchor's GameObject, not its Transform.
            view.GoLastCreatedWallpaperXEdge = Anchor("LastCreatedWallpaperXEdge", viewGo, 0f, 0f, 0f).gameObject;
            view.GoStoryTextsContainer = Scenes.Node("StoryTextsContainer", viewGo);
            // Far to near; a layer's z is also its parallax scale.
            GameObject depthsGo = Anchor("Depths2D", viewGo, 0f, 0f, 0f).gameObject;
            // A plain object, not a component: its fields are filled below, then it is handed to
            // the view.
            var depths = new Depths2DContainer();
            var zs = new (string name, float z)[]
            {
                ("BlackBackground", 0.95f), ("GrannyKusokC", 0.8f), ("GrannyKusokB", 0.7f), ("GrannyKusokA", 0.6f), ("Bosses", 0.5f),
                ("Wallpapers", 0.4f), ("BloodyHands", 0.39f), ("Pictures", 0.385f), ("Clocks", 0.38f),
                ("HospitalFarestDropCountersEdgeBehindStairs", 0.2f), ("Handrails", 0.03f), ("Stairs", 0.02f), ("BloodyHandsOnStairs", 0.015f),
                ("ClocksOnStairs", 0.012f), ("TvsOnStairs", 0.01f), ("Girl", 0f), ("CogwheelGroupOnStairs", -0.05f),
                ("HospitalFarestDropCountersEdge", -0.2f), ("HospitalNearestDropCountersEdge", -0.6f), ("ForegroundVignette", -1f)
            };
            foreach (var (name, z) in zs)
                typeof(Depths2DContainer).GetField(name).SetValue(depths, Anchor(name, depthsGo, 0f, 0f, z));
            view.Depths2DContainer = depths;

            // The HUD canvas is a root of its own, not under GameView.
            GameObject hud = Scenes.Node("HUDCanvas", null, typeof(Canvas));
            var hearts = new HeartCellController[3];
            // Three hearts, Heart0 to Heart2, each with a Full and an Empty image child.
            for (int i = 0; i < hearts.Length; i++)
            {
                GameObject heart = Scenes.Node("Heart" + i, hud);
                hearts[i] = heart.AddComponent<HeartCellController>();
                hearts[i].ImgFull = Scenes.Node("Full", heart, typeof(Image)).GetComponent<Image>();
                hearts[i].ImgEmpty = Scenes.Node("Empty", heart, typeof(Image)).GetComponent<Image>();
            }
            view.UIHearts = hearts;
            view.BtnPause = Scenes.Button("BtnPause", hud);

            GameObject progress = Scenes.Node("LevelProgressIndicator", hud);
            var progressController = progress.AddComponent<LevelProgressIndicatorController>();
            // These are private serialized fields, filled by name as the Inspector would fill
            // them.
            Scenes.Set(progressController, "_imgBossSymbol", Scenes.Node("BossSymbol", progress, typeof(Image)).GetComponent<Image>());
            Scenes.Set(progressController, "_imgFillLine", Scenes.Node("FillLine", progress, typeof(Image)).GetComponent<Image>());
            var pairs = new List<WorldTypeToSpritePair>();
            foreach (EWorldType world in Enum.GetValues(typeof(EWorldType)))
            {
                // One icon per world value, with no texture, named after its world.
                Sprite icon = Sprite.Create(null, new Rect(0f, 0f, 64f, 64f), new Vector2(0.5f, 0.5f));
                icon.name = world + "Icon";
                pairs.Add(new WorldTypeToSpritePair { WorldType = world, Sprite = icon });
            }
            Scenes.Set(progressController, "_worldTypeToSpritePairs", pairs);
            view.LevelProgressIndicatorController = progressController;

            GameObject bar = Scenes.Node("BossHealthBar", hud, typeof(CanvasGroup));
            var barController = bar.AddComponent<BossHealthBarController>();
            Scenes.Set(barController, "_canvasGroup", bar.GetComponent<CanvasGroup>());
            GameObject slider = Scenes.Node("HealthSlider", bar, typeof(Slider));
            Scenes.Set(barController, "_healthBarSlider", slider.GetComponent<Slider>());
            Scenes.Set(barController, "_bossNameText", Scenes.Node("BossName", bar, typeof(Text)).GetComponent<Text>());
            // Field names come from the part names: an underscore, the first letter lower-cased,
            // then the rest. So RedFill gives _redFill and RedFilingPartBegining gives
            // _redFilingPartBegining, and the part spellings must match the controller's field
            // spellings.
            foreach (string part in new[] { "RedFilingPartBegining", "RedFilingPartEnding", "RedFilingPartEndingAditional", "RedFill" })
                Scenes.Set(barController, "_" + char.ToLower(part[0]) + part.Substring(1), Scenes.Node(part, slider, typeof(Image)).GetComponent<Image>());
            view.BossHealthBarController = barController;

            var controller = new GameObject("GameSceneController").AddComponent<GameSceneController>();
            controller.View = view;
            // The cast restores the controller's own type; input was held as a Behaviour only to
            // switch enabled.
            controller.InputController = (GameInputController)input;
        }

        static Transform Anchor(string name, GameObject parent, float x, float y, float z)
        {
            var go = new GameObject(name);
            // With false, the given local position stays relative to the parent instead of being
            // turned into a world position.
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = new Vector3(x, y, z);
            return go.transform;
        }
    }
}
