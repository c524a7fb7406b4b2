/*
 * Checks hand-placed scene components by building them on inactive objects, filling their
 * serialized fields through Set, activating them, then stepping frames and reading back renderers,
 * materials, transforms, animation state and the labels GUI recorded. Every test ends by requiring
 * that no error was logged.
 */
using System.Collections.Generic;
using BlinksImageSequence;
using FoodFactoryAnimations;
using taltetec;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Courage.Tests.Parts
{
    public class RootScriptsTests : PartsTest
    {
        /// <summary>
        /// Makes a named child renderer of parent, keeping its local transform (worldPositionStays
        /// false), with exactly the given shared materials; with none it gets an empty array.
        /// </summary>
        static Renderer Part(string name, GameObject parent, params Material[] materials)
        {
            var renderer = new GameObject(name).AddComponent<Renderer>();
            renderer.transform.SetParent(parent.transform, false);
            renderer.sharedMaterials = materials;
            return renderer;
        }

        [Fact]
        public void Enemy_whitens_dissolves_blinks_and_hides_its_eyes_while_white()
        {
            // Fixed seed so the random gaps between automatic blinks, and so the timings asserted
            // below, repeat on every run.
            Random.InitState(3);
            var enemy = Inactive("Enemy");
            // Material 0 receives the dissolve level and material 1, the White one, the whitening
            // alpha; the asserts below read them by these indexes.
            var body = Part("Body", enemy, new Material { name = "Main" }, new Material { name = "White" });
            var white = enemy.AddComponent<WhiteColorController>();
            Set(white, "_renderers", new[] { body });
            var eyes = new BlinkImageSequenceEye[2];
            for (var i = 0; i < 2; i++)
            {
                var open = Part("Open" + i, enemy);
                eyes[i] = Part("Eye" + i, enemy, new Material()).gameObject.AddComponent<BlinkImageSequenceEye>();
                // Three frames at 0.1 s each per blink; the Open part is what the eye hides while
                // it blinks.
                Set(eyes[i], "_eyeAnimationSequence", new Texture[] { new Texture(), new Texture(), new Texture() });
                Set(eyes[i], "_timePerFrame", 0.1f);
                Set(eyes[i], "_partsToDisable", new[] { open });
            }
            var blinker = enemy.AddComponent<BlinksImageSequenceController>();
            Set(blinker, "_blinks", eyes);
            Set(blinker, "_maxInterval", 2f);
            var blur = enemy.AddComponent<DisableBlurIfWhite>();
            Set(blur, "_whiteController", white);
            Set(blur, "_blinks", eyes);
            enemy.SetActive(true);
            white.InitRenderers();
            Run(0.1f);

            // Auto blinks come 1 to 2 s apart; each shows its three frames 0.1 s each, then opens the eye.
            var eye = eyes[0].GetComponent<Renderer>();
            var open0 = GameObject.Find("Open0").GetComponent<Renderer>();
            var blinks = new List<int>();
            // A blink starts on the step where the eye renderer turns on while Open0 is off, and
            // every step with the eye shown, the starting one included, adds to its count; the eye
            // must be hidden on the first step, or the count indexes an empty list.
            for (var t = 0.1f; t < 4f; t += 0.05f)
            {
                var shut = eye.enabled;
                Frames.Step(0.05f);
                if (!shut && eye.enabled && !open0.enabled)
                    blinks.Add(0);
                if (eye.enabled)
                    blinks[blinks.Count - 1]++;
            }
            // Each of the first two blinks stayed shown for nine 0.05 s steps; fewer than two
            // blinks in the window makes GetRange throw.
            Assert.Equal(new[] { 9, 9 }, blinks.GetRange(0, 2));
            Run(0.5f);
            Assert.Equal((false, true), (eye.enabled, open0.enabled));

            // An Amount of 3 still gives the White material alpha 1, the dissolve value goes to
            // material 0's _Level, and while white the second eye's object is off.
            white.Amount = 3f;
            white.DissolveAmount = 0.4f;
            Run(0.3f);
            Assert.Equal(1f, body.sharedMaterials[1].color.a);
            Assert.Equal(0.4f, body.sharedMaterials[0].GetFloat("_Level"));
            Assert.False(eyes[1].gameObject.activeSelf);
            white.Amount = 0f;
            Run(0.3f);
            Assert.Equal(0f, body.sharedMaterials[1].color.a);
            Assert.True(eyes[1].gameObject.activeSelf);
            Assert.Empty(Errors);
        }

        [Fact]
        public void Showcase_buttons_load_scenes_play_clips_and_toggle_objects()
        {
            // Makes Frames.Step call OnGUI so buttons are drawn and clicks handled; Dispose turns
            // it off again.
            Frames.CallOnGUI = true;
            SceneManager.Register("Grandma", () => new GameObject("Grandma showcase"));
            new GameObject("Menu").AddComponent<ScenesMenu>();
            Frames.Step(0.05f);
            Assert.Equal(new[] { "Tracey", "Aerotick", "Crawling", "CircusBoss", "Grandma", "MotherFish", "HospitalVictim" }, GUI.Drawn);
            // A click is handled on the next step, and loading the registered scene removes the
            // menu object.
            GUI.SimulateClick("Grandma");
            Frames.Step(0.05f);
            Assert.NotNull(GameObject.Find("Grandma showcase"));
            Assert.Null(GameObject.Find("Menu"));

            var character = Inactive("Fairy");
            var animation = character.AddComponent<Animation>();
            foreach (var (clip, length) in new[] { ("Idle0", 1f), ("Walk", 0.5f), ("Secret", 1f) })
                animation.clips.Add(new AnimationClip { name = clip, length = length });
            var buttons = character.AddComponent<AnimationButtons>();
            buttons.characterAnimation = animation;
            // Secret is in the hidden list, so only Idle0 and Walk get buttons; the toggle's label
            // shows the wings' active state.
            buttons.hiddenAnimsList = new[] { "Secret" };
            buttons.revertToIdleAfterAnim = true;
            var toggles = character.AddComponent<EnableDisableObjects>();
            var wings = new GameObject("Wings");
            Set(toggles, "_gameObjects", new[] { wings });
            character.SetActive(true);
            Frames.Step(0.05f);
            Assert.Equal(new[] { "Idle0", "Walk", "Wings = True" }, GUI.Drawn);
            Assert.True(animation.IsPlaying("Idle0"));

            GUI.SimulateClick("Walk");
            GUI.SimulateClick("Wings = True");
            Frames.Step(0.05f);
            Assert.True(animation.IsPlaying("Walk"));
            Assert.False(wings.activeSelf);
            // 0.6 s outlasts Walk's 0.5 s clip, so revertToIdleAfterAnim brings Idle0 back, and
            // the label now reads False.
            Run(0.6f);
            Assert.True(animation.IsPlaying("Idle0"));
            Assert.Contains("Wings = False", GUI.Drawn);
            Assert.Empty(Errors);
        }

        [Fact]
        public void Small_effects_scroll_rotate_face_the_camera_sort_dress_and_expire()
        {
            // Tagged as main camera at z -10; the billboard at (3,0,0) must end up facing along
            // (-3,0,-10), toward that camera.
            var camera = new GameObject("Camera").AddComponent<Camera>();
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 0, -10);
            var go = Inactive("Effects");
            go.transform.position = new Vector3(3, 0, 0);
            var material = new Material();
            var uvs = go.AddComponent<AnimatedUVs>();
            // After the one second run the texture offset's y reaches 0.25 (rate times time), and
            // the Spin object turns 90 degrees about z.
            uvs.uvAnimationRate = new Vector2(0.5f, 0.25f);
            Set(uvs, "_material", material);
            var spin = new GameObject("Spin");
            Set(spin.AddComponent<Rotate>(), "_vector", new Vector3(0, 0, 90));
            var face = go.AddComponent<Billboard>().transform;
            var renderer = go.AddComponent<Renderer>();
            Set(go.AddComponent<SetSortingOrder>(), "_setSortingOrderLayer", 12);
            var costume = new GameObject("Costume").AddComponent<FairyCostumeSettings>();
            costume.CostumeMaterial = new Material { name = "Pink" };
            var hat = Part("Hat", go);
            var crown = Part("Crown", go);
            // The costume lists only Crown among the special renderers, so after dressing Hat is
            // disabled and Crown enabled, and the main renderer takes the Pink material.
            costume.SpecialRenderers = new[] { crown };
            var fairy = go.AddComponent<FairyCostumes>();
            Set(fairy, "_renderers", new[] { renderer });
            Set(fairy, "_specialRenderers", new[] { hat, crown });
            Set(fairy, "_costumes", new[] { costume });
            go.AddComponent<Animator>();
            go.AddComponent<AnimationActivator>();
            new GameObject("Decal").AddComponent<DecalDestroyer>().lifeTime = 0.5f;
            go.SetActive(true);
            go.GetComponent<AnimationActivator>().PlayToggleAnimation();
            Run(1f);

            Assert.Equal(0.25f, material.GetTextureOffset("_MainTex").y, 4);
            Assert.Equal(90f, spin.transform.eulerAngles.z, 2);
            Assert.True((new Vector3(-3, 0, -10).normalized - face.forward).magnitude < 1e-4f);
            Assert.Equal(12, renderer.sortingOrder);
            Assert.Equal("Pink", renderer.sharedMaterial.name);
            Assert.Equal((false, true), (hat.enabled, crown.enabled));
            Assert.Null(GameObject.Find("Decal"));
            Assert.Empty(Errors);
        }
    }
}
